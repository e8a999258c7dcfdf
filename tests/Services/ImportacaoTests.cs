/*
 * Runs the nota fiscal simples import end to end over CenarioImportacao data. Importa passes one
 * file and the scenario's agenda to executeImport. Other tests go through the TaltaRix service,
 * which picks the file up by itself, or through ImportaCTF. The assertions read the
 * pre_notafiscalsimples status, the error and agenda log tables, and where the files end up.
 * Status is 1 after a plain import, 2 once the note reached notafiscalsimples, and 3 when errors
 * were recorded.
 */
using Repositorio.Services.PelvivioImportaNotaFiscalSimples;
using System.IO;
using System.Linq;
using Xunit;

namespace Repositorio.Tests.Services
{
    public class ImportacaoTests
    {
        /// <summary>
        /// The agenda is reloaded on every call, so changes made through Valor take effect.
        /// </summary>
        private static void Importa(CenarioImportacao pCenario, string pArquivo)
        {
            new PelvivioImportaNotaFiscalSimples().executeImport(new FileInfo(pArquivo), pCenario.Agenda());
        }

        [Fact]
        public void ServicoImportaOArquivoDaAgendaEProcessaANota()
        {
            var cenario = new CenarioImportacao();
            var arquivo = cenario.Arquivo("ctf.txt", "000;INT-A1;13122026", cenario.Nota2000(501));

            // The service finds the active agenda itself, reads entrada, moves the file to
            // processado and carries the note on to notafiscalsimples, which is why status ends at
            // 2.
            new Repositorio.Services.TaltaRix.TaltaRix().ExecutarProcedimento();

            Assert.False(File.Exists(arquivo));
            Assert.True(File.Exists(Path.Combine(cenario.pasta, "processado", "ctf.txt")));
            Assert.Equal(1L, cenario.Valor("select count(*) from pre_notafiscalsimples_item i join pre_notafiscalsimples p on p.id = i.idnota where p.grupo = @p0 and i.produto = 'DIESEL'"));
            Assert.Equal(2, cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0 and numero = 501"));
            // 510.00 is the total from the Nota2000 defaults.
            Assert.Equal(510.00m, cenario.Valor("select valortotal from notafiscalsimples where grupo = @p0"));
        }

        [Fact]
        public void NotaFicaComStatus1EOItemComOsDadosDoProduto()
        {
            var cenario = new CenarioImportacao();
            Importa(cenario, cenario.Arquivo("ctf.txt", "000;INT-B1;13122026", cenario.Nota2000(601)));

            // executeImport alone does not process the note further, so it stays at status 1.
            Assert.Equal(1, cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0"));
            Assert.Equal("12345678901", cenario.Valor("select motorista from pre_notafiscalsimples where grupo = @p0"));
            Assert.Equal(30, cenario.Valor("select condicaopagamento from pre_notafiscalsimples where grupo = @p0"));
            // Grupo, subgrupo, reduzido and centro de custo come from the produto_agrupamento row
            // of the supplier product DIESEL.
            Assert.Equal("COMB/DIES/4100/300", cenario.Valor("select grupoproduto || '/' || subgrupoproduto || '/' || reduzido || '/' || centrocusto from pre_notafiscalsimples_item i join pre_notafiscalsimples p on p.id = i.idnota where p.grupo = @p0"));
        }

        [Fact]
        public void SemParametrosTodasAsNotasDoArquivoFicamComStatus3()
        {
            var cenario = new CenarioImportacao();
            // Removes all three parameter sources, and each missing source writes its own error.
            cenario.Valor("delete from unidade_parametro where grupo = @p0; delete from empresa_parametro where grupo = @p0; delete from cadastro_vinculo_parametrotipodocumento where grupo = @p0");

            Importa(cenario, cenario.Arquivo("ctf.txt", "000;INT-C1;13122026", cenario.Nota2000(701), cenario.Nota2000(702)));

            // Both notes end at status 3. The messages name the grupo keys, for example 151/1/1/1
            // and 151/1 for grupo 151.
            Assert.Equal("3,3", cenario.Valor("select string_agg(status::text, ',') from pre_notafiscalsimples where grupo = @p0"));
            Assert.Equal(1L, Banco.Escalar("select count(*) from pre_notafiscalsimples_erro where mensagem = @p0", "Parametros da unidade não definido para a GEFU: " + cenario.grupo + "/1/1/1"));
            Assert.Equal(1L, Banco.Escalar("select count(*) from pre_notafiscalsimples_erro where mensagem = @p0", "Parametros da empresa não informados para o GE: " + cenario.grupo + "/1"));
            Assert.Equal(1L, Banco.Escalar("select count(*) from pre_notafiscalsimples_erro where mensagem = @p0", "Parametros por tipo de documento não definidos para o CNPJ: " + CenarioImportacao.Cnpj));
        }

        [Fact]
        public void FornecedorVeiculoEProdutoSemCadastroGravamErrosSoDaNota()
        {
            var cenario = new CenarioImportacao();
            var semVeiculo = "X" + cenario.grupo.ToString("000000");
            // Note 801 has an unknown supplier and fuel type 7, note 802 a plate that is not
            // registered, and note 803 has neither problem.
            Importa(cenario, cenario.Arquivo("ctf.txt", "000;INT-D1;13122026", cenario.Nota2000(801, "99888777000166", 7),
                                             cenario.Nota2000(802).Replace(cenario.placa, semVeiculo), cenario.Nota2000(803)));

            // O erro de uma nota não passa para as notas seguintes do arquivo.
            Assert.Equal("801:3,802:3,803:1", cenario.Valor("select string_agg(numero || ':' || status, ',' order by numero) from pre_notafiscalsimples where grupo = @p0"));
            // Errors follow insertion id order. The supplier and vehicle messages end with a
            // space.
            Assert.Equal("Fornecedor: 99888777000166 não cadastrado |Produto padrão da importação não informado|Veículo: " + semVeiculo + " não cadastrado ",
                         cenario.Valor("select string_agg(e.mensagem, '|' order by e.id) from pre_notafiscalsimples_erro e join pre_notafiscalsimples p on p.id = e.idnota where p.grupo = @p0"));
        }

        [Fact]
        public void NotaJaImportadaEArquivoJaImportadoSoVaoParaOLog()
        {
            var cenario = new CenarioImportacao();
            // a.txt imports 901. b.txt repeats 901, which is only logged, and imports 902. c.txt
            // imports 903, and a second c.txt with the same name is skipped whole, so 904 never
            // enters.
            Importa(cenario, cenario.Arquivo("a.txt", "000;INT-E1;13122026", cenario.Nota2000(901)));
            Importa(cenario, cenario.Arquivo("b.txt", "000;INT-E2;13122026", cenario.Nota2000(901), cenario.Nota2000(902)));
            Importa(cenario, cenario.Arquivo("c.txt", "000;INT-E3;13122026", cenario.Nota2000(903)));
            Importa(cenario, cenario.Arquivo("c.txt", "000;INT-E3;13122026", cenario.Nota2000(903), cenario.Nota2000(904)));
            // Um código EDI sem layout: o arquivo não é lido, e o erro fica no log.
            cenario.Valor("update ediprogramacao set codigoedi = 3000 where sequencia = @p0");
            // d.txt only produces a log line, and 905 is not imported.
            Importa(cenario, cenario.Arquivo("d.txt", "000;INT-E4;13122026", cenario.Nota2000(905)));

            Assert.Equal("901,902,903", cenario.Valor("select string_agg(numero::text, ',' order by numero) from pre_notafiscalsimples where grupo = @p0"));
            var log = cenario.Valor("select string_agg(mensagem, '|' order by id) from ediprogramacao_log where sequencia = @p0").ToString().Split('|');
            // The three log lines are the repeated note, the repeated file name and the unknown
            // layout.
            Assert.Equal(3, log.Length);
            Assert.StartsWith("Nota número: 901 Fornecedor: " + CenarioImportacao.Cnpj + " Placa :" + cenario.placa, log[0]);
            Assert.EndsWith(" já importada", log[0]);
            Assert.Equal("Arquivo: c.txt já importado", log[1]);
            Assert.StartsWith("Arquivo: d.txt não importado: ", log[2]);
            // Every file leaves entrada, including the ones that were not imported.
            Assert.Empty(Directory.GetFiles(Path.Combine(cenario.pasta, "entrada")));
        }

        [Fact]
        public void CartaoFrotaConfereANotaDeEntradaPeloCnpjDaAgendaEUsaOProdutoDoPedagio()
        {
            // Import type 2 with layout 2010.
            var cenario = new CenarioImportacao(2, 2010);
            // A normal entrada note numbered 1001 from the agenda's supplier turns the imported
            // 1001 into an error.
            Banco.Executar("insert into notafiscalentrada values (@p0, 1, @p1, 1001, '2026-12-13')", cenario.grupo, CenarioImportacao.Cnpj);

            Importa(cenario, cenario.Arquivo("pedagio.txt", "CAB|INT-F1",
                                             "NF|" + CenarioImportacao.Cnpj + "|" + cenario.placa + "|1001|2026-12-13|45.90|1|45.90|0|14800|PEDAGIO",
                                             "NF|" + CenarioImportacao.Cnpj + "|" + cenario.placa + "|1002|2026-12-13|12.00|||||"));

            Assert.Equal(1L, Banco.Escalar("select count(*) from pre_notafiscalsimples_erro where mensagem = @p0",
                                           "Nota fiscal de entrada simplificada do Fornecedor: " + CenarioImportacao.Cnpj + " e Número: 1001 já cadastrada em nota fiscal de entrada normal."));
            // 1002 has no fuel type or quantity in the file. The item takes PEDAGIO with PED/VALE
            // from the cadastro_vinculo_parametrotipodocumento row, tipocombustivel 9 from
            // produto, and quantidade 1.
            Assert.Equal("PEDAGIO/PED/VALE/9/1", cenario.Valor("select i.produto || '/' || i.grupoproduto || '/' || i.subgrupoproduto || '/' || i.tipocombustivel || '/' || i.quantidade from pre_notafiscalsimples_item i join pre_notafiscalsimples p on p.id = i.idnota where p.grupo = @p0 and p.numero = 1002"));
        }

        [Fact]
        public void CentroDeCustoPeloVeiculoPeloTipoDeVeiculoOuPelaImportacao()
        {
            var cenario = new CenarioImportacao();
            // utilizarcentrocustoedictf 1, 2 and 3 pick the vehicle, the tipo de veículo and the
            // import parameter as the source. Each pass imports a new note, 1101 to 1103.
            foreach (var origem in new[] { 1, 2, 3 })
            {
                cenario.Valor("update empresa_parametro set utilizarcentrocustoedictf = " + origem + " where grupo = @p0");
                Importa(cenario, cenario.Arquivo("cc" + origem + ".txt", "000;INT-G" + origem + ";13122026", cenario.Nota2000(1100 + origem)));
            }
            // Veículo sem centro de custo: fica o do produto.
            cenario.Valor("update empresa_parametro set utilizarcentrocustoedictf = 1 where grupo = @p0; update produto_agrupamento set centrocusto = 600 where grupo = @p0; update veiculo set centrocusto = null where codigo = 'T' || lpad(@p0::text, 6, '0')");
            Importa(cenario, cenario.Arquivo("cc4.txt", "000;INT-G4;13122026", cenario.Nota2000(1104)));

            // Ordered by note number: 1101 gives 300, 1102 gives 400 (tipo de veículo for unidade
            // 1), 1103 gives 500 and 1104 gives 600.
            Assert.Equal("300,400,500,600", cenario.Valor("select string_agg(i.centrocusto::text, ',' order by p.numero) from pre_notafiscalsimples_item i join pre_notafiscalsimples p on p.id = i.idnota where p.grupo = @p0"));
        }

        [Fact]
        public void ImportaCTFCopiaParaOBackupECriaODestino()
        {
            var cenario = new CenarioImportacao();
            cenario.Arquivo("ctf.txt", "000;INT-H1;13122026", cenario.Nota2000(1201));

            // ImportaCTF scans the active agendas, and the scenario left only its own agenda
            // active.
            new PelvivioImportaNotaFiscalSimples().ImportaCTF();

            // The input stays in entrada with an identical copy in backup. processado now exists
            // although the scenario created only entrada.
            Assert.True(File.Exists(Path.Combine(cenario.pasta, "entrada", "ctf.txt")));
            Assert.Equal(File.ReadAllText(Path.Combine(cenario.pasta, "entrada", "ctf.txt")), File.ReadAllText(Path.Combine(cenario.pasta, "backup", "ctf.txt")));
            Assert.True(Directory.Exists(Path.Combine(cenario.pasta, "processado")));
        }
    }
}
