/*
 * Token response: a verify status and message, the token itself, and token_detail typed as object.
 * TokenDetail describes access-token fields with expiry counts, but RetToken does not reference it
 * directly.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetToken
    {
        public string verify { get; set; }
        public string msg { get; set; }
        public string token { get; set; }
        public Object token_detail { get; set; }
    }

    public class TokenDetail
    {
        public string access_token { get; set; }
        public int expires_in { get; set; }
        public int refresh_expires_in { get; set; }
        public string token_type { get; set; }
        public string scope { get; set; }
    }
}
