/*
 * Maps the cost centers enabled for each reduzido of the chart of accounts. Every column is a key
 * part and there is no other data, so a reduzido with several enabled cost centers has one row for
 * each.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Centros de custo habilitados para cada reduzido do plano de contas.
    /// </summary>
    [Table("planoconta_habilitado_centrocusto", Schema = "public")]
    public class planoconta_habilitado_centrocusto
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
        public int reduzido { get; set; }
        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int centrocusto { get; set; }

        #endregion Property
    }
}
