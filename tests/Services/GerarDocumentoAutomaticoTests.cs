/*
 * Checks manifest generation from pending gerardocumentoautomatico requests built from a coleta.
 * Pedido parks older pending requests, inserts a coleta and one pending request with tipodocumento
 * 23, then runs GerarManifestosPendentes inside a new AppDomain. Its int result is 1 in the
 * successful case. The tests then read manifesto, afretamento, logservico and
 * gerardocumentoautomatico_log to check numbering by agrupador, the vale pedágio value and how
 * errors are recorded.
 */
using System;
using Xunit;

namespace Repositorio.Tests.Services
{
    /// <summary>
    /// Manifesto a partir da coleta, com o vale pedágio do PEF substituto (pedagio.txt: trajeto 10,
    /// categoria 2 = 87.40).
    /// </summary>
    public class GerarDocumentoAutomaticoTests
    {
        /// <summary>
        /// pColetaValores is spliced into the SQL as the last six coleta columns, so text values
        /// must carry their own quotes.
        /// </summary>
        private static int Pedido(int pGrupo, int pSequencia, int pColeta, int pAgrupador, string pColetaValores)
        {
            // Requests left pending by other tests are moved out of situacao 0, so only the
            // request inserted here is pending.
            Banco.Executar("update gerardocumentoautomatico set situacao = 9 where situacao = 0");
            // on conflict do nothing leaves an existing coleta unchanged on a rerun.
            Banco.Executar("insert into coleta values (@p0, 1, 1, 1, @p1, " + pColetaValores + ") on conflict do nothing", pGrupo, pColeta);
            Banco.Executar(@"insert into gerardocumentoautomatico (sequencia, rotina, situacao, grupo, empresa, filial, unidade, agrupador, diferenciadornumero, serie, numero, usuariocodigoemissor, tipodocumento, coleta)
                             values (@p0, 1, 0, @p1, 1, 1, 1, @p2, 2, 7, 900, 10, 23, @p3)", pSequencia, pGrupo, pAgrupador, pColeta);
            // The new domain copies the current setup information, so it resolves the same
            // assemblies and configuration.
            var dominio = AppDomain.CreateDomain("manifesto", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Gerador is created in the other domain and called through a proxy, so only the
                // int result crosses back.
                return ((Gerador)dominio.CreateInstanceAndUnwrap(typeof(Gerador).Assembly.FullName, typeof(Gerador).FullName)).GerarManifestosPendentes();
            }
            finally
            {
                // Unloading in finally removes the domain even when generation throws.
                AppDomain.Unload(dominio);
            }
        }

        /// <summary>
        /// Roda num domínio à parte: depois do cliente SOAP o Mono troca a configuração do domínio.
        /// </summary>
        public class Gerador : MarshalByRefObject
        {
            public int GerarManifestosPendentes()
            {
                // The service is constructed inside the other domain, so all its work happens
                // there.
                return new Repositorio.Services.GerarDocumentoAutomatico.GerarDocumentoAutomatico().GerarManifestosPendentes();
            }
        }

        [Fact]
        public void PedidoPendenteGeraManifestoComOValeDoPedagio()
        {
            Assert.Equal(1, Pedido(70, 7001, 1, 1, "'VEI7001', 'MOT', 1, 10, 5, 2"));

            // A generated request moves from situacao 0 to 1; the refusal test below sees 2.
            Assert.Equal(1, Banco.Escalar("select situacao from gerardocumentoautomatico where sequencia = 7001"));
            // agrupador 1: o manifesto é novo, diferenciador 1, série 1, próximo número.
            Assert.Equal("1|1|1|VEI7001|1", Banco.Escalar("select concat_ws('|', diferenciadornumero, serie, numero, veiculo, numerocoleta) from manifesto where grupo = 70"));
            // The value lands in afretamento numero 1, the number of the new manifest.
            Assert.Equal(87.40m, Banco.Escalar("select valorvalepedagio from afretamento where grupo = 70 and numero = 1"));
        }

        [Fact]
        public void TrajetoDesconhecidoDeixaOValorEGravaOCodigoDaAdministradora()
        {
            // This coleta has trajeto 30, which has no value, and a null motorista.
            Pedido(71, 7101, 1, 2, "'VEI7101', null, 1, 30, 5, 2");

            // agrupador 2: diferenciador, série e número do pedido.
            Assert.Equal("2|7|900", Banco.Escalar("select concat_ws('|', diferenciadornumero, serie, numero) from manifesto where grupo = 71"));
            // The valor stays null, yet the manifest is still created and the error is logged.
            Assert.Equal(DBNull.Value, Banco.Escalar("select valorvalepedagio from afretamento where grupo = 71"));
            Assert.Equal("1|1|2|7|900", Banco.Escalar("select concat_ws('|', filial, unidade, diferenciadornumero, serie, numero) from logservico where grupo = 71 and mensagem like 'Ocorreu um erro ao buscar o valor do vale pedágio%código administradora: 99, mensagem: Trajeto 30 não cadastrado%'"));
            // The vale pedágio failure is logged with severidade 2 and the missing motorista with
            // severidade 3.
            Assert.Equal(2, Banco.Escalar("select severidade from gerardocumentoautomatico_log where sequencia = 7101 and mensagem like '%código administradora: 99%'"));
            Assert.Equal(3, Banco.Escalar("select severidade from gerardocumentoautomatico_log where sequencia = 7101 and mensagem like '%Coleta 1 sem motorista.'"));
        }

        [Fact]
        public void PedidoRecusadoVaiParaOsDoisLogsComAsChavesDoPedido()
        {
            // With no veículo and no motorista the request is refused: situacao 2 and no
            // manifesto.
            Pedido(72, 7201, 1, 2, "null, null, 0, null, null, null");

            Assert.Equal(2, Banco.Escalar("select situacao from gerardocumentoautomatico where sequencia = 7201"));
            Assert.Equal(0L, Banco.Escalar("select count(*) from manifesto where grupo = 72"));
            // Both logs carry the request's tipodocumento, grupo, diferenciador, série and número,
            // but only gerardocumentoautomatico_log also stores severidade.
            Assert.Equal("23|72|2|7|900", Banco.Escalar("select concat_ws('|', tipodocumento, grupo, diferenciadornumero, serie, numero) from logservico where sequencia = 7201 and mensagem like '%Coleta 1 sem veículo.'"));
            Assert.Equal("2|23|72|2|7|900", Banco.Escalar("select concat_ws('|', severidade, tipodocumento, grupo, diferenciadornumero, serie, numero) from gerardocumentoautomatico_log where sequencia = 7201 and mensagem like '%Coleta 1 sem veículo.'"));
        }
    }
}
