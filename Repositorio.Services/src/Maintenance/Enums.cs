namespace Repositorio.Services.Maintenance.Enums
{
    public enum enuCodigoServico
    {
        DratevioIWS = 1,
        PelvivioImportaNotaFiscalSImples = 2,
        GerarDocumentoAutomatico = 3
    }

    /// <summary>
    /// Tipo da entrada de log; erro é o mesmo tipo que Error.
    /// </summary>
    public enum enuTipoLog
    {
        Error = 1,
        erro = Error,
        informacao = 2
    }

    public enum enuRotinaEmissaoAutomatica
    {
        GerarManifesto = 1
    }
}
