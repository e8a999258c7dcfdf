/*
 * Maps rows of public.unidade_sslprotocols, each tying one grupo, empresa, filial and unidade
 * combination to an idsslprotocols value under its own long id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("unidade_sslprotocols", Schema = "public")]
    public class unidade_sslprotocols
    {
        #region Property

        /// <summary>
        /// Only id is the key, so nothing here makes the four-part combination unique, and the same
        /// combination can appear with several idsslprotocols values; every Required check passes
        /// because all fields are value types.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long id { get; set; }
        [Required(ErrorMessage = "O campo grupo não foi definido.")]
        public int grupo { get; set; }
        [Required(ErrorMessage = "O campo empresa não foi definido.")]
        public int empresa { get; set; }
        [Required(ErrorMessage = "O campo filial não foi definido.")]
        public int filial { get; set; }
        [Required(ErrorMessage = "O campo unidade não foi definido.")]
        public int unidade { get; set; }
        [Required(ErrorMessage = "O campo idsslprotocols não foi definido.")]
        public long idsslprotocols { get; set; }

        #endregion Property
    }
}
