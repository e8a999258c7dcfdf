/*
 * Maps one occurrence record to the table ocorrencia in schema public for Entity Framework,
 * identified by grupo, empresa and codigo together. The class holds no logic: its attributes drive
 * validation and column mapping. Settings are integer columns. Those declared int carry Required
 * with a Portuguese message and are mapped NOT NULL, while the int? ones are optional and
 * unvalidated. Strings are bounded by StringLength, except removerveiculodocumento.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Repositorio.Entidades;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// The table and schema names are fixed here, so renaming the class leaves the table mapping
    /// unchanged, while each column takes its property's name.
    /// </summary>
    [Table("ocorrencia", Schema = "public")]
    public class ocorrencia
    {
        /// <summary>
        /// The three Key properties form a composite key whose part order comes from Column(Order);
        /// key values passed to Find must follow that order.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int grupo { get; set; }
        [Key]
        [Column(Order=1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int empresa { get; set; }
        [Key]
        [Column(Order=2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int codigo { get; set; }
		/// <summary>
		/// StringLength is checked on validation and rejects longer text rather than cutting it;
		/// null passes.
		/// </summary>
		[StringLength(100, ErrorMessage="O tamanho máximo são 100 caracteres.")]
        public string descricao { get; set; }
        /// <summary>
        /// This status is nullable, so a missing value is stored as null and is not checked.
        /// </summary>
        public int? ativoinativo { get; set; }
        /// <summary>
        /// Both dates are nullable, and nothing in this class sets them.
        /// </summary>
        public DateTime? dtinc { get; set; }
        public DateTime? dtalt { get; set; }
		/// <summary>
		/// A non-nullable int always has a value, so Required passes even when the caller never set
		/// it (it holds 0), and the column is mapped NOT NULL.
		/// </summary>
		[Required(ErrorMessage = "O campo operacao não foi definido.")]
        public int operacao { get; set; }
		[Required(ErrorMessage = "O campo disponivelnovomanifesto não foi definido.")]
        public int disponivelnovomanifesto { get; set; }
		[Required(ErrorMessage = "O campo gerarboautomatico não foi definido.")]
        public int gerarboautomatico { get; set; }
		[Required(ErrorMessage = "O campo bloquearfaturamento não foi definido.")]
        public int bloquearfaturamento { get; set; }
		[Required(ErrorMessage = "O campo colocardtentrega não foi definido.")]
        public int colocardtentrega { get; set; }
		[Required(ErrorMessage = "O campo colocardtagendamento não foi definido.")]
        public int colocardtagendamento { get; set; }
		[Required(ErrorMessage = "O campo autorizacaousuario não foi definido.")]
        public int autorizacaousuario { get; set; }
		[Required(ErrorMessage = "O campo mostrarocorrenciacomprovanteentrega não foi definido.")]
        public int mostrarocorrenciacomprovanteentrega { get; set; }
		[Required(ErrorMessage = "O campo bloquearcomprovanteentregaboaberto não foi definido.")]
        public int bloquearcomprovanteentregaboaberto { get; set; }
        /// <summary>
        /// dtinativo is optional and is not tied to ativoinativo by any check here.
        /// </summary>
        public DateTime? dtinativo { get; set; }
		[Required(ErrorMessage = "O campo informarposicionamentoveiculo não foi definido.")]
        public int informarposicionamentoveiculo { get; set; }
		[Required(ErrorMessage = "O campo inutilizarnumeracao não foi definido.")]
        public int inutilizarnumeracao { get; set; }
		[Required(ErrorMessage = "O campo naoentrega não foi definido.")]
        public int naoentrega { get; set; }
		[Required(ErrorMessage = "O campo desconsiderarprazoentrega não foi definido.")]
        public int desconsiderarprazoentrega { get; set; }
        /// <summary>
        /// Nullable settings such as this one have no Required and are stored as null when unset.
        /// </summary>
        public int? permitirinclusaoocorrenciaapos { get; set; }
		[Required(ErrorMessage = "O campo exibircliente não foi definido.")]
        public int exibircliente { get; set; }
		[Required(ErrorMessage = "O campo permitirdataocorrencia não foi definido.")]
        public int permitirdataocorrencia { get; set; }
        public int? conferenciacrossdocking { get; set; }
		[Required(ErrorMessage = "O campo atualizar não foi definido.")]
        public int atualizar { get; set; }
		[Required(ErrorMessage = "O campo gerarboautomaticopossuiigualaberto não foi definido.")]
        public int gerarboautomaticopossuiigualaberto { get; set; }
        public int? bloquearemissaoctecomplementarfrete { get; set; }
        public int? ocorrenciapadraoentregamobile { get; set; }
        public int? realizareentrega { get; set; }
		/// <summary>
		/// The avamobile settings, from here through avamobilemaximoimagem, mix required flags, one
		/// 30-character text and one optional number.
		/// </summary>
		[Required(ErrorMessage = "O campo avamobileadicionarocorrenciaeventosjornada não foi definido.")]
        public int avamobileadicionarocorrenciaeventosjornada { get; set; }
		/// <summary>
		/// Limited to 30 characters, shorter than the 100 allowed for descricao.
		/// </summary>
		[StringLength(30, ErrorMessage="O tamanho máximo são 30 caracteres.")]
        public string avamobiledescricaoocorrenciaeventojornada { get; set; }
		[Required(ErrorMessage = "O campo avamobileenviaimagem não foi definido.")]
        public int avamobileenviaimagem { get; set; }
		[Required(ErrorMessage = "O campo avamobileobrigatorioimagem não foi definido.")]
        public int avamobileobrigatorioimagem { get; set; }
        /// <summary>
        /// There is no range check, so any int or null is accepted.
        /// </summary>
        public int? avamobilemaximoimagem { get; set; }
		[Required(ErrorMessage = "O campo realizarcoleta não foi definido.")]
        public int realizarcoleta { get; set; }
		[Required(ErrorMessage = "O campo tracking não foi definido.")]
        public int tracking { get; set; }
        /// <summary>
        /// This is a plain int with no foreign-key attribute or navigation property, so EF creates
        /// no relation from it.
        /// </summary>
        public int? ocorrenciaproximostatus { get; set; }
		[Required(ErrorMessage = "O campo informaridentificacaonavio não foi definido.")]
        public int informaridentificacaonavio { get; set; }
		[Required(ErrorMessage = "O campo exibirclienteweb não foi definido.")]
        public int exibirclienteweb { get; set; }
		[Required(ErrorMessage = "O campo chegadanocliente não foi definido.")]
        public int chegadanocliente { get; set; }
		[Required(ErrorMessage = "O campo saidadocliente não foi definido.")]
        public int saidadocliente { get; set; }
		[Required(ErrorMessage = "O campo geraralerta não foi definido.")]
        public int geraralerta { get; set; }
        public int? obrigatorioinformarsetorresponsavel { get; set; }
		[Required(ErrorMessage = "O campo liberarpagamentosaldofrete não foi definido.")]
        public int liberarpagamentosaldofrete { get; set; }
		[Required(ErrorMessage = "O campo bloquearpagamentosaldofrete não foi definido.")]
        public int bloquearpagamentosaldofrete { get; set; }
        public int? enviaremail { get; set; }
		[Required(ErrorMessage = "O campo controledebalsa não foi definido.")]
        public int controledebalsa { get; set; }
		[Required(ErrorMessage = "O campo embarquenavio não foi definido.")]
        public int embarquenavio { get; set; }
		[Required(ErrorMessage = "O campo desembarquenavio não foi definido.")]
        public int desembarquenavio { get; set; }
		[Required(ErrorMessage = "O campo retirapendenciadecanhoto não foi definido.")]
        public int retirapendenciadecanhoto { get; set; }
		[Required(ErrorMessage = "O campo replicardocumentomesmanota não foi definido.")]
        public int replicardocumentomesmanota { get; set; }
		[Required(ErrorMessage = "O campo obrigatorioinformarmotivo não foi definido.")]
        public int obrigatorioinformarmotivo { get; set; }
		[Required(ErrorMessage = "O campo integracaoeasydoc não foi definido.")]
        public int integracaoeasydoc { get; set; }
		[Required(ErrorMessage = "O campo gerardocumento não foi definido.")]
        public int gerardocumento { get; set; }
        /// <summary>
        /// Nullable and unchecked, so any integer code can be stored.
        /// </summary>
        public int? tipoarquivobinariomobile { get; set; }
		/// <summary>
		/// At most 20 characters.
		/// </summary>
		[StringLength(20, ErrorMessage="O tamanho máximo são 20 caracteres.")]
        public string codigofusion { get; set; }
		[Required(ErrorMessage = "O campo permitirexcluirocorrenciareplicacao não foi definido.")]
        public int permitirexcluirocorrenciareplicacao { get; set; }
		[Required(ErrorMessage = "O campo atualizarinformacoescrt não foi definido.")]
        public int atualizarinformacoescrt { get; set; }
		[Required(ErrorMessage = "O campo obrigatorioinformarmanifesto não foi definido.")]
        public int obrigatorioinformarmanifesto { get; set; }
        /// <summary>
        /// Declared as string with no StringLength, so validation sets no limit on it, unlike
        /// descricao, the avamobile description and codigofusion.
        /// </summary>
        public string removerveiculodocumento { get; set; }
		/// <summary>
		/// This is the last Required flag; as with the others, an unset value is saved as 0.
		/// </summary>
		[Required(ErrorMessage = "O campo atualizarinformacoesmic não foi definido.")]
        public int atualizarinformacoesmic { get; set; }
    }
}
