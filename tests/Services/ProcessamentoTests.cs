/*
 * Integration tests that write an import file, run the import and then the processing pass of
 * PelvivioImportaNotaFiscalSimples, and check the resulting rows with SQL filtered by the
 * scenario's grupo. Each test builds a fresh CenarioImportacao, so its rows are kept apart by
 * grupo. Some tests change rows between import and processing to steer the processing pass.
 * Successful cases expect status 2 with a nota, its items, a conta a pagar and an updated
 * odometer. Failing cases expect status 3, the error messages, and no nota or payable.
 */
using Repositorio.Services.PelvivioImportaNotaFiscalSimples;
using System.IO;
using Xunit;

namespace Repositorio.Tests.Services
{
    public class ProcessamentoTests
    {
        /// <summary>
        /// Importa o arquivo e processa as pré-notas aptas, como o motor faz numa passada.
        /// </summary>
        private static void ImportaEProcessa(CenarioImportacao pCenario, params string[] pNotas)
        {
            // Import and processing run on the same instance, in that order, because processing
            // acts on the pre-notas the import has just written.
            var servico = new PelvivioImportaNotaFiscalSimples();
            // One slot more than the notes, because index 0 holds the header record.
            var linhas = new string[pNotas.Length + 1];
            // A new GUID in the header keeps each call's identifier distinct. 13122026 is the
            // emission date 13/12/2026 that the block message later echoes.
            linhas[0] = "000;INT-" + pCenario.grupo + "-" + System.Guid.NewGuid().ToString("N") + ";13122026";
            pNotas.CopyTo(linhas, 1);
            servico.executeImport(new FileInfo(pCenario.Arquivo("nf.txt", linhas)), pCenario.Agenda());
            servico.executeProcessing(pCenario.Agenda());
        }

        /// <summary>
        /// Shared checks for a pre-nota rejected in processing: status 3, the trimmed error
        /// messages joined by '|' equal to pMensagem, no nota or payable for the grupo, and the
        /// odometer left at 14000, the last marker the error messages report.
        /// </summary>
        private static void AssertErroSemNota(CenarioImportacao pCenario, string pMensagem)
        {
            Assert.Equal(3, pCenario.Valor("select status from pre_notafiscalsimples where grupo = @p0"));
            Assert.Equal(pMensagem, pCenario.Valor("select string_agg(trim(e.mensagem), '|') from pre_notafiscalsimples_erro e join pre_notafiscalsimples p on p.id = e.idnota where p.grupo = @p0"));
            Assert.Equal(0L, pCenario.Valor("select count(*) from notafiscalsimples where grupo = @p0"));
            Assert.Equal(0L, pCenario.Valor("select count(*) from contapagar where grupo = @p0"));
            // The vehicle code is 'T' plus the grupo zero-padded to six digits, the same form the
            // error messages print.
            Assert.Equal(14000m, pCenario.Valor("select hodometro from veiculo where codigo = 'T' || lpad(@p0::text, 6, '0')"));
        }

