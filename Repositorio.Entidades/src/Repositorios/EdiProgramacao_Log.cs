/*
 * Maps one log line of an EDI schedule to public.ediprogramacao_log through data annotations. The
 * two-argument constructor fills the sequence, the message and the insertion time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Linha do log de uma agenda EDI (public.ediprogramacao_log); o id é gerado pelo banco.
    /// </summary>
    [Table("ediprogramacao_log", Schema = "public")]
    public class EdiProgramacao_Log
    {
        /// <summary>
        /// Leaves every field at its default, so dtinc stays null.
        /// </summary>
        public EdiProgramacao_Log()
        {
        }

        /// <summary>
        /// Stamps dtinc with the local clock (DateTime.Now), not UTC; id stays zero until the
        /// database assigns it.
        /// </summary>
        public EdiProgramacao_Log(int pSequencia, string pMensagem)
        {
            sequencia = pSequencia;
            mensagem = pMensagem;
            dtinc = DateTime.Now;
        }

        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        public int sequencia { get; set; }
        public string mensagem { get; set; }
        public DateTime? dtinc { get; set; }

        #endregion Property
    }
}
