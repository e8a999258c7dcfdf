/*
 * Maps a company branch keyed by group, company and branch code. Unlike empresa, whose cnpj keeps
 * only the 8-digit root, the cnpj here is the full number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Filial da empresa, com o CNPJ completo.
    /// </summary>
    [Table("filial", Schema = "public")]
    public class filial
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
        public int codigo { get; set; }
        /// <summary>
        /// Stored as a string, so formatting and leading zeros are kept as given.
        /// </summary>
        public string cnpj { get; set; }

        #endregion Property
    }
}
