/*
 * XML-serialized CT-e 4.00 modal blocks. The road block carries RNTRC. The multimodal block
 * carries COTM, a negotiability indicator, and insurance data nested as seg and then infSeg. Both
 * roots are bound to the CT-e XML namespace.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.DratevioIWS.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Modal rodoviário do CT-e 4.00.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class rodo
    {
        public string RNTRC { get; set; }
    }

    /// <summary>
    /// Modal multimodal do CT-e 4.00.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class multimodal
    {
        public string COTM { get; set; }
        public multimodalIndNegociavel indNegociavel { get; set; }
        public multimodalSeg seg { get; set; }
    }

    /// <summary>
    /// XmlEnum writes Item0 and Item1 as "0" and "1". Because indNegociavel is a non-nullable enum,
    /// it is always written, as "0" when left unset.
    /// </summary>
    public enum multimodalIndNegociavel
    {
        [XmlEnum("0")]
        Item0,
        [XmlEnum("1")]
        Item1
    }

    public class multimodalSeg
    {
        /// <summary>
        /// infSeg is created up front so callers can fill xSeg and CNPJ without a null check.
        /// </summary>
        public multimodalSeg()
        {
            infSeg = new multimodalSegInfSeg();
        }

        public multimodalSegInfSeg infSeg { get; set; }
        public string nApol { get; set; }
        public string nAver { get; set; }
    }

    public class multimodalSegInfSeg
    {
        public string xSeg { get; set; }
        public string CNPJ { get; set; }
    }
}
