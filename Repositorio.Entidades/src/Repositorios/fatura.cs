/*
 * Maps a receivable invoice keyed by group, company, branch, unit and sequence. It carries the
 * invoice number, amount, issue and due dates, the payer and the bank collection fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Fatura a receber e os dados de cobrança bancária.
    /// </summary>
    [Table("fatura", Schema = "public")]
    public class fatura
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
        public int sequencia { get; set; }
        /// <summary>
        /// numero is nullable and outside the key, so an invoice is identified by sequencia, not by
        /// its printed number.
        /// </summary>
        public int? numero { get; set; }
        /// <summary>
        /// banco, agencia, conta, codigocedente and modalidadecobranca mirror banco_conta_cedente's
        /// key parts and collection mode. With grupo and empresa, the first four identify that
        /// collection account.
        /// </summary>
        public int? banco { get; set; }
        public string agencia { get; set; }
        public string conta { get; set; }
        public string codigocedente { get; set; }
        public int? modalidadecobranca { get; set; }
        public decimal? valor { get; set; }
        public DateTime? dtemissao { get; set; }
        public DateTime? dtvencimento { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public string nomepagador { get; set; }

        #endregion Property
    }
}
