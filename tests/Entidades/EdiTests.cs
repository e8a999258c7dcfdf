/*
 * Checks the two EDI text layouts. A header line gives the interchange identifier, and each record
 * line after it becomes one note. Layout 2000 splits fields on semicolons and layout 2010 splits
 * them on pipes. Each test calls retornoIdentificacaoIntercambio and then trataArquivo, in that
 * order, on the same in-memory reader.
 */
using Repositorio.Entidades.Repositorios;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Repositorio.Tests.Entidades
{
    public class EdiTests
    {
        /// <summary>
        /// Wraps the text in a UTF-8 stream so the parsers read it like a file, with each \n ending
        /// a line.
        /// </summary>
        private static StreamReader Arquivo(string pConteudo)
        {
            return new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(pConteudo)));
        }

        [Fact]
        public void Layout2000LeCabecalhoEUmaNotaPorLinha()
        {
            // Record 100 fields, in order: supplier, number, issue date as ddMMyyyy, plate, fuel
            // type, quantity, unit price, pubrad, total, marcador and description. The second
            // record leaves most fields empty.
            var sr = Arquivo("000;INT-2000-1;01032026\n" +
                             "100;11222333000181;123;01032026;ABC1234;1;100.5;5.10;5.35;512.55;15000;DIESEL S10\n" +
                             "100;;124;02032026;ABC1234;1;;;;80;;\n");
            var edi = new edi2000();

            Assert.Equal("INT-2000-1", edi.retornoIdentificacaoIntercambio(sr));
            var notas = edi.trataArquivo(sr).ToList();

            // Two record lines give two notes, so the header line is not returned as a note.
            Assert.Equal(2, notas.Count);
            Assert.Equal("11222333000181", notas[0].fornecedor);
            Assert.Equal(123, notas[0].numero);
            Assert.Equal(new DateTime(2026, 3, 1), notas[0].dtemissao);
            Assert.Equal("ABC1234", notas[0].veiculo);
            Assert.Equal(1, notas[0].tipocombustivel);
            Assert.Equal(100.5m, notas[0].quantidadetotalcombustivel);
            Assert.Equal(5.10m, notas[0].valorunitario);
            Assert.Equal(5.35m, notas[0].pubrad);
            Assert.Equal(512.55m, notas[0].valortotal);
            Assert.Equal(15000m, notas[0].marcador);
            Assert.Equal("DIESEL S10", notas[0].complementodescricaoproduto);
            // Campos vazios ficam nulos: o fornecedor ausente é tratado na importação.
            Assert.Null(notas[1].fornecedor);
            // An empty numeric field becomes null, not zero, while a filled field on the same line
            // still parses (80).
            Assert.Null(notas[1].quantidadetotalcombustivel);
            Assert.Equal(80m, notas[1].valortotal);
        }

        [Fact]
        public void Layout2010UsaOValorUnitarioComoPrecoBomba()
        {
            // In layout 2010 the fifth field is the total. The second line's empty unit price
            // field stays null, and the asserted pubrad equals the unit price field of the first
            // line.
            var sr = Arquivo("CAB|INT-2010-1\n" +
                             "NF|55666777000199|XYZ9876|900|2026-04-05|45.90|1|45.90|0|20500|PEDAGIO\n" +
                             "NF|55666777000199|XYZ9876|901|2026-04-06|12.00|||||\n");
            var edi = new edi2010();

            Assert.Equal("INT-2010-1", edi.retornoIdentificacaoIntercambio(sr));
            var notas = edi.trataArquivo(sr).ToList();

            // Notes keep the order of the file.
            Assert.Equal(new[] { 900, 901 }, notas.Select(n => n.numero.Value));
            Assert.Equal("XYZ9876", notas[0].veiculo);
            Assert.Equal(new DateTime(2026, 4, 5), notas[0].dtemissao);
            Assert.Equal(45.90m, notas[0].pubrad);
            Assert.Equal(20500m, notas[0].marcador);
            Assert.Equal(12.00m, notas[1].valortotal);
            Assert.Null(notas[1].valorunitario);
        }

        [Fact]
        public void ArquivoSemCabecalhoNaoTemIdentificacao()
        {
            // A first line that is a 100 record rather than a 000 header gives no identifier.
            Assert.Null(new edi2000().retornoIdentificacaoIntercambio(Arquivo("100;1;2;01032026;A;1;1;1;1;1;1;x\n")));
        }
    }
}
