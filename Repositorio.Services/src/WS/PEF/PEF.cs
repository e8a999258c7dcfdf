/*
 * SOAP client for the vale pedágio lookup: the one method passes its nine arguments to the
 * inherited Invoke, which sends a document/literal wrapped request in the tempuri namespace and
 * maps the response's result element onto RetornoWSRoterizacao. The class never sets the inherited
 * Url, so callers must point it at the service before calling.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Services.WS.PEF
{
    /// <summary>
    /// Cliente SOAP do web service PEF (DrateVio/EDIWS/PEF.asmx), que consulta a administradora
    /// do vale pedágio.
    /// </summary>
    [WebServiceBinding(Name = "PEFSoap", Namespace = "http://tempuri.org/")]
    public class PEF : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/BuscarValorValePedagio", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/",
                            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSRoterizacao BuscarValorValePedagio(int grupo, int empresa, int filial, int unidade, int categoriaVeiculo, int trajeto, int tipoConsulta,
                                                           string tipoRetorno, int codigoAdministradora)
        {
            // Invoke pairs this array with the method's parameters by position, so the order here
            // must stay the same as in the signature and in the SOAP attribute's wrapped request.
            object[] resultado = this.Invoke("BuscarValorValePedagio", new object[] { grupo, empresa, filial, unidade, categoriaVeiculo, trajeto, tipoConsulta, tipoRetorno, codigoAdministradora });
            // Invoke returns the response's out values with the return value first, so index 0 is
            // the deserialized result element.
            return (RetornoWSRoterizacao)resultado[0];
        }
    }

    /// <summary>
    /// The namespace must match the response's elements, or the properties stay null after
    /// deserialization.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class RetornoWSRoterizacao
    {
        public string CodigoMensagemAdministradora { get; set; }
        /// <summary>
        /// The value arrives as text, not as a number, so each caller parses it itself.
        /// </summary>
        public string PedagioValor { get; set; }
        public string MensagemCompleta { get; set; }
    }
}
