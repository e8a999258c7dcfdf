/*
 * Row shapes for database function results read with FromSqlRaw. The context maps every type in
 * this namespace as keyless, so these rows can be queried but not tracked or saved. Columns bind
 * to properties by name unless a [Column] attribute says otherwise.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Funcoes
{
    /// <summary>
    /// Retorno de fnc_verifica_bloqueio_contabilidade: "S" quando o período está bloqueado e o
    /// usuário não pode ignorar o bloqueio.
    /// </summary>
    public class fnc_verifica_bloqueio_contabilidade
    {
        /// <summary>
        /// Maps the function's usuariopossuiacessoespecial column onto this longer property name.
        /// </summary>
        [Column("usuariopossuiacessoespecial")]
        public string UsuarioPossuiAcessoEspecialDocumentoParaAlterarIgnorandoBloqueioContabilidade { get; set; }
        public string mensagem { get; set; }
    }

    public class fnc_busca_marcador_veiculo
    {
        public decimal? marcador { get; set; }
    }

    /// <summary>
    /// atualizaValoresAposInsercao copies these totals onto the note header, where a null here
    /// becomes null too.
    /// </summary>
    public class fnc_calcula_notaFiscalsimplesinterna
    {
        public decimal? quantidade { get; set; }
        public decimal? kmrodado { get; set; }
        public decimal? mediaconsumo { get; set; }
    }

    /// <summary>
    /// A null valortotal leaves the header's total in place, while a null custokm clears it.
    /// </summary>
    public class fnc_calcula_notafiscalsimplesexterna
    {
        public decimal? valortotal { get; set; }
        public decimal? custokm { get; set; }
    }

    public class fnc_bloqueiokm_maior
    {
        public string mensagem { get; set; }
    }

    /// <summary>
    /// Retorno de fnc_gerar_manifesto_apartir_coleta: as chaves do manifesto gerado e as
    /// mensagens do manifesto e do afretamento.
    /// </summary>
    public class fnc_gerar_manifesto_apartir_coleta
    {
        /// <summary>
        /// The bool and int columns are non-nullable, so the function must return a value in each
        /// of them for the row to be read.
        /// </summary>
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string exceptioncontext { get; set; }
        public string mensagemadvertencia { get; set; }
        public string mensagemerro { get; set; }
        public string mensagemadvertenciaafretamento { get; set; }
        public string mensagemerroafretamento { get; set; }
        public bool buscarpedagioadministradora { get; set; }
        public int categoriaveiculoadministradora { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int numero { get; set; }
    }

    /// <summary>
    /// Linha de CT-e 4.00 de um lote de documentos eletrônicos.
    /// </summary>
    public class fnc_documentoeletronicolote_retornar_cte400
    {
        public int filial { get; set; }
        public int unidade { get; set; }
        public int numero { get; set; }
        public string numerorntrc { get; set; }
        public string codigootm { get; set; }
        /// <summary>
        /// The only nullable number here, so a NULL from the function is kept as null.
        /// </summary>
        public int? negociavel { get; set; }
        public string nomeseguradora { get; set; }
        public string cnpjcpfcodigoseguradora { get; set; }
        public string numeroapoliceseguradora { get; set; }
        public string numeroaverbacaoseguradora { get; set; }
    }
}
