/*
 * Credentials sent to request a token: requester id and password.
 */
namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoOcorrencia.Plataforma
{
    public class EnvToken
    {
        public string solicitante_id { get; set; }
        public string solicitante_senha { get; set; }
    }
}
