/*
 * xUnit tests of the repositories against the real test database. Each test works through a
 * Transacao, while Banco inserts fixture rows and reads results on a separate connection, outside
 * any repository context. The assertions therefore see only what was committed.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using System;
using System.Linq;
using Xunit;

namespace Repositorio.Tests.DAL
{
    public class RepositoriosTests
    {
        /// <summary>
        /// The id must come from NextVal on pre_notafiscalsimples_seq. Grupo, empresa, filial and
        /// unidade are all fixed at 1, with tipodocumento 20 and status 1.
        /// </summary>
        private static pre_notafiscalsimples NovaPreNota(long id, string fornecedor, int numero, DateTime emissao, string veiculo)
        {
            return new pre_notafiscalsimples { id = id, grupo = 1, empresa = 1, filial = 1, unidade = 1, fornecedor = fornecedor, numero = numero,
                                               dtemissao = emissao, veiculo = veiculo, tipodocumento = 20, status = 1 };
        }

        [Fact]
        public void RollbackDesfazTudoMenosOQueORepositorioDoLogGrava()
        {
            long id;
            using (var transacao = new Transacao(s => { }))
            {
                var repositorio = new pre_notafiscalsimplesRepositorio(transacao.getContext());
                // NextVal runs before Begin, and the id is kept outside the using block so the
                // rows can be queried after the rollback.
                id = repositorio.NextVal("pre_notafiscalsimples_seq");
                transacao.Begin();
                repositorio.Adicionar(NovaPreNota(id, "111", 1, DateTime.Today, "AAA1111"));
                repositorio.SaveAll();
                // This error goes through the transaction's context and is undone by the rollback.
                // The one at 630 uses a repository built without that context and stays in the
                // table, as the string_agg check expects.
                new pre_notafiscalsimples_erroRepositorio(transacao.getContext()).insereErro("na transação", (int)id, 1, 99);
                new pre_notafiscalsimples_erroRepositorio(s => { }).insereErro("fora da transação", (int)id, 1, 99);
                transacao.Rollback();
            }

            // count(*) comes back as a boxed bigint, so the expected value has to be 0L, not 0.
            Assert.Equal(0L, Banco.Escalar("select count(*) from pre_notafiscalsimples where id = @p0", id));
            Assert.Equal("fora da transação", Banco.Escalar("select string_agg(mensagem, ',') from pre_notafiscalsimples_erro where idnota = @p0", id));
        }

        [Fact]
        public void FindPelaChaveCompostaEAtualizarSoOsCamposDados()
        {
            Banco.Executar("insert into afretamento (grupo, empresa, filial, unidade, diferenciadornumero, numero, veiculo, valorvalepedagio) values (7, 7, 2, 3, 1, 10, 'AAA', 5)");
            using (var transacao = new Transacao())
            using (var repositorio = new afretamentoRepositorio(transacao.getContext()))
            {
                // Here filial and unidade are passed swapped (3, 2), so nothing is found. The next
                // call passes them in the row's order (2, 3), cast to int?, and finds the row.
                Assert.Null(repositorio.Find(7, 7, 3, 2, 1, 10));
                var afretamento = repositorio.Find(7, 7, (int?)2, (int?)3, (int?)1, (int?)10);
                Assert.Equal(5m, afretamento.valorvalepedagio);

                // Só valorvalepedagio vai para o banco: o veículo mudado na memória não é gravado.
                Banco.Executar("update afretamento set veiculo = 'BBB' where grupo = 7");
                afretamento.valorvalepedagio = 12.5m;
                // Only the named column is sent, so the stale 'AAA' in memory does not overwrite
                // the 'BBB' checked at 656.
                repositorio.Atualizar(afretamento, "valorvalepedagio");
                repositorio.SaveAll();
            }
            // ExecuteScalar returns a boxed decimal for numeric, which matches 12.5m.
            Assert.Equal(12.5m, Banco.Escalar("select valorvalepedagio from afretamento where grupo = 7"));
            Assert.Equal("BBB", Banco.Escalar("select veiculo from afretamento where grupo = 7"));
        }

        [Fact]
        public void NextValDaSequenciaCresce()
        {
            using (var transacao = new Transacao())
            {
                var repositorio = new pre_notafiscalsimplesRepositorio(transacao.getContext());
                var primeiro = repositorio.NextVal("pre_notafiscalsimples_seq");
                // This holds only when the sequence steps by 1 and no other session takes a value
                // in between. Tests run one at a time.
                Assert.Equal(primeiro + 1, repositorio.NextVal("pre_notafiscalsimples_seq"));
            }
        }

        [Fact]
        public void DuplicidadesDeArquivoEDeNota()
        {
            Banco.Executar("insert into ediprocessado (identificacao) values ('INTERCAMBIO-DUP')");
            Banco.Executar("insert into notafiscalentrada (grupo, empresa, fornecedor, numero, dtemissao) values (3, 3, '999', 50, '2026-03-10')");
            using (var transacao = new Transacao())
            {
                var ediProcessado = new ediprocessadoRepositorio(transacao.getContext());
                Assert.True(ediProcessado.ediImportado("INTERCAMBIO-DUP"));
                Assert.False(ediProcessado.ediImportado("INTERCAMBIO-NOVO"));

                var preNotas = new pre_notafiscalsimplesRepositorio(transacao.getContext());
                var id = preNotas.NextVal("pre_notafiscalsimples_seq");
                preNotas.Adicionar(NovaPreNota(id, "888", 77, new DateTime(2026, 3, 10, 14, 30, 0), "DUP0001"));
                preNotas.SaveAll();
                // The note was saved with 14:30 on 10 March and is still found with a midnight
                // date of the same day. A different vehicle or day gives false.
                Assert.True(preNotas.verificaNotaImportada("888", 77, new DateTime(2026, 3, 10), "DUP0001"));
                Assert.False(preNotas.verificaNotaImportada("888", 77, new DateTime(2026, 3, 10), "OUT0001"));
                Assert.False(preNotas.verificaNotaImportada("888", 77, new DateTime(2026, 3, 11), "DUP0001"));

                // true = sem conflito com uma nota fiscal de entrada normal.
                var notasEntrada = new notafiscalentradaRepositorio(transacao.getContext());
                // With a date, the 10 March row conflicts (false) and 11 March does not (true).
                // Without a date, number 50 conflicts and 51 does not.
                Assert.False(notasEntrada.checarDuplicidadeNotaSimples(3, 3, "999", 50, new DateTime(2026, 3, 10)));
                Assert.True(notasEntrada.checarDuplicidadeNotaSimples(3, 3, "999", 50, new DateTime(2026, 3, 11)));
                Assert.False(notasEntrada.checarDuplicidadeNotaSimples(3, 3, "999", 50));
                Assert.True(notasEntrada.checarDuplicidadeNotaSimples(3, 3, "999", 51));
            }
        }

        [Fact]
        public void ProximaSequenciaDaNotaPorGefuEDiferenciador()
        {
            // There are two rows under the same grupo, empresa, filial and unidade: diferenciador
            // 1 with sequência 8, and diferenciador 2 with sequência 30.
            Banco.Executar("insert into notafiscalsimples (grupo, empresa, filial, unidade, diferenciadorsequencia, sequencia, tipodocumento) values (4, 4, 1, 1, 1, 8, 20), (4, 4, 1, 1, 2, 30, 20)");
            using (var transacao = new Transacao())
            {
                var repositorio = new notafiscasimplesRepositorio(transacao.getContext());
                // The result is 9, the highest sequência under diferenciador 1 (8) plus 1; the 30
                // under diferenciador 2 does not count. Filial 2 has no rows, so the next call
                // starts at 1.
                Assert.Equal(9, repositorio.buscaProximaSequencia(new pre_notafiscalsimples { grupo = 4, empresa = 4, filial = 1, unidade = 1, diferenciadorsequencia = 1 }));
                Assert.Equal(1, repositorio.buscaProximaSequencia(new pre_notafiscalsimples { grupo = 4, empresa = 4, filial = 2, unidade = 1, diferenciadorsequencia = 1 }));
            }
        }
    }
}
