/*
 * Shapes the response of the occurrence-event query: RetOcorrenciaEvento wraps a body that carries
 * status fields and the list of events. Each OcorrenciaEvento describes one event with its
 * timestamps, trip, carrier, vehicle and driver, the related document and client, and optional
 * nested details for location, point, items, fueling, payments and a sensor reading. Most values
 * are strings, timestamps included; only coordinates, quantities, amounts, volume and type codes
 * are nullable numbers, so an absent value leaves them null rather than zero.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetOcorrenciaEvento
    {
        public BodyOcorrenciaEvento body { get; set; }
    }

    public class BodyOcorrenciaEvento
    {
        /// <summary>
        /// Status appears under several near-duplicate names (erro, error, erros, sucess, sucesso);
        /// they are independent properties, so a failure check that reads only one of them can miss
        /// a status reported under another.
        /// </summary>
        public string erro { get; set; }
        /// <summary>
        /// sucesso is typed object, so it can hold any value shape the response carries; its
        /// runtime type must be checked before use.
        /// </summary>
        public object sucesso { get; set; }
        public List<string> erros { get; set; }
        public string sucess { get; set; }
        public string error { get; set; }
        public string stepError { get; set; }
        /// <summary>
        /// Structured error with an id, a message and a reason.
        /// </summary>
        public ErrorMSG errormsg { get; set; }
        public string identificador { get; set; }
        public List<OcorrenciaEvento> ocorrencia_evento { get; set; }
        /// <summary>
        /// Notices returned by the service, each a single aviso text.
        /// </summary>
        public List<Retorno> retorno { get; set; }
    }

    public class Retorno
    {
        public string aviso { get; set; }
    }

    public class ErrorMSG
    {
        public string id { get; set; }
        public string msg { get; set; }
        public string reason { get; set; }
    }

    public class OcorrenciaEvento
    {
        public string id_tipo { get; set; }
        public string numero { get; set; }
        public string descricao { get; set; }
        public string dthr_gmt { get; set; }
        public string dthr_registro { get; set; }
        public string dthr_sistema { get; set; }
        public Local local { get; set; }
        public string programada { get; set; }
        public string id_viagem { get; set; }
        public string id_viagem_3nd { get; set; }
        public string id_transportador { get; set; }
        public string transportador { get; set; }
        public string id_veiculo { get; set; }
        public string motorista_veiculo { get; set; }
        public string motorista_nome { get; set; }
        public string odometro { get; set; }
        public string numero_terminal { get; set; }
        public string tecnologia_rastreador { get; set; }
        public string tipo_documento { get; set; }
        public string serie_documento { get; set; }
        public string emissao_documento { get; set; }
        public string pedido_interno { get; set; }
        public string chave_documento { get; set; }
        public string cnpj_documento { get; set; }
        public Int32? volume_documento { get; set; }
        public string numero_documento { get; set; }
        public string id_cliente { get; set; }
        public string nome_cliente { get; set; }
        public string codigo_cliente { get; set; }
        public string codigo_cliente_3nd { get; set; }
        public string id_entrega { get; set; }
        public string id_entrega_3nd { get; set; }
        public string tipodocumento { get; set; }
        public string mensagem { get; set; }
        public string mensagem_latitude { get; set; }
        public string mensagem_longitude { get; set; }
        public string json_adicional { get; set; }
        public string imagem { get; set; }
        public string imagem_link { get; set; }
        public string dthr_assinatura { get; set; }
        public Ponto ponto { get; set; }
        /// <summary>
        /// itens and pagamento are lists, while ponto, abastecimento and sensor are single objects;
        /// any of them may be null when the event has no such detail, so check before iterating or
        /// reading.
        /// </summary>
        public List<Item> itens { get; set; }
        public Abastecimento abastecimento { get; set; }
        public List<Pagamento> pagamento { get; set; }
        public Sensor sensor { get; set; }
    }

    public class Local
    {
        /// <summary>
        /// Coordinates are nullable doubles here, whereas mensagem_latitude and mensagem_longitude
        /// on the event are strings.
        /// </summary>
        public Double? latitude { get; set; }
        public Double? longitude { get; set; }
        public string descricao { get; set; }
    }

    public class Ponto
    {
        public string id_motoajud { get; set; }
        public string id_motoajud_2nd { get; set; }
    }

    public class Item
    {
        public string codigo { get; set; }
        public string descricao { get; set; }
        public string codigoDeBarras { get; set; }
        public Double? quantidade { get; set; }
        public string mensagem { get; set; }
        public Double? valor { get; set; }
    }

    public class Abastecimento
    {
        public Int32? tipo_combustivel { get; set; }
        public Double? litros { get; set; }
        public Double? valor { get; set; }
    }

    public class Pagamento
    {
        /// <summary>
        /// tipo and tipo_pix are integer codes, while the bank, agency, account and key fields stay
        /// as text, so leading zeros are preserved.
        /// </summary>
        public Int32? tipo { get; set; }
        public Double? valor { get; set; }
        public string bandeira { get; set; }
        public string nsu { get; set; }
        public string banco { get; set; }
        public string agencia { get; set; }
        public string conta { get; set; }
        public Int32? tipo_pix { get; set; }
        public string chave_pix { get; set; }
    }

    public class Sensor
    {
        public string valor { get; set; }
        public string mensagem { get; set; }
    }
}
