/*
 * Maps company parameters per document type, keyed by group, company and tipodocumento. It holds
 * the driver source, the CTF EDI cost center and value settings, and a reduzido.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Parâmetros da empresa por tipo de documento.
    /// </summary>
    [Table("empresa_parametro", Schema = "public")]
    public class empresa_parametro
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
        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int tipodocumento { get; set; }
        /// <summary>
        /// Holds an enuBuscarMotorista code: 1 for fleet equipment, 2 for the loading manifest.
        /// Null or any other number matches neither.
        /// </summary>
        public int? buscarmotorista { get; set; }
        public int? utilizarcentrocustoedictf { get; set; }
        public int? valorutilizaredictf { get; set; }
        public int? reduzido1 { get; set; }

        #endregion Property
    }
}
