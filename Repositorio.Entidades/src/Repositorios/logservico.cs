/*
 * Maps one service log entry. It records a database-generated id, a timestamp, the service code,
 * type, method and message, the exception context and text, and optionally a document key and a
 * sequence.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Log dos serviços (public.logservico), gravado pelo LogIncluir; o id é gerado pelo banco.
    /// </summary>
    [Table("logservico", Schema = "public")]
    public class logservico
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        /// <summary>
        /// Not nullable, so a writer that leaves it unset keeps DateTime.MinValue.
        /// </summary>
        public DateTime dtinc { get; set; }
        public int codigoservico { get; set; }
        public int tipo { get; set; }
        public string metodo { get; set; }
        public string mensagem { get; set; }
        /// <summary>
        /// Both are free text, so an entry without an exception leaves them null.
        /// </summary>
        public string exceptioncontext { get; set; }
        public string excecao { get; set; }
        public int? tipodocumento { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public long? numero { get; set; }
        /// <summary>
        /// Nullable here, unlike in gerardocumentoautomatico_log, so an entry need not carry a
        /// sequence.
        /// </summary>
        public int? sequencia { get; set; }

        #endregion Property
    }
}
