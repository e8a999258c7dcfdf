/*
 * Maps a chartering row in public.afretamento. It has a six-part composite key that the caller
 * supplies (grupo, empresa, filial, unidade, diferenciadornumero, numero) and carries the toll
 * voucher value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Afretamento (contratação do terceiro) de um manifesto.
    /// </summary>
    [Table("afretamento", Schema = "public")]
    public class afretamento
    {
        #region Property

        /// <summary>
        /// Column Order sets each part's position in the composite key, so key lookups must pass
        /// the values in this order.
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
        public int diferenciadornumero { get; set; }
        [Key]
        [Column(Order = 5)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int numero { get; set; }
        /// <summary>
        /// Nullable, so a missing toll voucher value reads as null rather than zero.
        /// </summary>
        public decimal? valorvalepedagio { get; set; }

        #endregion Property
    }
}