        [Fact]
        public void PreNotaViraNotaComItemEContaAPagar()
        {
            var cenario = new CenarioImportacao();
            // Valor unitário maior que o preço bomba, sem desconto: o item fica com o valor unitário.
            ImportaEProcessa(cenario, cenario.Nota2000(501, pValores: "100;5.40;5.35;540.00;14800"));

            // Status 2 is the expected state after a pre-nota becomes a nota.
            Assert.Equal(2, cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0"));
            // kmrodado 800 is the new marker 14800 minus the previous 14000, and mediaconsumo 8.00
            // is 800 km over the 100 units on the item.
            Assert.Equal("20|501|14800|800|8.00|12345678901", cenario.Valor("select concat_ws('|', tipodocumento, numero, marcador, kmrodado, mediaconsumo, motorista) from notafiscalsimples where grupo = @p0 and sequencia = 1"));
            Assert.Equal("1|100|5.40|540.00|540.00|4100|300", cenario.Valor("select concat_ws('|', sequenciaitem, quantidade, valorunitario, valortotal, valortotalmoedautilizada, reduzido, centrocusto) from notafiscalsimples_item where grupo = @p0"));
            // The payable carries the item total of 540.00, and its due date falls thirty days
            // after the 13/12/2026 emission.
            Assert.Equal("540.00|2027-01-12|4100", cenario.Valor("select concat_ws('|', valor, dtvencimento, reduzido) from contapagar where grupo = @p0"));
            // The odometer moves from 14000 to the processed marker.
            Assert.Equal(14800m, cenario.Valor("select hodometro from veiculo where codigo = 'T' || lpad(@p0::text, 6, '0')"));
            Assert.Equal(1, cenario.Valor("select semaforo from pre_notafiscalsimples where grupo = @p0"));
            // A successful pre-nota leaves no error rows.
            Assert.Equal(0L, cenario.Valor("select count(*) from pre_notafiscalsimples_erro e join pre_notafiscalsimples p on p.id = e.idnota where p.grupo = @p0"));
        }

        [Fact]
        public void PreNotaSemDescontoInformadoFicaComOTotal()
        {
            var cenario = new CenarioImportacao();
            var servico = new PelvivioImportaNotaFiscalSimples();
            servico.executeImport(new FileInfo(cenario.Arquivo("nf.txt", "000;INT-SD-" + cenario.grupo + ";13122026", cenario.Nota2000(508, pValores: "100;5.40;5.35;540.00;14800"))), cenario.Agenda());
            // Clearing valordesconto between import and processing checks that a null discount
            // behaves like no discount, so the total stays 540.00.
            cenario.Valor("update pre_notafiscalsimples set valordesconto = null where grupo = @p0");

            servico.executeProcessing(cenario.Agenda());

            Assert.Equal(2, cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0"));
            Assert.Equal("540.00|540.00", cenario.Valor("select concat_ws('|', valortotal, valortotalmoedautilizada) from notafiscalsimples_item where grupo = @p0"));
        }

        [Fact]
        public void NotaComDoisItensComDescontoNaTaxaDaMoedaPadrao()
        {
            var cenario = new CenarioImportacao();
            // Sets valorutilizaredictf to 2 for this grupo before the import runs.
            cenario.Valor("update empresa_parametro set valorutilizaredictf = 2 where grupo = @p0");
            // Rate 2 is added for currency 1. The insert has no grupo column, so it is shared by
            // all scenarios, and it is deleted right after processing. "on conflict do nothing"
            // keeps an existing row.
            Banco.Executar("insert into moeda_cambio values (1, '2026-12-01', 2) on conflict do nothing");
            var servico = new PelvivioImportaNotaFiscalSimples();
            servico.executeImport(new FileInfo(cenario.Arquivo("nf.txt", "000;INT-DOIS-" + cenario.grupo + ";13122026", cenario.Nota2000(502, pValores: "100;5.40;5.35;540.00;14800"))), cenario.Agenda());
            // Copies the keys of the first item into a second item of 20 units totalling 60, so
            // the nota has two items.
            cenario.Valor(@"insert into pre_notafiscalsimples_item (idnota, sequenciaitem, grupo, empresa, filial, unidade, diferenciadorsequencia, produto, reduzido, centrocusto, quantidade, valortotal)
                            select idnota, 2, grupo, empresa, filial, unidade, diferenciadorsequencia, 'ARLA', 4100, 300, 20, 60 from pre_notafiscalsimples_item i where grupo = @p0");

            servico.executeProcessing(cenario.Agenda());
            Banco.Executar("delete from moeda_cambio where dtcambio = '2026-12-01'");

            Assert.Equal(2, cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0"));
            // Com desconto o unitário é o preço bomba; a taxa 2 dá os valores na moeda utilizada.
            Assert.Equal("1|DIESEL|100|5.35|10.70|540.00|1080.00,2|ARLA|20|5.35|10.70|540.00|1080.00",
                         cenario.Valor("select string_agg(concat_ws('|', sequenciaitem, produto, quantidade, valorunitario, valorunitariomoedautilizada, valortotal, valortotalmoedautilizada), ',' order by sequenciaitem) from notafiscalsimples_item where grupo = @p0"));
            // Header quantity 120 is 100 + 20, and the total 600.00 is 540.00 + 60. Worked numbers
            // for the item line above: 10.70 is 5.35 × 2 and 1080.00 is 540.00 × 2.
            Assert.Equal("120|600.00", cenario.Valor("select concat_ws('|', quantidade, valortotal) from notafiscalsimples where grupo = @p0"));
            // Two items still produce a single payable.
            Assert.Equal(1L, cenario.Valor("select count(*) from contapagar where grupo = @p0"));
        }

        [Fact]
        public void VerificacoesIniciaisMarcamErro()
        {
            // Each case holds a statement to run before import, one to run between import and
            // processing, and the expected error. An empty string skips that step.
            var casos = new[]
            {
                new[] { "delete from veiculo_motorista where grupo = @p0", "", "Motorista não definido." },
                new[] { "", "delete from veiculo where codigo = 'T' || lpad(@p0::text, 6, '0')", "Veículo não cadastrado." },
                new[] { "", "delete from empresa_parametro where grupo = @p0", "Parâmetros da empresa não definidos." },
                new[] { "", "delete from unidade_parametro where grupo = @p0", "Parâmetros da unidade não definidos." },
                new[] { "", "delete from cadastro_vinculo_parametrotipodocumento where grupo = @p0", "Parâmetros do cadastro por tipo de documento não definidos." },
            };
            foreach (var caso in casos)
            {
                var cenario = new CenarioImportacao();
                // Only the missing-driver case deletes its rows before the import.
                if (caso[0] != "") cenario.Valor(caso[0]);
                var servico = new PelvivioImportaNotaFiscalSimples();
                servico.executeImport(new FileInfo(cenario.Arquivo("nf.txt", "000;INT-V-" + cenario.grupo + ";13122026", cenario.Nota2000(503))), cenario.Agenda());
                // The other cases remove their record after the import, so the missing data is
                // found during processing.
                if (caso[1] != "") cenario.Valor(caso[1]);
                servico.executeProcessing(cenario.Agenda());

                Assert.Equal(3, cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0"));
                Assert.Equal(caso[2], cenario.Valor("select string_agg(trim(e.mensagem), '|') from pre_notafiscalsimples_erro e join pre_notafiscalsimples p on p.id = e.idnota where p.grupo = @p0"));
                Assert.Equal(0L, cenario.Valor("select count(*) from notafiscalsimples where grupo = @p0"));
            }
        }

        [Fact]
        public void BloqueioContabilKmMaiorEErroDoBancoNaoDeixamNada()
        {
            var bloqueio = new CenarioImportacao();
            // Blocks accounting for this grupo up to 2026-12-31, a period that covers the
            // 13/12/2026 emission.
            bloqueio.Valor("insert into bloqueiocontabilidade values (@p0, 1, '2026-12-31')");
            ImportaEProcessa(bloqueio, bloqueio.Nota2000(504));
            AssertErroSemNota(bloqueio, "Período contábil bloqueado até 31/12/2026 para a emissão de 13/12/2026.");

            // Com o usuário liberado, o bloqueio não vale.
            var liberado = new CenarioImportacao();
            liberado.Valor("insert into bloqueiocontabilidade values (@p0, 1, '2026-12-31'); insert into bloqueiocontabilidade_usuario values (@p0, 1, 10)");
            ImportaEProcessa(liberado, liberado.Nota2000(505));
            // Status 2 shows that processing went through despite the block.
            Assert.Equal(2, liberado.Valor("select status from pre_notafiscalsimples where grupo = @p0"));

            var km = new CenarioImportacao();
            // Marker 16500 minus the previous 14000 gives 2500 km, which is over the 2000 km limit
            // in the message.
            ImportaEProcessa(km, km.Nota2000(506, pValores: "100;5.10;5.35;510.00;16500"));
            AssertErroSemNota(km, "Km rodado 2500 maior que o limite de 2000 km do veículo T" + km.grupo.ToString("000000") + ".");

            // O erro da função do banco chega sem o prefixo "ERROR: P0001:".
            var marcador = new CenarioImportacao();
            // Marker 13000 is below the previous 14000, so processing rejects the note.
            ImportaEProcessa(marcador, marcador.Nota2000(507, pValores: "100;5.10;5.35;510.00;13000"));
            AssertErroSemNota(marcador, "Marcador 13000 menor que o último marcador 14000 do veículo T" + marcador.grupo.ToString("000000") + ".");
        }
    }
}
