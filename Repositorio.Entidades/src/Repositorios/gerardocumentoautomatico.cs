/*
 * Maps the public.gerardocumentoautomatico table to an entity keyed by sequencia alone, whose
 * value the code must set because the database does not generate it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Pedido de geração automática de documento (situacao 0 = pendente).
    /// </summary>
    [Table("gerardocumentoautomatico", Schema = "public")]
    public class gerardocumentoautomatico
    {
        #region Property

        /// <summary>
        /// Contexto builds the key from [Key] properties ordered by Column Order, so sequencia is
        /// the whole key and must be unique before the entity is added.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int sequencia { get; set; }
        public int rotina { get; set; }
        public int situacao { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        /// <summary>
        /// When agrupador is 1, the manifest routine receives "0" instead of diferenciadornumero,
        /// serie and numero.
        /// </summary>
        public int? agrupador { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public int? numero { get; set; }
        public int? usuariocodigoemissor { get; set; }
        public int? tipodocumento { get; set; }

        #endregion Property
    }
}
