/*
 * Maps rows of public.tipoveiculo_integracaopneu, each pairing a vehicle type code with an
 * external code for an idintegpneucfg value under a caller-assigned id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("tipoveiculo_integracaopneu", Schema = "public")]
    public class tipoveiculo_integracaopneu
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int id { get; set; }
        [Required(ErrorMessage = "O campo idintegpneucfg não foi definido.")]
        public int idintegpneucfg { get; set; }
        /// <summary>
        /// Required rejects a null or blank code, and StringLength caps it at 5 characters, the
        /// same length as tipoveiculo.codigo.
        /// </summary>
        [Required(ErrorMessage = "O campo codigotipoveiculo não foi definido.")]
        [StringLength(5, ErrorMessage = "O tamanho máximo são 5 caracteres.")]
        public string codigotipoveiculo { get; set; }
        /// <summary>
        /// codigoexterno must be non-blank but has no length limit here.
        /// </summary>
        [Required(ErrorMessage = "O campo codigoexterno não foi definido.")]
        public string codigoexterno { get; set; }
        [Required(ErrorMessage = "O campo dtinc não foi definido.")]
        public System.DateTime dtinc { get; set; }
        public System.Nullable<System.DateTime> dtalt { get; set; }

        #endregion Property
    }
}
