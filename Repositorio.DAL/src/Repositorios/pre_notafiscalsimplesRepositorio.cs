/*
 * Each processing step of a pre-note wraps one database function, called with the pre-note id and,
 * for most steps, the diferenciador and sequence of the generated note. Values bind as parameters
 * through Escalar or Consultar on the repository's context, so every step joins the transaction
 * open on that context. A PostgreSQL error raised by a function reaches the caller as an Exception
 * carrying the database message. Steps that read a row return the first row or null, and the rest
 * discard the function's scalar result.
 */
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using System;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    /// <summary>
    /// Pré-notas simplificadas. As etapas do processamento chamam as funções do banco de mesmo
    /// nome, na transação do contexto do repositório.
    /// </summary>
    public class pre_notafiscalsimplesRepositorio : RepositorioBase<pre_notafiscalsimples>
    {
        public pre_notafiscalsimplesRepositorio(Contexto.Contexto pContexto) : base(pContexto) { }
        /// <summary>
        /// With this constructor the repository has its own context, which is outside any
        /// transaction the caller opened elsewhere.
        /// </summary>
        public pre_notafiscalsimplesRepositorio(Action<string> pGravaLog) : base(pGravaLog) { }

        /// <summary>
        /// Se já existe pré-nota do fornecedor com o número, a emissão e o veículo.
        /// </summary>
        public bool verificaNotaImportada(string pFornecedor, int? pNumero, DateTime pDtEmissao, string pVeiculo)
        {
            // Unlike checarDuplicidadeNotaSimples, true here means a duplicate exists. Emission is
            // compared by date only, and a null pNumero or pVeiculo binds as NULL and so matches
            // nothing.
            return (bool)Escalar("select exists(select 1 from pre_notafiscalsimples where fornecedor = {0} and numero = {1} and dtemissao::date = {2}::date and veiculo = {3})",
                                 pFornecedor, pNumero, pDtEmissao, pVeiculo);
        }

        public fnc_verifica_bloqueio_contabilidade verificaBloqueioContabilidade(Transacao pTransacao, pre_notafiscalsimples pPreNota)
        {
            // Sends dtemissao and codigousuario along with grupo and empresa. The result is null
            // when the function returns no row.
            return Consultar<fnc_verifica_bloqueio_contabilidade>("select * from fnc_verifica_bloqueio_contabilidade({0}, {1}, {2}, {3})",
                                                                  pPreNota.grupo, pPreNota.empresa, pPreNota.dtemissao, pPreNota.codigousuario).FirstOrDefault();
        }

        public void buscaCavalo(Transacao pTransacao, pre_notafiscalsimples pPreNota)
        {
            // Run for its effect in the database; the returned value is dropped.
            Escalar("select fnc_busca_cavalo({0})", pPreNota.id);
        }

        public fnc_busca_marcador_veiculo buscaMarcadorVeiculo(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia)
        {
            return Consultar<fnc_busca_marcador_veiculo>("select * from fnc_busca_marcador_veiculo({0}, {1}, {2})", pPreNota.id, pDiferenciador, pSequencia).FirstOrDefault();
        }

        public void calculaDiferenca(Transacao pTransacao, pre_notafiscalsimples pPreNota, fnc_busca_marcador_veiculo pMarcador)
        {
            // Both a null pMarcador and a null marker inside it are sent as NULL.
            Escalar("select fnc_calcula_diferenca({0}, {1})", pPreNota.id, pMarcador?.marcador);
        }

        public void verificaMarcacaoBomba(Transacao pTransacao, pre_notafiscalsimples pPreNota, int? pBombaCombustivel)
        {
            Escalar("select fnc_verifica_marcacao_bomba({0}, {1})", pPreNota.id, pBombaCombustivel);
        }

        public void atualizaMovimentoPneu(Transacao pTransacao, pre_notafiscalsimples pPreNota, veiculo pVeiculo, int pDiferenciador, int pSequencia, pre_notafiscalsimples_item pItem)
        {
            // pVeiculo and pItem are dereferenced, so both must be non-null. Only the vehicle code
            // and the item's sequenciaitem are sent from them.
            Escalar("select fnc_atualiza_movimento_pneu({0}, {1}, {2}, {3}, {4})", pPreNota.id, pVeiculo.codigo, pDiferenciador, pSequencia, pItem.sequenciaitem);
        }

        public fnc_calcula_notaFiscalsimplesinterna calculaNotaSimplesInterna(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia, decimal? pMediaConsumoFabrica, decimal? pMarcador)
        {
            // A null result here makes atualizaValoresAposInsercao clear quantity, km driven and
            // consumption average on the note.
            return Consultar<fnc_calcula_notaFiscalsimplesinterna>("select * from fnc_calcula_notafiscalsimplesinterna({0}, {1}, {2}, {3}, {4})",
                                                                   pPreNota.id, pDiferenciador, pSequencia, pMediaConsumoFabrica, pMarcador).FirstOrDefault();
        }

        public fnc_calcula_notafiscalsimplesexterna calculaNotaSimplesExterna(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia, decimal? pMediaConsumoFabrica, decimal? pMarcador)
        {
            // A null result here leaves the note's valortotal as it is but clears custokm in
            // atualizaValoresAposInsercao.
            return Consultar<fnc_calcula_notafiscalsimplesexterna>("select * from fnc_calcula_notafiscalsimplesexterna({0}, {1}, {2}, {3}, {4})",
                                                                   pPreNota.id, pDiferenciador, pSequencia, pMediaConsumoFabrica, pMarcador).FirstOrDefault();
        }

        public void geraContaAPagar(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia, int? pReduzido, cadastro_vinculo_parametro pParametroVinculado, cadastro_vinculo_parametrotipodocumento pParametroVinculadoTipoDoc, empresa_parametro pParametroEmpresa)
        {
            Escalar("select fnc_gera_contaapagar({0}, {1}, {2}, {3})", pPreNota.id, pDiferenciador, pSequencia, pReduzido);
        }

        public fnc_bloqueiokm_maior bloqueiaKmMaior(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia, decimal? pMarcador)
        {
            // Returns the function's message row, or null when it returns none.
            return Consultar<fnc_bloqueiokm_maior>("select * from fnc_bloqueiokm_maior({0}, {1}, {2}, {3})", pPreNota.id, pDiferenciador, pSequencia, pMarcador).FirstOrDefault();
        }

        public void recalculaHodometro(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia)
        {
            Escalar("select fnc_recalcula_hodometro({0}, {1}, {2})", pPreNota.id, pDiferenciador, pSequencia);
        }

        public void trocaSemaforo(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia)
        {
            Escalar("select fnc_troca_semaforo({0}, {1}, {2})", pPreNota.id, pDiferenciador, pSequencia);
        }

        public void fncProcessaNota(Transacao pTransacao, pre_notafiscalsimples pPreNota, int pDiferenciador, int pSequencia)
        {
            Escalar("select fnc_processa_nota({0}, {1}, {2})", pPreNota.id, pDiferenciador, pSequencia);
        }

        public void atualizaProcessada(long pId, int pStatus)
        {
            // Placeholders are matched by index, so {1} is pStatus and {0} is pId even though
            // status appears first in the SQL.
            Escalar("update pre_notafiscalsimples set status = {1} where id = {0}", pId, pStatus);
        }
    }
}
