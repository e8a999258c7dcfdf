/*
 * Declares document type, document status and file status enumerations, with statuses starting at
 * one.
 */
namespace Repositorio.Entidades.Helpers.Enums
{
    public enum TipoDocumento
    {
    }

    public enum SituacaoDocumento
    {
        PendenteDeProcessamento = 1
    }

    public enum SituacaoArquivo
    {
        Recebido = 1
    }
}
