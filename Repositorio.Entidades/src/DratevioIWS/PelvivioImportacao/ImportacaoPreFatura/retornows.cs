/*
 * Simple result of an operation: an error flag and a message.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoPreFatura
{
    public class RetornoWS
    {
        public Boolean erro { get; set; }
        public string mensagem { get; set; }
    }
}
