/*
 * Maps one log entry of automatic document generation. The database assigns id, and each entry
 * records the time, severity, service, sequence, routine, method and message. It can also record
 * the user and the key of the document concerned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Log da geração automática de documentos; severidade 2 = erro, 3 = advertência.
    /// </summary>
    [Table("gerardocumentoautomatico_log", Schema = "public")]
    public class gerardocumentoautomatico_log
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
        public int severidade { get; set; }
        public int codigoservico { get; set; }
        public int sequencia { get; set; }
        public int rotina { get; set; }
        public string metodo { get; set; }
        public string mensagem { get; set; }
        public int? usuario { get; set; }
        public int? tipodocumento { get; set; }
        /// <summary>
        /// The document key fields are nullable, so an entry that is not tied to a document leaves
        /// them null; numero is a long while the other parts are ints.
        /// </summary>
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public long? numero { get; set; }

        #endregion Property
    }
}
