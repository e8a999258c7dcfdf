/*
 * Keeps an OAuth client-credentials access token current for one integration record. When the
 * stored token is empty or expired, it posts a token request to the URL of the record's
 * integration type, then writes the token and its expiry back both to the object and to the
 * database. Errors from the token endpoint surface as exceptions.
 */
using DrateVio.Tools.Helpers;
using Newtonsoft.Json.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using System;
using System.Net;
using System.Text;

namespace Repositorio.Services.DratevioIWS.ApiFinanceiro
{
    public class ValidaTokenExterno
    {
        /// <summary>
        /// Com o token ausente ou vencido, pede um novo ao endereço de token do tipointegracao
        /// (produção no ambiente 1, homologação nos outros) com as credenciais do cadastro, e
        /// grava o token e a validade no cadastrointegracao.
        /// </summary>
        public void ValidarToken(Transacao pTransacao, cadastrointegracao pCadastro)
        {
            // A stored token is reused only while it is non-empty and its expiry lies in the
            // future.
            if (!string.IsNullOrEmpty(pCadastro.token) && pCadastro.dtvalidadetoken > DateTime.Now) return;

            using (var repositorio = new tipointegracaoRepositorio(pTransacao.getContext()))
            using (var cadastros = new cadastrointegracaoRepositorio(pTransacao.getContext()))
            {
                var tipo = repositorio.Find(pCadastro.tipointegracao);
                // Ambiente 1 selects the production token URL. Any other value uses the
                // homologation URL.
                var cliente = new RestCliente(pCadastro.ambiente == 1 ? tipo.urlwebservicetokenproducao : tipo.urlwebservicetokenhomologacao,
                                              HttpVerb.POST, "application/x-www-form-urlencoded");
                // HTTP Basic credentials: base64 of the UTF-8 text "clientid:clientsecret".
                var credenciais = Convert.ToBase64String(Encoding.UTF8.GetBytes(pCadastro.clientid + ":" + pCadastro.clientsecret));
                cliente.adicionaParametro("Authorization", "Basic " + credenciais, TipoParametro.Header);
                cliente.postDados = "grant_type=client_credentials";
                var retorno = cliente.MakeRequest(TipoClient.Synchro_Client, false, SecurityProtocolType.Tls12);
                if (retorno.situacao != SituacaoRetorno.success)
                {
                    // The message prefers the response body and falls back to the client's
                    // description when the body is null.
                    throw new Exception("Não foi possível obter o token de acesso: " + (retorno.responseValue ?? retorno.descricaoRetorno));
                }

                var token = JObject.Parse(retorno.responseValue);
                pCadastro.token = token.Value<string>("access_token");
                // Expiry is counted from the local clock at receipt. expires_in 3600 gives now
                // plus one hour.
                pCadastro.dtvalidadetoken = DateTime.Now.AddSeconds(token.Value<int>("expires_in"));
                // Only the token and dtvalidadetoken columns are marked for update. SaveAll writes
                // them before the method returns.
                cadastros.Atualizar(pCadastro, "token", "dtvalidadetoken");
                cadastros.SaveAll();
            }
        }
    }
}
