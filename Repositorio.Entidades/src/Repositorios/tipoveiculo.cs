/*
 * Maps a row of public.tipoveiculo, keyed by a short text code rather than a number, with nullable
 * flags and counts beside required int fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("tipoveiculo", Schema = "public")]
    public class tipoveiculo
    {
        #region Property

        [StringLength(50, ErrorMessage = "O tamanho máximo são 50 caracteres.")]
        public string descricao { get; set; }
        public System.Nullable<int> ativoinativo { get; set; }
        public System.Nullable<System.DateTime> dtinc { get; set; }
        public System.Nullable<System.DateTime> dtalt { get; set; }
        public System.Nullable<int> quantidadeeixos { get; set; }
        /// <summary>
        /// The key is caller-supplied text of at most 5 characters; the same 5-character limit
        /// applies to tipoveiculo_centrocusto.tipoveiculo and
        /// tipoveiculo_integracaopneu.codigotipoveiculo.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [StringLength(5, ErrorMessage = "O tamanho máximo são 5 caracteres.")]
        public string codigo { get; set; }
        /// <summary>
        /// tracao, reboqueobrigatorio and tipo are non-nullable ints, so an unset value is stored
        /// as 0.
        /// </summary>
        [Required(ErrorMessage = "O campo tracao não foi definido.")]
        public int tracao { get; set; }
        public System.Nullable<int> reboca { get; set; }
        public System.Nullable<int> padrao { get; set; }
        [Required(ErrorMessage = "O campo reboqueobrigatorio não foi definido.")]
        public int reboqueobrigatorio { get; set; }
        [Required(ErrorMessage = "O campo tipo não foi definido.")]
        public int tipo { get; set; }
        public Nullable<System.DateTime> dtinativo { get; set; }

        #endregion Property
    }
}
