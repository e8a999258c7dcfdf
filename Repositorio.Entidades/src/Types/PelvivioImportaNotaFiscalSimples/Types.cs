using Repositorio.Entidades.Repositorios;

namespace Repositorio.Entidades.Types.PelvivioImportaNotaFiscalSimples
{
    /// <summary>
    /// Nota simplificada de abastecimento interno (notafiscalsimples.tipodocumento 21).
    /// </summary>
    public class AbastecimentoInterno : notafiscalsimples
    {
    }

    /// <summary>
    /// Nota simplificada de CTF (notafiscalsimples.tipodocumento 20).
    /// </summary>
    public class Ctf : notafiscalsimples
    {
    }

    public class AbastecimentoInterno_Item : notafiscalsimples_item
    {
    }

    public class Ctf_Item : notafiscalsimples_item
    {
    }

    /// <summary>
    /// Tipo de importação da agenda (ediprogramacao.tipoimportacao).
    /// </summary>
    public enum TipoArquivoImportacao
    {
        CTF = 1,
        CartaoFrota = 2
    }

    /// <summary>
    /// Valor utilizado no EDI de CTF (empresa_parametro.valorutilizaredictf).
    /// </summary>
    public enum TipoValorEdiCtf
    {
        SemDesconto = 1,
        ComDesconto = 2
    }

    /// <summary>
    /// Origem do centro de custo (empresa_parametro.utilizarcentrocustoedictf); outro valor usa
    /// os parâmetros da importação.
    /// </summary>
    public enum TipoParametroCentroCustoUtilizarEDICTF
    {
        Veiculo = 1,
        TipoVeiculo = 2
    }

    /// <summary>
    /// Agrupamento contábil do produto (produto_agrupamento).
    /// </summary>
    public class RetornoBuscaProduto
    {
        public string grupoproduto { get; set; }
        public string subgruproduto { get; set; }
        public int? reduzido { get; set; }
        public int? centrocusto { get; set; }
        public int? basepara { get; set; }
    }
}
