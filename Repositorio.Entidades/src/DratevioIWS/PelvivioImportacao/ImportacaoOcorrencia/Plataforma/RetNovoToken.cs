/*
 * Holds a replacement token string together with the date-time until which it is valid.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetNovoToken
    {
        public string novoToken { get; set; }
        public DateTime novaValidadeToken { get; set; }
    }
}
