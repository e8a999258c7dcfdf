/*
 * Maps the per-document-type parameters of a linked registration, adding tipodocumento to the
 * cadastro_vinculo_parametro key. It holds a payment form and the toll import defaults: product,
 * product group and subgroup, base, reduzido and cost center.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Parâmetros do cadastro (fornecedor) por tipo de documento.
    /// </summary>
    [Table("cadastro_vinculo_parametrotipodocumento", Schema = "public")]
    public class cadastro_vinculo_parametrotipodocumento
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
        public string cnpjcpfcodigo { get; set; }
        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int tipocadastro { get; set; }
        /// <summary>
        /// Stores an enuTipoDocumento value. Because CTF equals SimplesNacional (20), CTF notes
        /// share the SimplesNacional row rather than having one of their own.
        /// </summary>
        [Key]
        [Column(Order = 4)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int tipodocumento { get; set; }
        public int? formapagamento1 { get; set; }
        public string produtopadraoimportacaopedagio { get; set; }
        public string grupoprodutopadraoimportacaopedagio { get; set; }
        public string subgrupoprodutopadraoimportacaopedagio { get; set; }
        public int? baseparaimportacaopedagio { get; set; }
        /// <summary>
        /// Plain ints; planoconta_habilitado_centrocusto lists the centrocusto values enabled for
        /// each reduzido.
        /// </summary>
        public int? reduzidoimportacaopedagio { get; set; }
        public int? centrocustoimportacaopedagio { get; set; }

        #endregion Property
    }
}
