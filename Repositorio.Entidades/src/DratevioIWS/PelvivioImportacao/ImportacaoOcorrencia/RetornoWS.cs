/*
 * Simple result of an operation: an error flag and a message.
 */
namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoOcorrencia
{
    public class RetornoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
