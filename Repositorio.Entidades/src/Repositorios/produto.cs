/*
 * Maps one row of public.produto: a product of a group and company, with its fuel type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Produto da empresa.
    /// </summary>
    [Table("produto", Schema = "public")]
    public class produto
    {
        #region Property

        /// <summary>
        /// The key parts are ordered grupo, empresa, codigo (Order 0 to 2). None is generated by
        /// the database, so every part must be set by the caller.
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
        public string codigo { get; set; }
        public int tipocombustivel { get; set; }

        #endregion Property
    }
}
