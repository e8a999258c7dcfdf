/*
 * Maps the general company settings, one row per group and company pair; only the duplicate
 * incoming invoice check is mapped.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Configurações gerais da empresa.
    /// </summary>
    [Table("empresa_configuracao", Schema = "public")]
    public class empresa_configuracao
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
        /// <summary>
        /// A nullable int rather than a bool, so callers compare it against stored codes and must
        /// handle null.
        /// </summary>
        public int? checarduplicidadenotafiscalentrada { get; set; }

        #endregion Property
    }
}
