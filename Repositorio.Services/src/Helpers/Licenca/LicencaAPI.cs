/*
 * Asks the license server whether a product is released and maps its JSON reply to
 * retStatusTokenLicenca. It sends a GET to urlLicenca with "?produto=" and the number appended. A
 * network or parse exception is logged as an error, also to the Windows event log, and is returned
 * as a refusal that carries the exception message.
 */
using Newtonsoft.Json.Linq;
using Repositorio.Entidades.TelnetoIntegra.Licenca;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Enums;
using System;
using System.Net;
using System.Text;

namespace Repositorio.Services.Helpers.Licenca
{
    /// <summary>
    /// Consulta a licença de um produto no servidor de licenças (setting UrlLicenca).
    /// </summary>
    public class LicencaAPI
    {
        private readonly LogIncluir log;
        private readonly string EventoWindowsLog;
        private readonly string EventoWindowsFonte;
        /// <summary>
        /// Supplies urlLicenca. For product 7 the request goes to urlLicenca followed by
        /// "?produto=7".
        /// </summary>
        private readonly Maintenance.DratevioIWS ParametroSistema;

        public LicencaAPI(LogIncluir pLog, string pEventoWindowsLog, string pEventoWindowsFonte, Maintenance.DratevioIWS pParametroSistema)
        {
            log = pLog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            ParametroSistema = pParametroSistema;
        }

        /// <summary>
        /// Só uma resposta do servidor com erro = false libera o produto; qualquer outra resposta
        /// ou falha volta como erro, com a mensagem.
        /// </summary>
        public retStatusTokenLicenca ValidaLicencaAPI(int pProduto)
        {
            try
            {
                using (var cliente = new WebClient { Encoding = Encoding.UTF8 })
                {
                    var resposta = JObject.Parse(cliente.DownloadString(ParametroSistema.urlLicenca + "?produto=" + pProduto));
                    // Compares a bool?, so a missing or null "erro" is not equal to false and
                    // counts as not released. Only an explicit false releases the product.
                    var liberado = resposta.Value<bool?>("erro") == false;
                    // The server's mensagem is kept when present. Otherwise a released product
                    // gets a null message and a refused one the default text.
                    return new retStatusTokenLicenca
                    {
                        erro = !liberado,
                        mensagem = resposta.Value<string>("mensagem") ?? (liberado ? null : string.Format("Licença do produto {0} não liberada.", pProduto))
                    };
                }
            }
            catch (Exception e)
            {
                // Passing true with this class's event names sends the error to the Windows event
                // log as well.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ValidaLicencaAPI", e, true, EventoWindowsLog, EventoWindowsFonte);
                return new retStatusTokenLicenca { erro = true, mensagem = string.Format("Não foi possível validar a licença do produto {0}: {1}", pProduto, e.Message) };
            }
        }
    }
}
