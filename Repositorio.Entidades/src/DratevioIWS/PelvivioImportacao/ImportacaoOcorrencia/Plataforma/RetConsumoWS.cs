/*
 * Outcome of a web service call: error flag, message, and the JSON text sent and received.
 */
namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetConsumoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string jsonEnvio { get; set; }
        public string jsonRetorno { get; set; }
    }
}
