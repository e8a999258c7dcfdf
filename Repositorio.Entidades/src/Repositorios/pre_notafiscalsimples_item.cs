/*
 * Maps one row of public.pre_notafiscalsimples_item through data annotations: an item of a
 * simplified note awaiting processing, with its unit, product, accounting classification, fuel
 * data and amounts.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Item da nota simplificada em pré-processamento, ligado à nota por idnota.
    /// </summary>
    [Table("pre_notafiscalsimples_item", Schema = "public")]
    public class pre_notafiscalsimples_item
    {
        #region Property

        /// <summary>
        /// idnota and sequenciaitem form the composite key, idnota first (Order 0).
        /// DatabaseGeneratedOption.None means the database fills neither, so the caller sets both
        /// before inserting.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long idnota { get; set; }
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sequenciaitem { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadorsequencia { get; set; }
        public DateTime? dtinc { get; set; }
        public string produto { get; set; }
        public string grupoproduto { get; set; }
        public string subgrupoproduto { get; set; }
        public int? basepara { get; set; }
        public int? reduzido { get; set; }
        public int? centrocusto { get; set; }
        public int tipocombustivel { get; set; }
        public string complementodescricaoproduto { get; set; }
        /// <summary>
        /// The amounts are nullable, so a missing quantity or value stays null instead of reading
        /// as 0. tipocombustivel above is not nullable and reads 0 when unset.
        /// </summary>
        public decimal? quantidade { get; set; }
        public decimal? valorunitario { get; set; }
        public decimal? valortotal { get; set; }
        public decimal? valordesconto { get; set; }
        public int? bombacombustivel { get; set; }

        #endregion Property
    }
}
