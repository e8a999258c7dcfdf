/*
 * Maps an EDI import schedule: the company location it imports for, the layout code, the import
 * type, the supplier registration, and the origin, destination and backup directories.
 * EdiProgramacao_Log rows carry a sequencia of the same type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Agenda de importação EDI: diretórios, código do layout e GEFU de destino das notas.
    /// </summary>
    [Table("ediprogramacao", Schema = "public")]
    public class ediprogramacao
    {
        #region Property

        /// <summary>
        /// sequencia is the only key and is not generated by the database, so each schedule needs a
        /// caller-chosen number.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int codigoedi { get; set; }
        public int tipoimportacao { get; set; }
        /// <summary>
        /// An int flag rather than a bool, so callers compare it against stored codes.
        /// </summary>
        public int ativoinativo { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public string diretorioorigemimportacao { get; set; }
        public string diretoriodestino { get; set; }
        public string diretoriobackup { get; set; }
        public int? usuarioimportacao { get; set; }

        #endregion Property
    }
}
