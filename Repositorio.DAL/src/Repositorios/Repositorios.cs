/*
 * Concrete repositories, one per table or lookup. Those built on RepositorioBase<T> get Get, Find,
 * Adicionar, Atualizar, Excluir, SaveAll and NextVal over their entity. Those built on the
 * non-generic base expose hand-written SQL run through Escalar or Consultar, where {0}, {1} and so
 * on become bound parameters rather than pasted text. Each takes an existing Contexto, so its
 * reads and writes share that context's connection and any transaction a Transacao has begun on
 * it; pre_notafiscalsimples_erroRepositorio can also be built over a context of its own.
 */
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Types.PelvivioImportaNotaFiscalSimples;
using System;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    /// <summary>
    /// Only the inherited members. Get returns a deferred IQueryable, so its filter runs in the
    /// database when the result is enumerated, not when Get is called.
    /// </summary>
    public class ediprogramacaoRepositorio : RepositorioBase<ediprogramacao>
    {
        public ediprogramacaoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class ediprogramacao_logRepositorio : RepositorioBase<EdiProgramacao_Log>
    {
        public ediprogramacao_logRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    /// <summary>
    /// Works on ediprocessado through plain SQL only, with no mapped set.
    /// </summary>
    public class ediprocessadoRepositorio : RepositorioBase
    {
        public ediprocessadoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// Se a identificação do intercâmbio já consta em ediprocessado.
        /// </summary>
        public bool ediImportado(string pIdentificacao)
        {
            // exists always yields exactly one boolean row, so the cast never meets null. The
            // identification is compared with SQL =, so it must match exactly.
            return (bool)Escalar("select exists(select 1 from ediprocessado where identificacao = {0})", pIdentificacao);
        }

        /// <summary>
        /// Grava a identificação do intercâmbio de um arquivo importado.
        /// </summary>
        public void gravaImportado(string pIdentificacao)
        {
            // ExecuteScalar returns nothing useful for an insert, so the result is dropped. The
            // row is written at once on this context's connection, and it is undone if a
            // transaction open on that context is rolled back.
            Escalar("insert into ediprocessado (identificacao) values ({0})", pIdentificacao);
        }
    }

    /// <summary>
    /// Writes and clears the processing errors of a pre-note through direct SQL.
    /// </summary>
    public class pre_notafiscalsimples_erroRepositorio : RepositorioBase
    {
        public pre_notafiscalsimples_erroRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
        /// <summary>
        /// This constructor opens a context owned by the repository. An error inserted through it
        /// is not undone when the caller's Transacao rolls back. Dispose the repository to close
        /// that context.
        /// </summary>
        public pre_notafiscalsimples_erroRepositorio(Action<string> pGravaLog) : base(pGravaLog) { }

        /// <summary>
        /// Adds one error row per call. The values bind in the order idnota, sequenciaitem,
        /// codigoerro, mensagem, which differs from the order of the method's parameters.
        /// </summary>
        public void insereErro(string pMensagem, int pIdNota, int pSequenciaItem, int pCodigoErro)
        {
            // pIdNota is widened to long so it binds as a 64-bit value, the same type excluiErro
            // sends. dtinc comes from the database clock through now().
            Escalar("insert into pre_notafiscalsimples_erro (idnota, sequenciaitem, codigoerro, mensagem, dtinc) values ({0}, {1}, {2}, {3}, now())",
                    (long)pIdNota, pSequenciaItem, pCodigoErro, pMensagem);
        }

        public void excluiErro(long pIdNota)
        {
            // Removes every error row of the note, across all items and codes.
            Escalar("delete from pre_notafiscalsimples_erro where idnota = {0}", pIdNota);
        }
    }

    public class pre_notafiscalsimples_itemRepositorio : RepositorioBase<pre_notafiscalsimples_item>
    {
        public pre_notafiscalsimples_itemRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class unidade_parametroRepositorio : RepositorioBase<unidade_parametro>
    {
        public unidade_parametroRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class empresa_parametroRepositorio : RepositorioBase<empresa_parametro>
    {
        public empresa_parametroRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class cadastro_vinculo_parametrotipodocumentoRepositorio : RepositorioBase<cadastro_vinculo_parametrotipodocumento>
    {
        public cadastro_vinculo_parametrotipodocumentoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class cadastro_vinculo_parametroRepositorio : RepositorioBase<cadastro_vinculo_parametro>
    {
        public cadastro_vinculo_parametroRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class tipoveiculo_centrocustoRepositorio : RepositorioBase<tipoveiculo_centrocusto>
    {
        public tipoveiculo_centrocustoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    /// <summary>
    /// Typed repository over manifesto, plus one scalar lookup written in SQL.
    /// </summary>
    public class manifestoRepositorio : RepositorioBase<manifesto>
    {
        public manifestoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// Motorista do último manifesto de carregamento do veículo emitido até a data.
        /// </summary>
        public string buscarMotorista(int pGrupo, int pEmpresa, string pVeiculo, DateTime pDtEmissao)
        {
            // Only the date part is compared, so a manifest issued later on the same day still
            // counts, and the newest dtemissao wins. With manifests on day 3 and day 5 and
            // pDtEmissao on day 4, the day-3 driver is returned. With no match, ExecuteScalar
            // gives null and the cast returns null.
            return (string)Escalar("select motorista from manifesto where grupo = {0} and empresa = {1} and veiculo = {2} and dtemissao::date <= {3}::date order by dtemissao desc limit 1",
                                   pGrupo, pEmpresa, pVeiculo, pDtEmissao);
        }
    }

    public class veiculo_motoristaRepositorio : RepositorioBase
    {
        public veiculo_motoristaRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// Motorista vinculado ao veículo (frota/equipamento).
        /// </summary>
        public string buscaMotorista(Contexto.Transacao pTransacao, int pGrupo, int pEmpresa, string pVeiculo)
        {
            // When several rows match, limit 1 without an order by returns any one of them. When
            // none match, the result is null.
            return (string)Escalar("select motorista from veiculo_motorista where grupo = {0} and empresa = {1} and veiculo = {2} limit 1", pGrupo, pEmpresa, pVeiculo);
        }
    }

    public class produto_clifor_fornecedorRepositorio : RepositorioBase
    {
        public produto_clifor_fornecedorRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// Produto da empresa correspondente ao tipo de combustível do arquivo deste fornecedor.
        /// </summary>
        public string buscaProdutoPorProdutoOrigem(int pGrupo, int pEmpresa, int? pTipoCombustivel, string pCnpjCpfCodigo)
        {
            // A null pTipoCombustivel binds as NULL, and produtoorigem = NULL is never true in
            // SQL. In that case the method returns null, just as it does when no mapping row
            // exists.
            return (string)Escalar("select produto from produto_clifor_fornecedor where grupo = {0} and empresa = {1} and produtoorigem = {2} and cnpjcpfcodigo = {3} limit 1",
                                   pGrupo, pEmpresa, pTipoCombustivel, pCnpjCpfCodigo);
        }
    }

    public class notafiscalentradaRepositorio : RepositorioBase
    {
        public notafiscalentradaRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// true quando não há nota fiscal de entrada normal do fornecedor com o número e a emissão.
        /// </summary>
        public bool checarDuplicidadeNotaSimples(int pGrupo, int pEmpresa, string pFornecedor, int pNumero, DateTime pDtEmissao)
        {
            // The sense is inverted: true means no matching entry note exists and the note is not
            // a duplicate, while false means one exists. Emission is compared by date only, so any
            // hour on the same day matches.
            return (bool)Escalar("select not exists(select 1 from notafiscalentrada where grupo = {0} and empresa = {1} and fornecedor = {2} and numero = {3} and dtemissao::date = {4}::date)",
                                 pGrupo, pEmpresa, pFornecedor, pNumero, pDtEmissao);
        }

        /// <summary>
        /// true quando não há nota fiscal de entrada normal do fornecedor com o número.
        /// </summary>
        public bool checarDuplicidadeNotaSimples(int pGrupo, int pEmpresa, string pFornecedor, int pNumero)
        {
            // The same check without the date: a note from that supplier with that number on any
            // day counts as a duplicate and gives false.
            return (bool)Escalar("select not exists(select 1 from notafiscalentrada where grupo = {0} and empresa = {1} and fornecedor = {2} and numero = {3})",
                                 pGrupo, pEmpresa, pFornecedor, pNumero);
        }
    }

    public class empresa_configuracaoRepositorio : RepositorioBase<empresa_configuracao>
    {
        public empresa_configuracaoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class cadastroRepositorio : RepositorioBase<cadastro>
    {
        public cadastroRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class veiculoRepositorio : RepositorioBase<veiculo>
    {
        public veiculoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class produtoRepositorio : RepositorioBase<produto>
    {
        public produtoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class produto_agrupamentoRepositorio : RepositorioBase
    {
        public produto_agrupamentoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// The alias renames subgrupoproduto to subgruproduto so the column matches the keyless
        /// RetornoBuscaProduto mapping that FromSqlRaw reads. Consultar reads every matching row
        /// into a list before FirstOrDefault picks one, and the result is null when the product has
        /// no grouping row.
        /// </summary>
        public RetornoBuscaProduto buscaDadosProduto(int pGrupo, int pEmpresa, string pProduto)
        {
            return Consultar<RetornoBuscaProduto>("select grupoproduto, subgrupoproduto as subgruproduto, reduzido, centrocusto, basepara from produto_agrupamento where grupo = {0} and empresa = {1} and produto = {2}",
                                                  pGrupo, pEmpresa, pProduto).FirstOrDefault();
        }
    }

    public class notafiscasimplesRepositorio : RepositorioBase<notafiscalsimples>
    {
        public notafiscasimplesRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        public int buscaProximaSequencia(pre_notafiscalsimples pPreNota)
        {
            // Gives the next number in the series that shares grupo, empresa, filial, unidade and
            // diferenciadorsequencia. With sequences 1 to 7 it returns 8, and with none coalesce
            // gives 0 + 1 = 1. Convert.ToInt32 accepts whichever integer type the sum comes back
            // as.
            return Convert.ToInt32(Escalar("select coalesce(max(sequencia), 0) + 1 from notafiscalsimples where grupo = {0} and empresa = {1} and filial = {2} and unidade = {3} and diferenciadorsequencia = {4}",
                                           pPreNota.grupo, pPreNota.empresa, pPreNota.filial, pPreNota.unidade, pPreNota.diferenciadorsequencia));
        }

        /// <summary>
        /// Leva para o cabeçalho os totais dos cálculos interno e externo da nota.
        /// </summary>
        public notafiscalsimples atualizaValoresAposInsercao(notafiscalsimples pNota, Entidades.Funcoes.fnc_calcula_notaFiscalsimplesinterna pInterna, Entidades.Funcoes.fnc_calcula_notafiscalsimplesexterna pExterna)
        {
            // A null internal result clears quantity, km driven and consumption average instead of
            // keeping their old values.
            pNota.quantidade = pInterna?.quantidade;
            pNota.kmrodado = pInterna?.kmrodado;
            pNota.mediaconsumo = pInterna?.mediaconsumo;
            // Only valortotal keeps its current value when the external result or its total is
            // null. A stored 150 with a null external total stays 150, while custokm becomes null.
            pNota.valortotal = pExterna?.valortotal ?? pNota.valortotal;
            pNota.custokm = pExterna?.custokm;
            // Only the in-memory entity changes and nothing is saved here. The same instance is
            // returned.
            return pNota;
        }
    }

    public class notafiscalsimples_itemRepositorio : RepositorioBase<notafiscalsimples_item>
    {
        public notafiscalsimples_itemRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class planoconta_habilitado_centrocustoRepositorio : RepositorioBase<planoconta_habilitado_centrocusto>
    {
        public planoconta_habilitado_centrocustoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class moeda_cambioRepositorio : RepositorioBase
    {
        public moeda_cambioRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// Última taxa de câmbio da moeda padrão; 1 quando não há cotação.
        /// </summary>
        public decimal buscaValorAtualMoedaPadrao()
        {
            // Takes the rate with the latest dtcambio for the currency with padrao = 1. When there
            // is no such currency or no rate, coalesce returns 1.
            return Convert.ToDecimal(Escalar("select coalesce((select c.valor from moeda_cambio c join moeda m on m.codigo = c.moeda where m.padrao = 1 order by c.dtcambio desc limit 1), 1)"));
        }
    }

    public class gerardocumentoautomaticoRepositorio : RepositorioBase<gerardocumentoautomatico>
    {
        public gerardocumentoautomaticoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class afretamentoRepositorio : RepositorioBase<afretamento>
    {
        public afretamentoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class faturaRepositorio : RepositorioBase<fatura>
    {
        public faturaRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        public fatura BuscarFaturaByPK(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            // Find takes the key values in the order the context built from [Key] and
            // [Column(Order)], so the arguments follow that order. It returns an entity the
            // context already tracks without querying, and null when none exists.
            return Find(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);
        }
    }

    public class banco_conta_cedenteRepositorio : RepositorioBase<banco_conta_cedente>
    {
        public banco_conta_cedenteRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }

        public banco_conta_cedente BuscarContaCedente(int pGrupo, int pEmpresa, int pBanco, string pAgencia, string pConta, string pCodigoCedente, int? pModalidadeCobranca)
        {
            // All seven values must match. Under EF Core's default null semantics, a null
            // pModalidadeCobranca matches rows whose modality is null. Returns the first match or
            // null.
            return Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.banco == pBanco && x.agencia == pAgencia && x.conta == pConta &&
                            x.codigocedente == pCodigoCedente && x.modalidadecobranca == pModalidadeCobranca).FirstOrDefault();
        }
    }

    public class cadastrointegracaoRepositorio : RepositorioBase<cadastrointegracao>
    {
        public cadastrointegracaoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class tipointegracaoRepositorio : RepositorioBase<tipointegracao>
    {
        public tipointegracaoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class aboutjetclassRepositorio : RepositorioBase<aboutjetclass>
    {
        public aboutjetclassRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class empresaRepositorio : RepositorioBase<empresa>
    {
        public empresaRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class dratevioi_empresa_configuracaoRepositorio : RepositorioBase<dratevioi_empresa_configuracao>
    {
        public dratevioi_empresa_configuracaoRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }

    public class filialRepositorio : RepositorioBase<filial>
    {
        public filialRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
    }
}
