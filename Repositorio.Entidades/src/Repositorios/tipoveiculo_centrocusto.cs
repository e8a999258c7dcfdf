/*
 * Maps rows of public.tipoveiculo_centrocusto under a two-part key made of a vehicle type code and
 * a sequence number, so one code can own several rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("tipoveiculo_centrocusto", Schema = "public")]
    public class tipoveiculo_centrocusto
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [StringLength(5, ErrorMessage = "O tamanho máximo são 5 caracteres.")]
        public string tipoveiculo { get; set; }
        /// <summary>
        /// Column Order sets the key as tipoveiculo then sequencia; for example, ("ABC", 1) and
        /// ("ABC", 2) are separate rows, and the caller must pick an unused sequencia because none
        /// is generated.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sequencia { get; set; }
        public System.Nullable<System.DateTime> dtinc { get; set; }
        public System.Nullable<System.DateTime> dtalt { get; set; }
        public System.Nullable<int> grupo { get; set; }
        public System.Nullable<int> empresalocado { get; set; }
        public System.Nullable<int> filiallocado { get; set; }
        public System.Nullable<int> unidadelocado { get; set; }
        public System.Nullable<int> centrocusto { get; set; }

        #endregion Property
    }
}
