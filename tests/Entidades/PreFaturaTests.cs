/*
 * Checks PreFatura.Deserialize on a PreFatura root element. It covers header fields, the Itens
 * list, the nested Transporte and Imposto objects and the DocFiscalRef list, with absent elements
 * left null. It then checks that the same data inside a namespaced MT_RecebePreFatura envelope
 * makes the call throw InvalidOperationException.
 */
using Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoPreFatura.Belnenor;
using System;
using Xunit;

namespace Repositorio.Tests.Entidades
{
    public class PreFaturaTests
    {
        [Fact]
        public void DeserializeLeCabecalhoItensERecusaOEnvelope()
        {
            // Amounts use a dot as the decimal separator. AliqICMS carries a comma and comes back
            // as the same text.
            var preFatura = PreFatura.Deserialize(
                "<PreFatura><NumeroPreFatura>PF-7</NumeroPreFatura><DataPreFatura>2026-12-10T00:00:00</DataPreFatura><CodTranspMatriz>11222333000181</CodTranspMatriz><Itens>" +
                "<Item><CodTransEmit>T1</CodTransEmit><ModeloDocFiscal>57</ModeloDocFiscal><NumeroDocFiscal>000123</NumeroDocFiscal><SerieDocFiscal>001</SerieDocFiscal>" +
                "<DataDocFiscal>2026-12-09T00:00:00</DataDocFiscal><ChaveCTe>CTE123</ChaveCTe>" +
                "<Transporte><DocTransporte>DT9</DocTransporte><ValorFrete>1500.75</ValorFrete><DifValorFrete>-0.25</DifValorFrete></Transporte>" +
                "<Imposto><AliqICMS>12,00</AliqICMS><ValorICMS>180.09</ValorICMS><ValorISS>0</ValorISS></Imposto>" +
                "<DocFiscalRef><DocFiscalRef><Modelo>55</Modelo><Numero>4455</Numero><Serie>1</Serie><DataEmissao>2026-12-08T00:00:00</DataEmissao><ChaveNFeCTe>NFE4455</ChaveNFeCTe></DocFiscalRef>" +
                "<DocFiscalRef><Numero>4456</Numero></DocFiscalRef></DocFiscalRef></Item>" +
                "<Item><NumeroDocFiscal>000124</NumeroDocFiscal></Item></Itens></PreFatura>");

            Assert.Equal("PF-7", preFatura.NumeroPreFatura);
            Assert.Equal(new DateTime(2026, 12, 10), preFatura.DataPreFatura);
            Assert.Equal("11222333000181", preFatura.CodTranspMatriz);
            Assert.Equal(2, preFatura.Itens.Count);
            var item = preFatura.Itens[0];
            // Leading zeros in NumeroDocFiscal and SerieDocFiscal survive, so these values come
            // back as text.
            Assert.Equal("T1|57|000123|001|CTE123", string.Join("|", item.CodTransEmit, item.ModeloDocFiscal, item.NumeroDocFiscal, item.SerieDocFiscal, item.ChaveCTe));
            Assert.Equal(new DateTime(2026, 12, 9), item.DataDocFiscal);
            Assert.Equal("DT9", item.Transporte.DocTransporte);
            Assert.Equal(1500.75m, item.Transporte.ValorFrete);
            // A negative difference parses as -0.25.
            Assert.Equal(-0.25m, item.Transporte.DifValorFrete);
            // ValorPIS has no element in the XML, so it joins as an empty string at the end.
            Assert.Equal("12,00|180.09|0|", string.Join("|", item.Imposto.AliqICMS, item.Imposto.ValorICMS, item.Imposto.ValorISS, item.Imposto.ValorPIS));
            // The two inner DocFiscalRef elements sit inside an outer DocFiscalRef wrapper and
            // become two list entries.
            Assert.Equal(2, item.DocFiscalRef.Count);
            Assert.Equal("55|4455|1|NFE4455", string.Join("|", item.DocFiscalRef[0].Modelo, item.DocFiscalRef[0].Numero, item.DocFiscalRef[0].Serie, item.DocFiscalRef[0].ChaveNFeCTe));
            Assert.Equal(new DateTime(2026, 12, 8), item.DocFiscalRef[0].DataEmissao);
            // The second reference carries only Numero, so Modelo stays null.
            Assert.Null(item.DocFiscalRef[1].Modelo);
            Assert.Equal("000124", preFatura.Itens[1].NumeroDocFiscal);
            // An item with only NumeroDocFiscal gets no Transporte object at all, not an empty
            // one.
            Assert.Null(preFatura.Itens[1].Transporte);
            Assert.Null(preFatura.Itens[1].ModeloDocFiscal);

            // The envelope root is refused outright rather than read with its fields missing.
            Assert.Throws<InvalidOperationException>(() => PreFatura.Deserialize(
                "<MT_RecebePreFatura xmlns=\"http://www.prefatura.example/preFatura\"><Dados><NumeroPreFatura>PF-8</NumeroPreFatura></Dados></MT_RecebePreFatura>"));
        }
    }
}
