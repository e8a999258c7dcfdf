/*
 * Maps one transport record in public.transporte. Each record is identified by a four-part key and
 * carries vehicles, driver, timings, markers, route, totals, cancellation data and origin and
 * destination. The class only holds values and validation rules and computes nothing, so fields
 * such as diferencamarcador or the totals are stored as given. Value-type Required fields always
 * pass validation, so the checks that can actually fail are the string length limits.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("transporte", Schema = "public")]
    public class transporte
    {
        #region Property

        /// <summary>
        /// The key is grupo, empresa, diferenciadornumero and numero in that Column Order, all
        /// assigned by the caller; for example, (1, 1, 0, 500) and (1, 1, 1, 500) are different
        /// rows because only diferenciadornumero separates them.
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
        public int diferenciadornumero { get; set; }
        /// <summary>
        /// numero is a long, so it can hold values above int.MaxValue (2,147,483,647), unlike the
        /// other three key parts.
        /// </summary>
        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long numero { get; set; }
        [Required(ErrorMessage = "O campo tipotransporte não foi definido.")]
        public int tipotransporte { get; set; }
        public System.Nullable<int> filial { get; set; }
        public System.Nullable<int> unidade { get; set; }
        public System.Nullable<System.DateTime> dtinc { get; set; }
        public System.Nullable<System.DateTime> dtalt { get; set; }
        /// <summary>
        /// veiculo and the three carreta fields share the 7-character limit; a null value passes,
        /// so a transport can leave any of them empty.
        /// </summary>
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string veiculo { get; set; }
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string carreta1 { get; set; }
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string carreta2 { get; set; }
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string carreta3 { get; set; }
        /// <summary>
        /// These code fields allow 20 characters, and each is followed by a nullable vinculo int.
        /// </summary>
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string cnpjcpfcodigoveiculo { get; set; }
        public System.Nullable<int> vinculocnpjcpfcodigoveiculo { get; set; }
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string motorista { get; set; }
        public System.Nullable<int> vinculomotorista { get; set; }
        [Required(ErrorMessage = "O campo tipofrota não foi definido.")]
        public int tipofrota { get; set; }
        /// <summary>
        /// The four dt fields below are nullable, so none is needed to save a record, and nothing
        /// here checks that dtchegada follows dtsaida.
        /// </summary>
        public System.Nullable<System.DateTime> dtprevisaosaida { get; set; }
        public System.Nullable<System.DateTime> dtprevisaochegada { get; set; }
        public System.Nullable<System.DateTime> dtsaida { get; set; }
        public System.Nullable<System.DateTime> dtchegada { get; set; }
        public System.Nullable<int> marcadorsaida { get; set; }
        public System.Nullable<int> marcadorchegada { get; set; }
        /// <summary>
        /// diferencamarcador is its own column and is not derived here from marcadorsaida and
        /// marcadorchegada; for example, markers 1000 and 1250 leave it at whatever value was set,
        /// not 250.
        /// </summary>
        public System.Nullable<int> diferencamarcador { get; set; }
        public System.Nullable<int> trajeto { get; set; }
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string rota { get; set; }
        /// <summary>
        /// Money and quantity totals are nullable decimals, so null and 0 are distinct stored
        /// values.
        /// </summary>
        public System.Nullable<decimal> valortotalfrete { get; set; }
        public System.Nullable<decimal> valortotalpedagio { get; set; }
        public System.Nullable<decimal> valortotalcusto { get; set; }
        public System.Nullable<int> usuarioemissor { get; set; }
        public System.Nullable<int> situacao { get; set; }
        public string observacao { get; set; }
        public System.Nullable<decimal> extensaopercorrida { get; set; }
        /// <summary>
        /// situacaomdfe, cargaexpressa, quimico and operacao are non-nullable ints, so their
        /// Required checks always pass and an unset one is saved as 0.
        /// </summary>
        [Required(ErrorMessage = "O campo situacaomdfe não foi definido.")]
        public int situacaomdfe { get; set; }
        public System.Nullable<System.DateTime> dtcancelamento { get; set; }
        public string observacaocancelamento { get; set; }
        public System.Nullable<int> usuariocancelamento { get; set; }
        public System.Nullable<int> semaforo { get; set; }
        [Required(ErrorMessage = "O campo cargaexpressa não foi definido.")]
        public int cargaexpressa { get; set; }
        [Required(ErrorMessage = "O campo quimico não foi definido.")]
        public int quimico { get; set; }
        [Required(ErrorMessage = "O campo operacao não foi definido.")]
        public int operacao { get; set; }
        public System.Nullable<int> carga { get; set; }
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string cnpjcpfcodigogerenciadorarisco { get; set; }
        public System.Nullable<int> vinculogerenciadorarisco { get; set; }
        [Required(ErrorMessage = "O campo ambienteintegracaogerenciadorarisco não foi definido.")]
        public int ambienteintegracaogerenciadorarisco { get; set; }
        public System.Nullable<decimal> m3totalmercadoria { get; set; }
        /// <summary>
        /// Country and state codes allow 3 characters and city names allow 65, for both origin and
        /// destination.
        /// </summary>
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string paisorigem { get; set; }
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string uforigem { get; set; }
        [StringLength(65, ErrorMessage = "O tamanho máximo são 65 caracteres.")]
        public string cidadeorigem { get; set; }
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string paisdestino { get; set; }
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string ufdestino { get; set; }
        [StringLength(65, ErrorMessage = "O tamanho máximo são 65 caracteres.")]
        public string cidadedestino { get; set; }
        [Required(ErrorMessage = "O campo gerenciamentoriscotipoemissao não foi definido.")]
        public int gerenciamentoriscotipoemissao { get; set; }
        public System.Nullable<int> usuarioresponsavelgerenciamentorisco { get; set; }
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string cnpjcpfcodigoseguradora { get; set; }
        public System.Nullable<int> vinculoseguradora { get; set; }
        /// <summary>
        /// The temperature bounds are independent nullable decimals; no check keeps
        /// temperaturaminima at or below temperaturamaxima.
        /// </summary>
        public System.Nullable<decimal> temperaturaminima { get; set; }
        public System.Nullable<decimal> temperaturamaxima { get; set; }
        public System.Nullable<System.DateTime> dtemissao { get; set; }
        public System.Nullable<decimal> valortotalmercadoria { get; set; }
        public System.Nullable<decimal> quantidadetotalmercadoria { get; set; }
        public System.Nullable<decimal> pesototalmercadoria { get; set; }
        public System.Nullable<decimal> pesototalbrutomercadoria { get; set; }
        public System.Nullable<decimal> pesototalcubadomercadoria { get; set; }

        #endregion Property
    }
}
