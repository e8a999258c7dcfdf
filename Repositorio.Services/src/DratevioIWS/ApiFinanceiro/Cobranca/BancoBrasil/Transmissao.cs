/*
 * Builds the Banco do Brasil boleto registration payload from an invoice and the cedente account,
 * then hands it to ComunicacaoBanco under the "boletos" endpoint of the account's integration.
 */
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.DratevioIWS.ApiFinanceiro;
using Repositorio.Entidades.Repositorios;
using System;
using System.Threading.Tasks;

namespace Repositorio.Services.DratevioIWS.ApiFinanceiro.Cobranca.BancoBrasil
{
    public class Transmissao
    {
        /// <summary>
        /// Monta o registro do boleto da fatura na conta cedente e o envia ao endpoint "boletos"
        /// da integração da conta.
        /// </summary>
        public async Task<retornoWsFinanceiro> EnviaBoleto(Transacao pTransacao, fatura pFatura, banco_conta_cedente pCedente)
        {
            // Without this guard, the .Value reads below would throw InvalidOperationException for
            // a missing number, value or due date.
            if (!pFatura.numero.HasValue || !pFatura.valor.HasValue || !pFatura.dtvencimento.HasValue || string.IsNullOrEmpty(pFatura.cnpjcpfcodigo))
            {
                throw new ArgumentException(string.Format("A fatura {0} da filial {1} não tem número, valor, vencimento ou pagador.", pFatura.numero, pFatura.filial));
            }

            // Dates go out as dd.MM.yyyy, and a missing emission date falls back to today.
            // numeroTituloCliente is "000", then the first 7 characters of nossonumeroinicial,
            // then the invoice number padded to 10 digits. Example: "1234567..." with invoice 42
            // gives "00012345670000000042". A nossonumeroinicial shorter than 7 characters makes
            // Substring throw. An 11-character document gives tipoInscricao 1; any other length
            // gives 2.
            var boleto = new
            {
                numeroConvenio = pCedente.codigocedente,
                numeroCarteira = pCedente.carteira,
                numeroVariacaoCarteira = pCedente.variacaocarteira,
                dataEmissao = (pFatura.dtemissao ?? DateTime.Today).ToString("dd.MM.yyyy"),
                dataVencimento = pFatura.dtvencimento.Value.ToString("dd.MM.yyyy"),
                valorOriginal = pFatura.valor.Value,
                numeroTituloBeneficiario = pFatura.numero.Value.ToString(),
                numeroTituloCliente = "000" + pCedente.nossonumeroinicial.Substring(0, 7) + pFatura.numero.Value.ToString("D10"),
                pagador = new
                {
                    tipoInscricao = pFatura.cnpjcpfcodigo.Length == 11 ? 1 : 2,
                    numeroInscricao = pFatura.cnpjcpfcodigo,
                    nome = pFatura.nomepagador
                }
            };
            // Newtonsoft serializes the anonymous object with its property names exactly as
            // written, such as numeroConvenio and pagador.
            return await new ComunicacaoBanco().Transmite(pTransacao, pCedente.idcadastrointegracao, "boletos", JsonConvert.SerializeObject(boleto));
        }
    }
}
