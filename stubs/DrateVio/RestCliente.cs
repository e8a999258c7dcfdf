// Substituto de DrateVio.Tools.Helpers (cliente REST do fornecedor), com só o que o código chama:
// faz a requisição HTTP de verdade, com o verbo, o tipo do conteúdo, o token, os cabeçalhos e o
// corpo recebidos.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace DrateVio.Tools.Helpers
{
    public enum HttpVerb { GET, POST }

    public enum TipoAutenticacao { JWT_TOKEN }

    public enum TipoParametro { Header }

    public enum TipoClient { Synchro_Client }

    public enum SituacaoRetorno { success, error }

    public class RestRetorno
    {
        public SituacaoRetorno situacao { get; set; }
        public string responseValue { get; set; }
        public string descricaoRetorno { get; set; }
    }

    public class RestCliente
    {
        private readonly string url;
        private readonly HttpVerb verbo;
        private readonly string tipoConteudo;
        private readonly Dictionary<string, string> cabecalhos = new Dictionary<string, string>();

        public string postDados { get; set; }

        public RestCliente(string pUrl, HttpVerb tipoVerb = HttpVerb.GET, string contentType = null)
        {
            url = pUrl;
            verbo = tipoVerb;
            tipoConteudo = contentType;
        }

        /// <summary>
        /// JWT_TOKEN: envia o token no cabeçalho Authorization, com o prefixo Bearer quando pedido.
        /// </summary>
        public void login(TipoAutenticacao pTipo, string pUsuario, string pToken, bool pBearer)
        {
            cabecalhos["Authorization"] = (pBearer ? "Bearer " : "") + pToken;
        }

        public void adicionaParametro(string pNome, string pValor, TipoParametro pTipo)
        {
            cabecalhos[pNome] = pValor;
        }

        /// <summary>
        /// Resposta 2xx: success. Outra resposta: error, com o corpo em responseValue. Sem
        /// resposta: error, com o motivo em descricaoRetorno.
        /// </summary>
        public RestRetorno MakeRequest(TipoClient pTipo, bool pOpcional, SecurityProtocolType pProtocolo)
        {
            ServicePointManager.SecurityProtocol = pProtocolo;
            var requisicao = (HttpWebRequest)WebRequest.Create(url);
            requisicao.Method = verbo.ToString();
            foreach (var cabecalho in cabecalhos) requisicao.Headers[cabecalho.Key] = cabecalho.Value;
            try
            {
                if (postDados != null)
                {
                    requisicao.ContentType = tipoConteudo;
                    var corpo = Encoding.UTF8.GetBytes(postDados);
                    using (var fluxo = requisicao.GetRequestStream()) fluxo.Write(corpo, 0, corpo.Length);
                }
                using (var resposta = (HttpWebResponse)requisicao.GetResponse())
                {
                    return new RestRetorno { situacao = SituacaoRetorno.success, responseValue = Ler(resposta), descricaoRetorno = resposta.StatusDescription };
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse resposta)
            {
                return new RestRetorno { situacao = SituacaoRetorno.error, responseValue = Ler(resposta), descricaoRetorno = resposta.StatusDescription };
            }
            catch (WebException e)
            {
                return new RestRetorno { situacao = SituacaoRetorno.error, descricaoRetorno = e.Message };
            }
        }

        private static string Ler(HttpWebResponse pResposta)
        {
            using (var leitor = new StreamReader(pResposta.GetResponseStream(), Encoding.UTF8)) return leitor.ReadToEnd();
        }
    }
}
