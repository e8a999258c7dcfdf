/*
 * Result of a check: an error flag and its description.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.Cadastro
{
    public class ObrigatoriedadeNfe
    {
        public Boolean contemErro { get; set; }
        public String descricaoErro { get; set; }
    }
}
