/*
 * Maps a row of the integracao.tipointegracao table, a flat set of int flags, descriptive text and
 * URL strings. Data annotations declare the schema-qualified table, a caller-assigned key and the
 * validation messages. Nothing in the class reads or combines the values, so any meaning of the
 * flags lives wherever they are consumed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("tipointegracao", Schema = "integracao")]
    public class tipointegracao
    {
        #region Property

        /// <summary>
        /// DatabaseGeneratedOption.None means the database supplies no id, so the code that creates
        /// a row must set one that is not yet in use.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int id { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only text here, and StringLength then caps a
        /// present value at 100 characters.
        /// </summary>
        [Required(ErrorMessage = "O campo descricao não foi definido.")]
        [StringLength(100, ErrorMessage = "O tamanho máximo são 100 caracteres.")]
        public string descricao { get; set; }
        /// <summary>
        /// As a non-nullable DateTime, dtinc always has a value, so Required passes even when it is
        /// left at DateTime.MinValue; dtalt below is nullable and may stay empty.
        /// </summary>
        [Required(ErrorMessage = "O campo dtinc não foi definido.")]
        public System.DateTime dtinc { get; set; }
        public System.Nullable<System.DateTime> dtalt { get; set; }
        /// <summary>
        /// These int fields can never be null, so their Required checks pass for any value,
        /// including an unset 0, which is also what gets stored.
        /// </summary>
        [Required(ErrorMessage = "O campo habilitarhomologacao não foi definido.")]
        public int habilitarhomologacao { get; set; }
        [Required(ErrorMessage = "O campo exigirurlwebservice não foi definido.")]
        public int exigirurlwebservice { get; set; }
        [Required(ErrorMessage = "O campo exigirusuario não foi definido.")]
        public int exigirusuario { get; set; }
        [Required(ErrorMessage = "O campo exigirsenha não foi definido.")]
        public int exigirsenha { get; set; }
        [Required(ErrorMessage = "O campo exigirtoken não foi definido.")]
        public int exigirtoken { get; set; }
        [Required(ErrorMessage = "O campo exigircodigotransportadora não foi definido.")]
        public int exigircodigotransportadora { get; set; }
        [Required(ErrorMessage = "O campo exigirgefucompleto não foi definido.")]
        public int exigirgefucompleto { get; set; }
        /// <summary>
        /// The production and homologation URLs are separate strings with no Required or length
        /// rule, so either may be null or of any length.
        /// </summary>
        public string urlwebserviceproducao { get; set; }
        public string urlwebservicehomologacao { get; set; }
        [Required(ErrorMessage = "O campo ativoinativo não foi definido.")]
        public int ativoinativo { get; set; }
        [Required(ErrorMessage = "O campo exigircnpj não foi definido.")]
        public int exigircnpj { get; set; }
        public string urlwebservicetokenproducao { get; set; }
        public string urlwebservicetokenhomologacao { get; set; }
        [Required(ErrorMessage = "O campo exigiremail não foi definido.")]
        public int exigiremail { get; set; }
        [Required(ErrorMessage = "O campo exibircodigoclientevinculoedi não foi definido.")]
        public int exibircodigoclientevinculoedi { get; set; }
        [Required(ErrorMessage = "O campo exigirftp não foi definido.")]
        public int exigirftp { get; set; }
        [Required(ErrorMessage = "O campo habilitartelaselecaoveiculo não foi definido.")]
        public int habilitartelaselecaoveiculo { get; set; }
        public Nullable<int> exigirdiretorio { get; set; }
        public string alterardescricaousuario { get; set; }
        public string alterardescricaosenha { get; set; }
        [Required(ErrorMessage = "O campo exibirteladocumento não foi definido.")]
        public int exibirteladocumento { get; set; }
        [Required(ErrorMessage = "O campo exibirtelanotafiscalbaixada não foi definido.")]
        public int exibirtelanotafiscalbaixada { get; set; }
        [Required(ErrorMessage = "O campo exibirtelaxml não foi definido.")]
        public int exibirtelaxml { get; set; }
        [Required(ErrorMessage = "O campo exigirwstipoautenticacao não foi definido.")]
        public int exigirwstipoautenticacao { get; set; }
        [Required(ErrorMessage = "O campo idprocessointegracao não foi definido.")]
        public int idprocessointegracao { get; set; }
        [Required(ErrorMessage = "O campo exportacaoarquivo não foi definido.")]
        public int exportacaoarquivo { get; set; }

        #endregion Property
    }
}
