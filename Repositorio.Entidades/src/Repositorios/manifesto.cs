/*
 * Maps a cargo manifest keyed by seven parts, from grupo to numero including serie. It carries the
 * chartering location and number, the route and the toll administrator code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Manifesto de carga e as chaves do seu afretamento.
    /// </summary>
    [Table("manifesto", Schema = "public")]
    public class manifesto
    {
        #region Property

        /// <summary>
        /// All seven key parts come from the caller, none from the database, and key lookups must
        /// pass them in the Column Order shown.
        /// </summary>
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
        public int filial { get; set; }
        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int unidade { get; set; }
        [Key]
        [Column(Order = 4)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int diferenciadornumero { get; set; }
        [Key]
        [Column(Order = 5)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int serie { get; set; }
        [Key]
        [Column(Order = 6)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int numero { get; set; }
        /// <summary>
        /// These four fields, together with the manifest's grupo and empresa, have the shape of
        /// afretamento's six-part key. Being nullable, they can be empty when the manifest has no
        /// chartering.
        /// </summary>
        public int? filialafretamento { get; set; }
        public int? unidadeafretamento { get; set; }
        public int? diferenciadornumeroafretamento { get; set; }
        public int? numeroafretamento { get; set; }
        public int? trajeto { get; set; }
        public int? codigoadministradorapef { get; set; }

        #endregion Property
    }
}
