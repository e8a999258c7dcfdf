using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Leitor de um layout EDI de notas simplificadas: um registro por linha, o cabeçalho
    /// primeiro. retornoIdentificacaoIntercambio lê o cabeçalho; trataArquivo lê as notas que
    /// vêm depois dele, uma pre_notafiscalsimples por linha de nota.
    /// </summary>
    public abstract class Edi
    {
        protected abstract char separador { get; }
        protected abstract string registroCabecalho { get; }
        protected abstract string registroNota { get; }

        /// <summary>
        /// Devolve a identificação do intercâmbio (2º campo do cabeçalho), ou null quando a
        /// primeira linha não é um cabeçalho.
        /// </summary>
        public string retornoIdentificacaoIntercambio(StreamReader sr)
        {
            var linha = sr.ReadLine();
            var campos = linha?.Split(separador);
            if (campos == null || campos[0] != registroCabecalho || campos.Length < 2) return null;
            return Texto(campos[1]);
        }

        public IEnumerable<pre_notafiscalsimples> trataArquivo(StreamReader sr)
        {
            string linha;
            while ((linha = sr.ReadLine()) != null)
            {
                var campos = linha.Split(separador);
                if (campos[0] == registroNota) yield return trataNota(campos);
            }
        }

        protected abstract pre_notafiscalsimples trataNota(string[] campos);

        protected static string Texto(string pValor)
        {
            return string.IsNullOrWhiteSpace(pValor) ? null : pValor;
        }

        protected static int? Inteiro(string pValor)
        {
            return string.IsNullOrWhiteSpace(pValor) ? (int?)null : int.Parse(pValor, CultureInfo.InvariantCulture);
        }

        protected static decimal? Valor(string pValor)
        {
            return string.IsNullOrWhiteSpace(pValor) ? (decimal?)null : decimal.Parse(pValor, CultureInfo.InvariantCulture);
        }

        protected static DateTime Data(string pValor, string pFormato)
        {
            return DateTime.ParseExact(pValor, pFormato, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Layout 2000, separado por ';'.
    /// Cabeçalho: 000;identificação;data de geração (ddMMyyyy)
    /// Nota: 100;CNPJ fornecedor;número;emissão (ddMMyyyy);placa;tipo combustível;quantidade;
    /// valor unitário;preço bomba (pubrad);valor total;hodômetro;complemento
    /// </summary>
    public class edi2000 : Edi
    {
        protected override char separador => ';';
        protected override string registroCabecalho => "000";
        protected override string registroNota => "100";

        protected override pre_notafiscalsimples trataNota(string[] campos)
        {
            return new pre_notafiscalsimples
            {
                fornecedor = Texto(campos[1]),
                numero = Inteiro(campos[2]),
                dtemissao = Data(campos[3], "ddMMyyyy"),
                veiculo = Texto(campos[4]),
                tipocombustivel = Inteiro(campos[5]),
                quantidadetotalcombustivel = Valor(campos[6]),
                valorunitario = Valor(campos[7]),
                pubrad = Valor(campos[8]),
                valortotal = Valor(campos[9]),
                marcador = Valor(campos[10]),
                complementodescricaoproduto = Texto(campos[11])
            };
        }
    }

    /// <summary>
    /// Layout 2010, separado por '|'.
    /// Cabeçalho: CAB|identificação
    /// Nota: NF|CNPJ fornecedor|placa|número|emissão (yyyy-MM-dd)|valor total|quantidade|
    /// valor unitário|tipo combustível|hodômetro|complemento; o preço bomba é o valor unitário.
    /// </summary>
    public class edi2010 : Edi
    {
        protected override char separador => '|';
        protected override string registroCabecalho => "CAB";
        protected override string registroNota => "NF";

        protected override pre_notafiscalsimples trataNota(string[] campos)
        {
            return new pre_notafiscalsimples
            {
                fornecedor = Texto(campos[1]),
                veiculo = Texto(campos[2]),
                numero = Inteiro(campos[3]),
                dtemissao = Data(campos[4], "yyyy-MM-dd"),
                valortotal = Valor(campos[5]),
                quantidadetotalcombustivel = Valor(campos[6]),
                valorunitario = Valor(campos[7]),
                pubrad = Valor(campos[7]),
                tipocombustivel = Inteiro(campos[8]),
                marcador = Valor(campos[9]),
                complementodescricaoproduto = Texto(campos[10])
            };
        }
    }
}
