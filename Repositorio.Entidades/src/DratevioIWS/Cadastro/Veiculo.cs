/*
 * Holds a vehicle record returned by a lookup: an error flag, a numeric error code and
 * description, then the identifiers, owner, type, make, model, years, color and category, each
 * kept as text, including both years.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.Cadastro
{
    public class Veiculo
    {
        public Boolean contemErro { get; set; }
        public Int32 codigoErro { get; set; }
        public String descricaoErro { get; set; }
        public String placa { get; set; }
        public String renavam { get; set; }
        public String chassi { get; set; }
        public String proprietario { get; set; }
        public String tipo { get; set; }
        public String marca { get; set; }
        public String modelo { get; set; }
        public String anomodelo { get; set; }
        public String anofabricacao { get; set; }
        public String cor { get; set; }
        public String categoria { get; set; }
    }
}
