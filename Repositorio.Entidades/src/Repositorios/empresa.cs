/*
 * Maps a company row keyed by group and code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Empresa; cnpj guarda a raiz do CNPJ (8 dígitos).
    /// </summary>
    [Table("empresa", Schema = "public")]
    public class empresa
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int grupo { get; set; }
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int codigo { get; set; }
        /// <summary>
        /// Holds only the 8-digit CNPJ root, so matching a full 14-digit CNPJ takes its first eight
        /// digits; filial keeps the full number.
        /// </summary>
        public string cnpj { get; set; }
        /// <summary>
        /// Nullable, so null is a state of its own, apart from any stored code.
        /// </summary>
        public int? ativoinativo { get; set; }

        #endregion Property
    }
}
