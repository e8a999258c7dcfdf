/*
 * Result of an XML import: error flag, message, the access key read, and its tax_type.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.IntegracaoMercadoLivre
{
    public class retImportarXML
    {
        public Boolean erro { get; set; }
        public string mensagem { get; set; }
        public string chaveacesso { get; set; }
        public string tax_type { get; set; }
    }
}
