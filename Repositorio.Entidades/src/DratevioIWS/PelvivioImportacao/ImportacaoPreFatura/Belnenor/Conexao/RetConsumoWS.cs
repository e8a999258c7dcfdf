/*
 * Outcome of a web service call: error flag, message, and the file content sent and the content
 * received.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoPreFatura.Belnenor.Conexao
{
    public class RetConsumoWS
    {
        public Boolean erro { get; set; }
        public string mensagem { get; set; }
        public string arquivoEnvio { get; set; }
        public string arquivoRetorno { get; set; }
    }
}
