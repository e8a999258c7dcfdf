/*
 * Maps the system configuration row in public.aboutjetclass, which holds the integration user name
 * and password.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Configuração do sistema: usuário e senha da integração.
    /// </summary>
    [Table("aboutjetclass", Schema = "public")]
    public class aboutjetclass
    {
        #region Property

        /// <summary>
        /// The database does not generate id, so the caller must set it before saving.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int id { get; set; }
        public string usuarioavawsintegracao { get; set; }
        public string senhaavawsintegracao { get; set; }

        #endregion Property
    }
}
