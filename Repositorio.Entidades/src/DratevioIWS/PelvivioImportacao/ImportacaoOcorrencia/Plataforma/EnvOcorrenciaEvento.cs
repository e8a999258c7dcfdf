/*
 * Request body for querying occurrence events. It carries the requester id and token, client and
 * supplier identification, user credentials, and a Filtro whose fields narrow the search by event
 * number, starting sequence, date-time range, trip, vehicle, driver or document key. Every filter
 * field is a string, so any date or number formatting has to be done before it is set.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoOcorrencia.Plataforma
{
    public class EnvOcorrenciaEvento
    {
        public string solicitante_id { get; set; }
        public string solicitante_token { get; set; }
        public Int32? cliente_id { get; set; }
        public string cliente_documento { get; set; }
        public Int32? fornecedor_id { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public Filtro filtro { get; set; }
    }

    public class Filtro
    {
        public string ocorrencia_evento_numero { get; set; }
        public string fornecedor_sequencia_inicial { get; set; }
        public string fornecedor_datahora_inicial { get; set; }
        public string fornecedor_datahora_final { get; set; }
        public string fornecedor_id_viagem { get; set; }
        public string fornecedor_id_viagem_3nd { get; set; }
        public string fornecedor_id_veiculo { get; set; }
        public string fornecedor_id_motorista { get; set; }
        public string fornecedor_chave_documento { get; set; }
    }
}
