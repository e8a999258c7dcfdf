/*
 * Turns the raw RestRetorno of a bank call into a retornoWsFinanceiro. An unparsable body, an
 * "erros" array or a non-success status becomes an error. Anything else becomes a success message
 * with the boleto number and digitable line.
 */
using DrateVio.Tools.Helpers;
using Newtonsoft.Json.Linq;
using Repositorio.Entidades.DratevioIWS.ApiFinanceiro;
using System.Linq;

namespace Repositorio.Services.DratevioIWS.ApiFinanceiro
{
    public class RetornoBanco
    {
        /// <summary>
        /// Resposta do banco em retornoWsFinanceiro: a lista "erros" vira erro com as mensagens;
        /// o boleto registrado vira a mensagem com o número e a linha digitável.
        /// </summary>
        public retornoWsFinanceiro Processa(int pBanco, RestRetorno pRetorno)
        {
            var retorno = new retornoWsFinanceiro();

            JObject resposta;
            try
            {
                // Only a JsonException is caught here, and the body that failed to parse is
                // returned verbatim inside the error message.
                resposta = JObject.Parse(pRetorno.responseValue);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                retorno.erro = true;
                retorno.mensagem = "Retorno do banco inválido: " + pRetorno.responseValue;
                return retorno;
            }

            // The erros array is checked before the status, so it decides even on a success
            // status. Each entry becomes "codigo - mensagem", joined with "; ". Two entries give
            // "A - x; B - y".
            if (resposta["erros"] is JArray erros)
            {
                retorno.erro = true;
                retorno.mensagem = string.Join("; ", erros.Select(e => string.Format("{0} - {1}", e.Value<string>("codigo"), e.Value<string>("mensagem"))));
            }
            else if (pRetorno.situacao != SituacaoRetorno.success)
            {
                retorno.erro = true;
                retorno.mensagem = "Erro do banco: " + pRetorno.responseValue;
            }
            else
            {
                retorno.erro = false;
                // A missing numero or linhaDigitavel yields null from Value<string>, and
                // string.Format prints it as empty text.
                retorno.mensagem = string.Format("Boleto registrado: nosso número {0}, linha digitável {1}", resposta.Value<string>("numero"), resposta.Value<string>("linhaDigitavel"));
            }
            return retorno;
        }
    }
}
