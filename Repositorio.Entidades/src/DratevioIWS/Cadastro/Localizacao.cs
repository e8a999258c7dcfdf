/*
 * Carries the result of a location lookup: an error flag with its message, the address parts,
 * postal code and coordinates, all held as strings, plus the raw XML request and response text
 * kept beside the parsed values.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.Cadastro
{
    public class Localizacao
    {
        public Boolean erro { get; set; }
        public String mensagem { get; set; }
        public String descricaoposicao { get; set; }
        public String pais { get; set; }
        public String uf { get; set; }
        public String cidade { get; set; }
        public String bairro { get; set; }
        public String endereco { get; set; }
        public String numero { get; set; }
        public String cep { get; set; }
        public String latitude { get; set; }
        public String longitude { get; set; }
        public String xmlEnvio { get; set; }
        public String xmlRetorno { get; set; }
    }
}
