/*
 * Error reply: message text, error text and a nullable numeric status.
 */
namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.IntegracaoMercadoLivre
{
    public class retError
    {
        public string message { get; set; }
        public int? status { get; set; }
        public string error { get; set; }
    }
}
