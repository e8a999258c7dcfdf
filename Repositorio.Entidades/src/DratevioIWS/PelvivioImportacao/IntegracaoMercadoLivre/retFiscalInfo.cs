/*
 * Shapes a fiscal-information response: _links holds context, next and self references, and
 * fiscal_data lists entries that pair the sender identification with an invoice section and a tax
 * section. Invoice and tax each point to a document by type, href and format. The invoice's
 * numeric fields and date are nullable, so absent values stay null, while the access key and
 * cte_key are strings.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.IntegracaoMercadoLivre
{
    public class retFiscalInfo
    {
        public links _links { get; set; }
        public List<fiscal_data> fiscal_data { get; set; }
    }

    public class links
    {
        public string context { get; set; }
        public string next { get; set; }
        public string self { get; set; }
    }

    public class fiscal_data
    {
        public sender_identification sender_identification { get; set; }
        public invoice invoice { get; set; }
        public tax tax { get; set; }
    }

    public class sender_identification
    {
        public string number { get; set; }
        public string type { get; set; }
        public string state_tax_id { get; set; }
    }

    public class invoice
    {
        public string key { get; set; }
        public Int32? number { get; set; }
        public Int32? serie { get; set; }
        public Decimal? amount { get; set; }
        public DateTime? date { get; set; }
        public Int32? cfop { get; set; }
        public document document { get; set; }
    }

    public class tax
    {
        public string cte_key { get; set; }
        public string type { get; set; }
        public document document { get; set; }
    }

    public class document
    {
        public string type { get; set; }
        public string href { get; set; }
        public string format { get; set; }
    }

}
