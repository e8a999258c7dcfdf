/*
 * Token response with access token, token type, scope, user id and expires_in as a non-nullable
 * Int32 count.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.IntegracaoMercadoLivre
{
    public class retToken
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public Int32 expires_in { get; set; }
        public string scope { get; set; }
        public Int32 user_id { get; set; }
    }
}
