/*
 * Maps one row of the public.rastreadora_veiculo table to an entity whose data-annotation
 * attributes drive schema mapping and validation, with each required field carrying its own error
 * message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Repositorio;
using System.Xml.Serialization;

namespace Repositorio.Entidades.Repositorios
{
    [Table("rastreadora_veiculo", Schema = "public")]
    public class rastreadora_veiculo
    {
        /// <summary>
        /// The database does not generate this key, so id must be set before an insert; Order 0
        /// puts it first in the key.
        /// </summary>
        [Key]
        [Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public Int64 id { get; set; }

        [Required(ErrorMessage = "O campo idrastcfg não foi definido.")]
        public Int64 idrastcfg { get; set; }

        [Required(ErrorMessage = "O campo grupo não foi definido.")]
        public Int32 grupo { get; set; }

        [Required(ErrorMessage = "O campo empresa não foi definido.")]
        public Int32 empresa { get; set; }

        [Required(ErrorMessage = "O campo idrastreadora não foi definido.")]
        public Int32 idrastreadora { get; set; }

        /// <summary>
        /// A null, empty or longer-than-20-character value fails validation.
        /// </summary>
        [Required(ErrorMessage = "O campo numeroantena não foi definido.")]
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public String numeroantena { get; set; }

        public String descricao { get; set; }

        public String codigointegracao { get; set; }

        [Required(ErrorMessage = "O campo dtinc não foi definido.")]
        public DateTime dtinc { get; set; }

        /// <summary>
        /// Nullable, unlike dtinc, so a row may hold no value here.
        /// </summary>
        public DateTime? dtalt { get; set; }

        public Int64? idrastcta { get; set; }

    }
}
