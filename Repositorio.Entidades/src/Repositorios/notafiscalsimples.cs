/*
 * Maps a simplified incoming invoice. TransformaPreNotaEmNotaFiscalSimples builds it from a
 * pre_notafiscalsimples by copying the pre-note's location and invoice header onto a given note
 * and recording the pre-note's id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Nota fiscal simplificada de entrada gerada a partir da pré-nota.
    /// </summary>
    [Table("notafiscalsimples", Schema = "public")]
    public class notafiscalsimples
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int grupo { get; set; }
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int empresa { get; set; }
        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int filial { get; set; }
        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int unidade { get; set; }
        [Key]
        [Column(Order = 4)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int diferenciadorsequencia { get; set; }
        [Key]
        [Column(Order = 5)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sequencia { get; set; }
        public long? idprenota { get; set; }
        public string fornecedor { get; set; }
        public int? numero { get; set; }
        public DateTime? dtemissao { get; set; }
        public DateTime? dtentrada { get; set; }
        public string veiculo { get; set; }
        public string motorista { get; set; }
        public decimal? marcador { get; set; }
        public decimal? valortotal { get; set; }
        public decimal? valordesconto { get; set; }
        public decimal? quantidade { get; set; }
        public decimal? kmrodado { get; set; }
        public decimal? mediaconsumo { get; set; }
        public decimal? custokm { get; set; }

        #endregion Property

        /// <summary>
        /// Copia da pré-nota os dados do cabeçalho; a sequência é buscada à parte.
        /// </summary>
        public notafiscalsimples TransformaPreNotaEmNotaFiscalSimples(notafiscalsimples pNota, pre_notafiscalsimples pPreNota)
        {
            // Writes to pNota, not to this instance, and returns that same object. A null pNota or
            // pPreNota throws NullReferenceException here, before anything is copied.
            pNota.grupo = pPreNota.grupo;
            pNota.empresa = pPreNota.empresa;
            pNota.filial = pPreNota.filial;
            pNota.unidade = pPreNota.unidade;
            // Copies diferenciadorsequencia but not sequencia, so the key is incomplete until the
            // caller sets sequencia.
            pNota.diferenciadorsequencia = pPreNota.diferenciadorsequencia;
            // Links the invoice to the pre-note it came from.
            pNota.idprenota = pPreNota.id;
            pNota.fornecedor = pPreNota.fornecedor;
            pNota.numero = pPreNota.numero;
            // The pre-note's dtemissao is non-nullable, so this nullable copy always receives a
            // value.
            pNota.dtemissao = pPreNota.dtemissao;
            pNota.dtentrada = pPreNota.dtentrada;
            pNota.veiculo = pPreNota.veiculo;
            pNota.motorista = pPreNota.motorista;
            pNota.marcador = pPreNota.marcador;
            pNota.valortotal = pPreNota.valortotal;
            pNota.valordesconto = pPreNota.valordesconto;
            // quantidade, kmrodado, mediaconsumo, custokm and sequencia are not set, so they keep
            // whatever pNota already held.
            return pNota;
        }
    }
}
