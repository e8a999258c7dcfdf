/*
 * Response for an HU lookup: identifier, facility, ship date, channel, shipment count and
 * per-shipment details with tracking number, weight and status. Date, count and weight are
 * non-nullable, so absent values leave the defaults, 0 or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.IntegracaoMercadoLivre
{
    public class retHuObtaining
    {
        public string id { get; set; }
        public string facility_id { get; set; }
        public DateTime date_shipped { get; set; }
        public string channel { get; set; }
        public int shipment_count { get; set; }
        public List<retHuObtainingDetails> details { get; set; }
    }

    public class retHuObtainingDetails
    {
        public string shipment_id { get; set; }
        public string tracking_number { get; set; }
        public int weight { get; set; }
        public string status { get; set; }
    }
}
