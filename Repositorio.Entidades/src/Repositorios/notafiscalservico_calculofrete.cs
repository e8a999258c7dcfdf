/*
 * Maps one row of the public.notafiscalservico_calculofrete table as a plain data class whose
 * properties carry DataAnnotations attributes and no logic. Seven int properties form a composite
 * key, and the caller must supply their values because the database generates none of them. The
 * other properties are nullable values, strings with a length limit, and a group of non-nullable
 * int columns marked Required. The attributes only describe mapping and validation, so their
 * limits take effect only when a validator or data layer reads them; assigning a property checks
 * nothing.
 */
namespace Repositorio.Entidades.Repositorios
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    /// <summary>
    /// Table fixes both the table name and the schema, so the mapping does not depend on a naming
    /// convention applied to the class name or on a default schema.
    /// </summary>
    [Table("notafiscalservico_calculofrete", Schema = "public")]
    public class notafiscalservico_calculofrete
    {
        /// <summary>
        /// grupo is the first of seven key columns, and Column Order 0 to 6 fixes their sequence.
        /// Lookups that take the key as a list of values, such as Entity Framework's Find, expect
        /// that sequence: (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero).
        /// With DatabaseGeneratedOption.None, every key value must be set before insert, and an
        /// unset int key is saved as 0.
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
    
        /// <summary>
        /// numero closes the key, so two rows may share a numero as long as any of the other six
        /// key values differ.
        /// </summary>
        [Key]
        [Column(Order = 6)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int numero { get; set; }
    
        /// <summary>
        /// dtinc and dtalt are nullable and nothing in this class assigns them, so they stay null
        /// unless the caller sets them.
        /// </summary>
        public Nullable<System.DateTime> dtinc { get; set; }
    
        public Nullable<System.DateTime> dtalt { get; set; }
    
        /// <summary>
        /// StringLength sets only a maximum, so a null or empty string passes, while an
        /// eight-character value here fails with the Portuguese message. The message text is
        /// written separately from the limit, so changing a limit also means changing the number in
        /// its message.
        /// </summary>
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string veiculo { get; set; }
    
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string cnpjcpfcodigoveiculo { get; set; }
    
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string motorista { get; set; }
    
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string remetente { get; set; }
    
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string destinatario { get; set; }
    
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string consignatario { get; set; }
    
        /// <summary>
        /// The three-character limit works the same way on each country and state column in the
        /// class: a four-character value fails, and shorter values pass because no exact length is
        /// required.
        /// </summary>
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string paiscoleta { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string ufcoleta { get; set; }
    
        [StringLength(65, ErrorMessage = "O tamanho máximo são 65 caracteres.")]
        public string cidadecoleta { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string paisentrega { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string ufentrega { get; set; }
    
        [StringLength(65, ErrorMessage = "O tamanho máximo são 65 caracteres.")]
        public string cidadeentrega { get; set; }
    
        /// <summary>
        /// carreta1 to carreta3 share the seven-character limit of veiculo, so all four columns
        /// accept values of the same width.
        /// </summary>
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string carreta1 { get; set; }
    
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string carreta2 { get; set; }
    
        [StringLength(7, ErrorMessage = "O tamanho máximo são 7 caracteres.")]
        public string carreta3 { get; set; }
    
        /// <summary>
        /// Nullable&lt;int&gt; columns such as utilizartabela keep null apart from 0, so code
        /// reading them must check HasValue first, because reading Value on null throws
        /// InvalidOperationException.
        /// </summary>
        public Nullable<int> utilizartabela { get; set; }
    
        public Nullable<int> tipoconfiguracaotabela { get; set; }
    
        [StringLength(20, ErrorMessage = "O tamanho máximo são 20 caracteres.")]
        public string complementotipotabela { get; set; }
    
        /// <summary>
        /// modelotabela through sequenciatabela, together with the origin and destination fields
        /// that follow, are separate nullable columns, and the class does not require them to be
        /// set together or left null together.
        /// </summary>
        public Nullable<int> modelotabela { get; set; }
    
        public Nullable<int> filialtabela { get; set; }
    
        public Nullable<int> unidadetabela { get; set; }
    
        public Nullable<int> codigotabela { get; set; }
    
        public Nullable<int> versaotabela { get; set; }
    
        public Nullable<int> sequenciatabela { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string paisorigemtabela { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string uforigemtabela { get; set; }
    
        [StringLength(65, ErrorMessage = "O tamanho máximo são 65 caracteres.")]
        public string cidadeorigemtabela { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string regiaoorigemtabela { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string paisdestinotabela { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string ufdestinotabela { get; set; }
    
        [StringLength(65, ErrorMessage = "O tamanho máximo são 65 caracteres.")]
        public string cidadedestinotabela { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string regiaodestinotabela { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string condicaoespecialtabela { get; set; }
    
        public Nullable<int> tarifatabela { get; set; }
    
        public Nullable<int> calcularpesoquantidade { get; set; }
    
        /// <summary>
        /// Weights and amounts use Nullable&lt;decimal&gt;, which keeps exact base-10 values. No
        /// precision or scale attribute is declared, so any rounding on save depends on the column
        /// definition or the mapping defaults.
        /// </summary>
        public Nullable<decimal> quantidade { get; set; }
    
        public Nullable<decimal> pesobruto { get; set; }
    
        public Nullable<decimal> pesoimpureza { get; set; }
    
        public Nullable<decimal> peso { get; set; }
    
        public Nullable<decimal> pesocubado { get; set; }
    
        public Nullable<decimal> valortotalmercadoria { get; set; }
    
        public Nullable<decimal> valortaxadespacho { get; set; }
    
        public Nullable<decimal> valortaxaseccat { get; set; }
    
        public Nullable<decimal> valortaxaademe { get; set; }
    
        public Nullable<decimal> valortaxagris { get; set; }
    
        public Nullable<decimal> valortaxaseguro { get; set; }
    
        public Nullable<decimal> valortaxaentrega { get; set; }
    
        public Nullable<decimal> valortaxadescarga { get; set; }
    
        public Nullable<decimal> valortaxareembolso { get; set; }
    
        public Nullable<decimal> valortaxapedagio { get; set; }
    
        /// <summary>
        /// valortotaltaxas is its own stored column: nothing here adds the valortaxa fields into
        /// it, so it holds whatever value it was given.
        /// </summary>
        public Nullable<decimal> valortotaltaxas { get; set; }
    
        public Nullable<decimal> valorfretepeso { get; set; }
    
        public Nullable<decimal> tarifapercvalorfrete { get; set; }
    
        public Nullable<decimal> valorfretemercadoria { get; set; }
    
        /// <summary>
        /// segurorcfdc is an int stored beside its percentage and amount columns, and because no
        /// range is enforced, any int value is accepted.
        /// </summary>
        public Nullable<int> segurorcfdc { get; set; }
    
        public Nullable<decimal> percsegurorcfdc { get; set; }
    
        public Nullable<decimal> valorsegurorcfdc { get; set; }
    
        public Nullable<decimal> percsegurorctrc { get; set; }
    
        public Nullable<decimal> valorsegurorctrc { get; set; }
    
        /// <summary>
        /// valortotalseguro is likewise stored as given, and nothing in the class computes it from
        /// valorsegurorcfdc or valorsegurorctrc.
        /// </summary>
        public Nullable<decimal> valortotalseguro { get; set; }
    
        public Nullable<decimal> valormercadoriasegurocomplementar { get; set; }
    
        public Nullable<int> complementar { get; set; }
    
        public Nullable<int> cargaexpressa { get; set; }
    
        public Nullable<int> prazopadraoentrega { get; set; }
    
        public Nullable<int> adicionalentrega { get; set; }
    
        public Nullable<int> reentrega { get; set; }
    
        public Nullable<int> lotacao { get; set; }
    
        public Nullable<decimal> valoradicionalcargaexpressa { get; set; }
    
        public Nullable<decimal> valorpedagiodestacado { get; set; }
    
        public Nullable<decimal> quantidadeentregas { get; set; }
    
        public Nullable<decimal> valoradicionaladvalorem { get; set; }
    
        public Nullable<int> digitaritensnotafiscal { get; set; }
    
        public Nullable<int> utilizarpesobruto { get; set; }
    
        public Nullable<decimal> quantidadereferenciacalculo { get; set; }
    
        public Nullable<int> parametroorigemtabela { get; set; }
    
        public Nullable<int> filialorigemtabela { get; set; }
    
        public Nullable<int> unidadeorigemtabela { get; set; }
    
        public Nullable<int> parametrodestinotabela { get; set; }
    
        public Nullable<int> filialdestinotabela { get; set; }
    
        public Nullable<int> unidadedestinotabela { get; set; }
    
        /// <summary>
        /// Required on a non-nullable int never fails: the property always has a value, and an
        /// unassigned one is 0, which validation accepts. The same holds for every Required int
        /// below, so for these columns the attribute records that the column is not null rather
        /// than checking input.
        /// </summary>
        [Required(ErrorMessage = "O campo utilizartabelaafretamento não foi definido.")]
        public int utilizartabelaafretamento { get; set; }
    
        public Nullable<decimal> valorfretefreteiro { get; set; }
    
        public Nullable<decimal> valorpedagiofreteiro { get; set; }
    
        public Nullable<decimal> m3 { get; set; }
    
        [Required(ErrorMessage = "O campo tipoprazoentrega não foi definido.")]
        public int tipoprazoentrega { get; set; }
    
        [Required(ErrorMessage = "O campo devolucao não foi definido.")]
        public int devolucao { get; set; }
    
        public Nullable<System.DateTime> dtprevisaoentrega { get; set; }
    
        public Nullable<int> tipofrete { get; set; }
    
        /// <summary>
        /// Several Required ints end in informadomanualmente and sit next to a related nullable
        /// column, such as tipofrete here. The class stores each pair as two unrelated columns and
        /// applies no rule between them.
        /// </summary>
        [Required(ErrorMessage = "O campo tipofreteinformadomanualmente não foi definido.")]
        public int tipofreteinformadomanualmente { get; set; }
    
        [Required(ErrorMessage = "O campo cortesia não foi definido.")]
        public int cortesia { get; set; }
    
        [Required(ErrorMessage = "O campo alteradosegurosmanualmente não foi definido.")]
        public int alteradosegurosmanualmente { get; set; }
    
        public Nullable<int> filialdestino { get; set; }
    
        public Nullable<int> unidadedestino { get; set; }
    
        [StringLength(3, ErrorMessage = "O tamanho máximo são 3 caracteres.")]
        public string rota { get; set; }
    
        [StringLength(60, ErrorMessage = "O tamanho máximo são 60 caracteres.")]
        public string bairroorigemtabela { get; set; }
    
        [StringLength(60, ErrorMessage = "O tamanho máximo são 60 caracteres.")]
        public string bairrodestinotabela { get; set; }
    
        [StringLength(60, ErrorMessage = "O tamanho máximo são 60 caracteres.")]
        public string bairrocoleta { get; set; }
    
        [StringLength(60, ErrorMessage = "O tamanho máximo são 60 caracteres.")]
        public string bairroentrega { get; set; }
    
        public Nullable<int> tipocarga { get; set; }
    
        /// <summary>
        /// tipocargainformadomanualmente follows the same pattern for tipocarga just above it: an
        /// unassigned value is stored as 0, and that 0 passes validation.
        /// </summary>
        [Required(ErrorMessage = "O campo tipocargainformadomanualmente não foi definido.")]
        public int tipocargainformadomanualmente { get; set; }
    
        public Nullable<decimal> valortotalfrete { get; set; }
    
        public Nullable<int> origemveiculo { get; set; }
    
        /// <summary>
        /// filialmanifestoorigemveiculo through numeromanifestoorigemveiculo use the same five
        /// names as the last five key parts, filial to numero, and the manifestoemissao group below
        /// repeats them. Both groups are plain nullable ints with no foreign-key or navigation
        /// mapping, so the class neither loads nor checks the row they name.
        /// </summary>
        public Nullable<int> filialmanifestoorigemveiculo { get; set; }
    
        public Nullable<int> unidademanifestoorigemveiculo { get; set; }
    
        public Nullable<int> diferenciadornumeromanifestoorigemveiculo { get; set; }
    
        public Nullable<int> seriemanifestoorigemveiculo { get; set; }
    
        public Nullable<int> numeromanifestoorigemveiculo { get; set; }
    
        public Nullable<int> filialmanifestoemissao { get; set; }
    
        public Nullable<int> unidademanifestoemissao { get; set; }
    
        public Nullable<int> diferenciadornumeromanifestoemissao { get; set; }
    
        public Nullable<int> seriemanifestoemissao { get; set; }
    
        public Nullable<int> numeromanifestoemissao { get; set; }
    
        public Nullable<int> rateadopor { get; set; }
    
        public Nullable<int> sequenciarateado { get; set; }
    
        public Nullable<int> trajeto { get; set; }
    
        public Nullable<int> origemtrajeto { get; set; }
    
        /// <summary>
        /// caracteristicaveiculo and atividadeveiculo further down both accept up to five
        /// characters, so a six-character value fails validation.
        /// </summary>
        [StringLength(5, ErrorMessage = "O tamanho máximo são 5 caracteres.")]
        public string caracteristicaveiculo { get; set; }
    
        [Required(ErrorMessage = "O campo caracteristicaveiculoinformadomanualmente não foi definido.")]
        public int caracteristicaveiculoinformadomanualmente { get; set; }
    
        /// <summary>
        /// tiponegocio is the only long in the class, so it accepts values beyond the int range
        /// that the other int columns cannot hold.
        /// </summary>
        public Nullable<long> tiponegocio { get; set; }
    
        /// <summary>
        /// acaorateiofrete, usuarioacaorateiofrete and dtacaorateiofrete are three separate
        /// nullable columns, so setting one leaves the others unchanged.
        /// </summary>
        public Nullable<int> acaorateiofrete { get; set; }
    
        public Nullable<int> usuarioacaorateiofrete { get; set; }
    
        public Nullable<System.DateTime> dtacaorateiofrete { get; set; }
    
        public Nullable<int> validarfrete { get; set; }
    
        public Nullable<int> tipofrota { get; set; }
    
        public Nullable<int> formarateiofrete { get; set; }
    
        public Nullable<int> adicionalentregainformadomanualmente { get; set; }
    
        public Nullable<int> formarateiofreteinformadomanualmente { get; set; }
    
        public Nullable<int> origemconsignatario { get; set; }
    
        [Required(ErrorMessage = "O campo utilizartabelainformadomanualmente não foi definido.")]
        public int utilizartabelainformadomanualmente { get; set; }
    
        [Required(ErrorMessage = "O campo utilizarvalormercadoriaefeitoseguro não foi definido.")]
        public int utilizarvalormercadoriaefeitoseguro { get; set; }
    
        /// <summary>
        /// utilizarquantidadecalculofrete and utilizarvalormercadoriacalculofrete share their names
        /// with quantidadecalculofrete and valortotalmercadoriacalculofrete further down, but the
        /// class keeps them as unrelated columns with no rule between them.
        /// </summary>
        [Required(ErrorMessage = "O campo utilizarquantidadecalculofrete não foi definido.")]
        public int utilizarquantidadecalculofrete { get; set; }
    
        [Required(ErrorMessage = "O campo utilizarvalormercadoriacalculofrete não foi definido.")]
        public int utilizarvalormercadoriacalculofrete { get; set; }
    
        public Nullable<int> utilizadonotafiscalclientexml { get; set; }
    
        public Nullable<int> utilizarnotafiscalmae { get; set; }
    
        [StringLength(5, ErrorMessage = "O tamanho máximo são 5 caracteres.")]
        public string atividadeveiculo { get; set; }
    
        public Nullable<int> empresalocadoveiculo { get; set; }
    
        public Nullable<int> filiallocadoveiculo { get; set; }
    
        public Nullable<int> unidadelocadoveiculo { get; set; }
    
        public Nullable<decimal> valorreceber { get; set; }
    
        public Nullable<int> origemdadosseguro { get; set; }
    
        [Required(ErrorMessage = "O campo ajustarvalorfrete não foi definido.")]
        public int ajustarvalorfrete { get; set; }
    
        /// <summary>
        /// valorfreteformulaa to valorfreteformulad are four separate nullable decimals, and none
        /// is computed from the others here.
        /// </summary>
        public Nullable<decimal> valorfreteformulaa { get; set; }
    
        public Nullable<decimal> valorfreteformulab { get; set; }
    
        public Nullable<decimal> valorfreteformulac { get; set; }
    
        public Nullable<decimal> valorfreteformulad { get; set; }
    
        [Required(ErrorMessage = "O campo calcularnota não foi definido.")]
        public int calcularnota { get; set; }
    
        public Nullable<decimal> pesoliquido { get; set; }
    
        public Nullable<decimal> pesobalanca { get; set; }
    
        /// <summary>
        /// especiemercadoria and naturezamercadoria each allow up to 40 characters, so a
        /// 41-character value fails with the matching message.
        /// </summary>
        [StringLength(40, ErrorMessage = "O tamanho máximo são 40 caracteres.")]
        public string especiemercadoria { get; set; }
    
        [StringLength(40, ErrorMessage = "O tamanho máximo são 40 caracteres.")]
        public string naturezamercadoria { get; set; }
    
        [Required(ErrorMessage = "O campo milkrun não foi definido.")]
        public int milkrun { get; set; }
    
        [Required(ErrorMessage = "O campo comboio não foi definido.")]
        public int comboio { get; set; }
    
        public Nullable<int> carga { get; set; }
    
        [Required(ErrorMessage = "O campo cargarefrigerada não foi definido.")]
        public int cargarefrigerada { get; set; }
    
        /// <summary>
        /// The minimum and maximum temperatures are nullable decimals stored independently of
        /// cargarefrigerada, so the class keeps them whether that column is 0 or not.
        /// </summary>
        public Nullable<decimal> temperaturaminima { get; set; }
    
        public Nullable<decimal> temperaturamaxima { get; set; }
    
        /// <summary>
        /// numerolacre allows up to 50 characters, and null or empty passes validation like every
        /// other StringLength column.
        /// </summary>
        [StringLength(50, ErrorMessage = "O tamanho máximo são 50 caracteres.")]
        public string numerolacre { get; set; }
    
        public Nullable<int> quantidadepallets { get; set; }
    
        public Nullable<decimal> quantidadecalculofrete { get; set; }
    
        public Nullable<decimal> pesomaterialcontrole { get; set; }
    
        public Nullable<decimal> valortotalproduto { get; set; }
    
        public Nullable<decimal> valortotalmercadoriacalculofrete { get; set; }
    
        public Nullable<decimal> valortotalmercadoriaefeitoseguro { get; set; }
    
        public Nullable<int> quantidadeetiquetas { get; set; }
    
        public Nullable<int> quantidadeetiquetasidentificacaovolume { get; set; }
    
        public Nullable<int> coletacomposicao { get; set; }
    
        public Nullable<int> coletavalorfretecomposicao { get; set; }
    
        public Nullable<int> cotacaocomposicao { get; set; }
    
        /// <summary>
        /// Coordinates are stored as decimal rather than double, so the digits saved are the digits
        /// given, within whatever scale the column allows.
        /// </summary>
        public Nullable<decimal> latitudecoleta { get; set; }
    
        public Nullable<decimal> longitudecoleta { get; set; }
    
        public Nullable<decimal> latitudeentrega { get; set; }
    
        public Nullable<decimal> longitudeentrega { get; set; }
    
        /// <summary>
        /// The buscar columns are nullable ints, and null, 0 or any other value is stored as given
        /// because the class checks no range.
        /// </summary>
        public Nullable<int> buscarfilialunidadedestino { get; set; }
    
        public Nullable<int> buscarrota { get; set; }
    
        public Nullable<int> buscartrajeto { get; set; }
    
        public Nullable<int> buscartabelafrete { get; set; }
    
        [Required(ErrorMessage = "O campo calcularfrete não foi definido.")]
        public int calcularfrete { get; set; }
    
        public Nullable<int> operacaoexterior { get; set; }
    
        public Nullable<int> acaovalidarfrete { get; set; }
    
        public Nullable<int> usuarioacaovalidarfrete { get; set; }
    
        /// <summary>
        /// dtacaovalidarfrete completes a group with acaovalidarfrete and usuarioacaovalidarfrete
        /// that mirrors the rateiofrete group above, and each of the three can be set without the
        /// others.
        /// </summary>
        public Nullable<System.DateTime> dtacaovalidarfrete { get; set; }
    
        public Nullable<int> quantidadecoletas { get; set; }
    
        /// <summary>
        /// quantidadeajudantes is a decimal while quantidadecoletas is an int, so only
        /// quantidadeajudantes accepts a fractional value such as 1.5.
        /// </summary>
        public Nullable<decimal> quantidadeajudantes { get; set; }
    }
}
