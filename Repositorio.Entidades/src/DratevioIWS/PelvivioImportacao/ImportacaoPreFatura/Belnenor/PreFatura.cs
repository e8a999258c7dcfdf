/*
 * Maps an XML pre-invoice to objects through XmlSerializer. MT_RecebePreFatura wraps a PreFatura,
 * which holds a number, a date, a head-office carrier code and a list of items; each nested Item
 * names one fiscal document with its transport data, taxes and referenced documents. Deserialize
 * turns an XML string into a PreFatura with a serializer built once for that type, so the XML it
 * reads must have PreFatura at its root, not the MT_RecebePreFatura wrapper. Every property is a
 * plain get/set over a private field, and XML element names follow the property names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoPreFatura.Belnenor
{
    /// <summary>
    /// The XmlRoot namespace applies only when MT_RecebePreFatura itself is the root being
    /// serialized; IsNullable false means the root is not written as a nil element.
    /// </summary>
    [XmlRoot(Namespace = "http://www.prefatura.example/preFatura", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "")]
    public class MT_RecebePreFatura
    {

        /// <summary>
        /// The wrapper's only content; null until set.
        /// </summary>
        private PreFatura dados;

        /// <summary>
        /// The serializer maps this property to an element named Dados.
        /// </summary>
        public PreFatura Dados
        {
            get
            {
                return this.dados;
            }
            set
            {
                this.dados = value;
            }
        }
    }

    /// <summary>
    /// Deserialize uses this type as the root, so the incoming XML must start with the element
    /// matched to PreFatura rather than with the wrapper.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PreFatura
    {

        /// <summary>
        /// Kept as text, so leading zeros survive.
        /// </summary>
        private string numeroPreFatura;

        /// <summary>
        /// Nullable date: an absent element leaves null, while a present one must be in xsd
        /// dateTime form or deserialization throws.
        /// </summary>
        private Nullable<System.DateTime> dataPreFatura;

        private string codTranspMatriz;

        /// <summary>
        /// Refers to the nested PreFatura.Item class, not the Item type of the occurrence-event
        /// namespace; by default the list is read from an Itens wrapper element whose children are
        /// Item elements.
        /// </summary>
        private List<Item> itens;

        /// <summary>
        /// Reads from an element of the same name; renaming a public property here changes the XML
        /// it accepts, and since unknown elements are ignored, existing XML would then leave the
        /// value null.
        /// </summary>
        public string NumeroPreFatura
        {
            get
            {
                return this.numeroPreFatura;
            }
            set
            {
                this.numeroPreFatura = value;
            }
        }

        public Nullable<System.DateTime> DataPreFatura
        {
            get
            {
                return this.dataPreFatura;
            }
            set
            {
                this.dataPreFatura = value;
            }
        }

        public string CodTranspMatriz
        {
            get
            {
                return this.codTranspMatriz;
            }
            set
            {
                this.codTranspMatriz = value;
            }
        }

        public List<Item> Itens
        {
            get
            {
                return this.itens;
            }
            set
            {
                this.itens = value;
            }
        }

        /// <summary>
        /// Cached serializer for PreFatura; constructing an XmlSerializer is costly, so it is built
        /// once and reused.
        /// </summary>
        private static XmlSerializer serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                // Built on the first access; later accesses return the same instance.
                if (serializer == null)
                    serializer = new XmlSerializer(typeof(PreFatura));

                return serializer;
            }
        }

        /// <summary>
        /// Parses an XML string into a new PreFatura object graph on each call; malformed XML or
        /// content that does not match the type makes XmlSerializer throw
        /// InvalidOperationException, and the reader is still disposed.
        /// </summary>
        public static PreFatura Deserialize(string xml)
        {
            StringReader reader = null;

            try
            {
                reader = new StringReader(xml);
                // Deserialize returns object; the cast cannot fail on a successful read because
                // the serializer was built for PreFatura.
                return (PreFatura)Serializer.Deserialize(System.Xml.XmlReader.Create(reader));
            }
            finally
            {
                // reader stays null when the StringReader constructor throws, as it does for a
                // null xml, so the null check keeps the finally block from throwing a second
                // exception.
                if (reader != null)
                    reader.Dispose();
            }
        }


        /// <summary>
        /// One fiscal document listed in the pre-invoice, with issuer code, model, number, series,
        /// date, key, transport data, taxes and the documents it references.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class Item
        {
            /// <summary>
            /// Issuer code kept as text.
            /// </summary>
            private string codTransEmit;

            /// <summary>
            /// Nullable int: an absent element leaves null, while non-numeric text such as 12a
            /// makes deserialization fail.
            /// </summary>
            private Nullable<int> modeloDocFiscal;

            /// <summary>
            /// Number and series stay as text, so a value like 001 keeps its leading zeros.
            /// </summary>
            private string numeroDocFiscal;

            private string serieDocFiscal;

            private Nullable<System.DateTime> dataDocFiscal;

            private string chaveCTe;

            private Transporte transporte;

            /// <summary>
            /// Backs the Imposto property; the field name differs, but the XML element follows the
            /// property name, Imposto.
            /// </summary>
            private Imposto impostos;

            /// <summary>
            /// Read by default from a DocFiscalRef wrapper element whose children are DocFiscalRef
            /// entries.
            /// </summary>
            private List<DocFiscalRef> docFiscalRef;

            public string CodTransEmit
            {
                get
                {
                    return this.codTransEmit;
                }
                set
                {
                    this.codTransEmit = value;
                }
            }

            public Nullable<int> ModeloDocFiscal
            {
                get
                {
                    return this.modeloDocFiscal;
                }
                set
                {
                    this.modeloDocFiscal = value;
                }
            }

            public string NumeroDocFiscal
            {
                get
                {
                    return this.numeroDocFiscal;
                }
                set
                {
                    this.numeroDocFiscal = value;
                }
            }

            public string SerieDocFiscal
            {
                get
                {
                    return this.serieDocFiscal;
                }
                set
                {
                    this.serieDocFiscal = value;
                }
            }

            public Nullable<System.DateTime> DataDocFiscal
            {
                get
                {
                    return this.dataDocFiscal;
                }
                set
                {
                    this.dataDocFiscal = value;
                }
            }

            public string ChaveCTe
            {
                get
                {
                    return this.chaveCTe;
                }
                set
                {
                    this.chaveCTe = value;
                }
            }

            public Transporte Transporte
            {
                get
                {
                    return this.transporte;
                }
                set
                {
                    this.transporte = value;
                }
            }

            public Imposto Imposto
            {
                get
                {
                    return this.impostos;
                }
                set
                {
                    this.impostos = value;
                }
            }

            public List<DocFiscalRef> DocFiscalRef
            {
                get
                {
                    return this.docFiscalRef;
                }
                set
                {
                    this.docFiscalRef = value;
                }
            }
        }

        /// <summary>
        /// Transport data for one item: transport document and two freight amounts.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class Transporte
        {

            /// <summary>
            /// Transport document identifier kept as text.
            /// </summary>
            private string docTransporte;

            /// <summary>
            /// Freight amounts are nullable decimals read with XML number rules: a period is the
            /// decimal separator, so 1234.56 parses while 1234,56 makes deserialization throw; an
            /// absent element leaves null.
            /// </summary>
            private Nullable<decimal> valorFrete;

            private Nullable<decimal> difValorFrete;

            public string DocTransporte
            {
                get
                {
                    return this.docTransporte;
                }
                set
                {
                    this.docTransporte = value;
                }
            }

            public Nullable<decimal> ValorFrete
            {
                get
                {
                    return this.valorFrete;
                }
                set
                {
                    this.valorFrete = value;
                }
            }

            public Nullable<decimal> DifValorFrete
            {
                get
                {
                    return this.difValorFrete;
                }
                set
                {
                    this.difValorFrete = value;
                }
            }
        }

        /// <summary>
        /// Tax figures for one item: for each of ICMS, ICMS ST, PIS, COFINS and ISS it holds an
        /// Aliq, Base and Valor value, plus SobreTaxaST. Every figure is a string, so no numeric
        /// parsing or validation happens during deserialization, and text such as 12,5 is kept
        /// exactly as given.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class Imposto
        {

            /// <summary>
            /// Like every field in this class, held as text; comparing or summing needs an explicit
            /// conversion with a chosen culture.
            /// </summary>
            private string aliqICMS;

            private string baseICMS;

            private string valorICMS;

            private string aliqICMSST;

            private string sobreTaxaST;

            private string baseICMSST;

            private string valorICMSST;

            private string aliqPIS;

            private string basePIS;

            private string valorPIS;

            private string aliqCOFINS;

            private string baseCOFINS;

            private string valorCOFINS;

            private string aliqISS;

            private string baseISS;

            private string valorISS;

            public string AliqICMS
            {
                get
                {
                    return this.aliqICMS;
                }
                set
                {
                    this.aliqICMS = value;
                }
            }

            public string BaseICMS
            {
                get
                {
                    return this.baseICMS;
                }
                set
                {
                    this.baseICMS = value;
                }
            }

            public string ValorICMS
            {
                get
                {
                    return this.valorICMS;
                }
                set
                {
                    this.valorICMS = value;
                }
            }

            public string AliqICMSST
            {
                get
                {
                    return this.aliqICMSST;
                }
                set
                {
                    this.aliqICMSST = value;
                }
            }

            public string SobreTaxaST
            {
                get
                {
                    return this.sobreTaxaST;
                }
                set
                {
                    this.sobreTaxaST = value;
                }
            }

            public string BaseICMSST
            {
                get
                {
                    return this.baseICMSST;
                }
                set
                {
                    this.baseICMSST = value;
                }
            }

            public string ValorICMSST
            {
                get
                {
                    return this.valorICMSST;
                }
                set
                {
                    this.valorICMSST = value;
                }
            }

            public string AliqPIS
            {
                get
                {
                    return this.aliqPIS;
                }
                set
                {
                    this.aliqPIS = value;
                }
            }

            public string BasePIS
            {
                get
                {
                    return this.basePIS;
                }
                set
                {
                    this.basePIS = value;
                }
            }

            public string ValorPIS
            {
                get
                {
                    return this.valorPIS;
                }
                set
                {
                    this.valorPIS = value;
                }
            }

            public string AliqCOFINS
            {
                get
                {
                    return this.aliqCOFINS;
                }
                set
                {
                    this.aliqCOFINS = value;
                }
            }

            public string BaseCOFINS
            {
                get
                {
                    return this.baseCOFINS;
                }
                set
                {
                    this.baseCOFINS = value;
                }
            }

            public string ValorCOFINS
            {
                get
                {
                    return this.valorCOFINS;
                }
                set
                {
                    this.valorCOFINS = value;
                }
            }

            public string AliqISS
            {
                get
                {
                    return this.aliqISS;
                }
                set
                {
                    this.aliqISS = value;
                }
            }

            public string BaseISS
            {
                get
                {
                    return this.baseISS;
                }
                set
                {
                    this.baseISS = value;
                }
            }

            public string ValorISS
            {
                get
                {
                    return this.valorISS;
                }
                set
                {
                    this.valorISS = value;
                }
            }
        }

        /// <summary>
        /// A fiscal document referenced by an item: model, number, series, issue date and access
        /// key.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class DocFiscalRef
        {

            /// <summary>
            /// Same parsing rules as the item fields: nullable int model and nullable date, with
            /// absent elements left null.
            /// </summary>
            private Nullable<int> modelo;

            private string numero;

            private string serie;

            private Nullable<System.DateTime> dataEmissao;

            /// <summary>
            /// Access key kept as text; its length and digits are not checked here.
            /// </summary>
            private string chaveNFeCTe;

            public Nullable<int> Modelo
            {
                get
                {
                    return this.modelo;
                }
                set
                {
                    this.modelo = value;
                }
            }

            public string Numero
            {
                get
                {
                    return this.numero;
                }
                set
                {
                    this.numero = value;
                }
            }

            public string Serie
            {
                get
                {
                    return this.serie;
                }
                set
                {
                    this.serie = value;
                }
            }

            public Nullable<System.DateTime> DataEmissao
            {
                get
                {
                    return this.dataEmissao;
                }
                set
                {
                    this.dataEmissao = value;
                }
            }

            public string ChaveNFeCTe
            {
                get
                {
                    return this.chaveNFeCTe;
                }
                set
                {
                    this.chaveNFeCTe = value;
                }
            }
        }
    }
}
