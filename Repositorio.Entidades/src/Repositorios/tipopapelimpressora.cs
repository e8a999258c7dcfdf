/*
 * Maps a row of arquivo.tipopapelimpressora, holding a name, a height and a width as decimals, a
 * customizado int and audit fields, under a caller-assigned id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("tipopapelimpressora", Schema = "arquivo")]
    public class tipopapelimpressora
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int id { get; set; }
        [Required(ErrorMessage = "O campo dtinc não foi definido.")]
        public System.DateTime dtinc { get; set; }
        public Nullable<System.DateTime> dtalt { get; set; }
        [Required(ErrorMessage = "O campo usuarioinclusao não foi definido.")]
        public int usuarioinclusao { get; set; }
        /// <summary>
        /// nome is the only Required field in this class whose type can hold null, so its check is
        /// the only one that can fail; it has no length limit.
        /// </summary>
        [Required(ErrorMessage = "O campo nome não foi definido.")]
        public string nome { get; set; }
        [Required(ErrorMessage = "O campo altura não foi definido.")]
        public Decimal altura { get; set; }
        [Required(ErrorMessage = "O campo largura não foi definido.")]
        public Decimal largura { get; set; }
        [Required(ErrorMessage = "O campo customizado não foi definido.")]
        public int customizado { get; set; }

        #endregion Property
    }
}
