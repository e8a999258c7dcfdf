/*
 * Maps public.unidade_parametro: one parameter row per unit and document type, carrying an
 * optional payment condition and a default number differentiator.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Parâmetros da unidade por tipo de documento.
    /// </summary>
    [Table("unidade_parametro", Schema = "public")]
    public class unidade_parametro
    {
        #region Property

        /// <summary>
        /// The five-part key is ordered grupo, empresa, filial, unidade, tipodocumento (Order 0 to
        /// 4). No part is generated, so a Find needs all five values in that order.
        /// </summary>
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
        public int tipodocumento { get; set; }
        /// <summary>
        /// Nullable, so a unit and document type may have no payment condition.
        /// diferenciadornumeropadrao below is not nullable and reads 0 when unset.
        /// </summary>
        public int? condicaopagamento { get; set; }
        public int diferenciadornumeropadrao { get; set; }

        #endregion Property
    }
}
