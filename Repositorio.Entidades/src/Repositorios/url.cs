/*
 * Maps rows of integracao.url, each storing a URL string for an idcadastrointegracao and ambiente
 * pair under a caller-assigned long id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("url", Schema = "integracao")]
    public class url
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long id { get; set; }
        public System.Nullable<System.DateTime> dtinc { get; set; }
        public System.Nullable<System.DateTime> dtalt { get; set; }
        public System.Nullable<int> tipo { get; set; }
        [Required(ErrorMessage = "O campo ambiente não foi definido.")]
        public int ambiente { get; set; }
        [Required(ErrorMessage = "O campo idcadastrointegracao não foi definido.")]
        public long idcadastrointegracao { get; set; }
        /// <summary>
        /// C# forbids a member with the same name as its enclosing class url, so the property is
        /// urlws and Column maps it to the url column; it has no length limit and may be null.
        /// </summary>
        [Column("url")]
        public string urlws { get; set; }

        #endregion Property
    }
}
