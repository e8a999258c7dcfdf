/*
 * Maps public.veiculo: a fleet vehicle keyed by its code, with its allocation, owner, fleet type,
 * cost centre and factory consumption average.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Veículo da frota.
    /// </summary>
    [Table("veiculo", Schema = "public")]
    public class veiculo
    {
        #region Property

        /// <summary>
        /// The single-column text key is not generated by the database, so the caller supplies the
        /// code.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string codigo { get; set; }
        public string tipoveiculo { get; set; }
        public int? empresalocado { get; set; }
        public int? filiallocado { get; set; }
        public int? unidadelocado { get; set; }
        public int? tipofrota { get; set; }
        public string proprietario { get; set; }
        public int? filial { get; set; }
        public int? centrocusto { get; set; }
        public decimal? mediaconsumofabrica { get; set; }

        #endregion Property
    }
}
