/*
 * Maps a bank collection account in public.banco_conta_cedente. It is keyed by group, company,
 * bank, branch, account and assignor code, and holds the collection settings. It also holds
 * idcadastrointegracao, a long like cadastrointegracao.id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Conta cedente (convênio de cobrança) da empresa no banco.
    /// </summary>
    [Table("banco_conta_cedente", Schema = "public")]
    public class banco_conta_cedente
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
        public int banco { get; set; }
        /// <summary>
        /// agencia, conta and codigocedente are string key parts, so formatting and leading zeros
        /// are part of the identity: "0123" and "123" are different accounts.
        /// </summary>
        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string agencia { get; set; }
        [Key]
        [Column(Order = 4)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string conta { get; set; }
        [Key]
        [Column(Order = 5)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string codigocedente { get; set; }
        public int? modalidadecobranca { get; set; }
        public string nossonumeroinicial { get; set; }
        public int? carteira { get; set; }
        public int? variacaocarteira { get; set; }
        /// <summary>
        /// Not nullable, so every row carries a value, zero in a newly created object.
        /// </summary>
        public long idcadastrointegracao { get; set; }

        #endregion Property
    }
}
