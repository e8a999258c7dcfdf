using Repositorio.Services.Maintenance.Enums;
using System.Configuration;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Parâmetros do serviço de integração, lidos do appSettings.
    /// </summary>
    public class DratevioIWS
    {
        public DratevioIWS(string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            logDebug = ConfigurationManager.AppSettings["logDebug"] == "true";
            logError = ConfigurationManager.AppSettings["logError"] != "false";
            logWarning = ConfigurationManager.AppSettings["logWarning"] == "true";
            logSQL = ConfigurationManager.AppSettings["logSQL"] == "true";
            urlLicenca = ConfigurationManager.AppSettings["UrlLicenca"];
        }

        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        /// <summary>
        /// Endereço do servidor de licenças.
        /// </summary>
        public string urlLicenca { get; set; }
    }

    /// <summary>
    /// Parâmetros da importação de notas simplificadas.
    /// </summary>
    public class PelvivioImportaNotaFiscalSimples
    {
        public PelvivioImportaNotaFiscalSimples(string pEventoWindowsLog, string pEventoWindowsFonte)
        {
        }
    }

    /// <summary>
    /// Parâmetros da geração automática de documentos, lidos do appSettings.
    /// </summary>
    public class GerarDocumentoAutomatico : DratevioIWS
    {
        public GerarDocumentoAutomatico(string pEventoWindowsLog, string pEventoWindowsFonte) : base(pEventoWindowsLog, pEventoWindowsFonte)
        {
            CodigoServico = enuCodigoServico.GerarDocumentoAutomatico;
            UrlWebService = ConfigurationManager.AppSettings["UrlWebService"];
        }

        public enuCodigoServico CodigoServico { get; set; }
        /// <summary>
        /// Endereço base dos web services, terminado em "/".
        /// </summary>
        public string UrlWebService { get; set; }
    }
}
