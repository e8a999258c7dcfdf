// Substituto local (127.0.0.1, porta da linha de comando) dos servidores que não se pode ter aqui:
// - o servidor de licenças, que sempre recusa: GET /licenca;
// - o endpoint de token do banco: POST /oauth/token com client credentials (Basic) dá um token novo;
// - o registro de boletos do banco: POST /producao/boletos (cabeçalho gw-app-key) e
//   POST /homologacao/boletos (cabeçalho gw-dev-app-key), só com um token emitido aqui;
// - o web service PEF (SOAP): BuscarValorValePedagio em /DrateVio/EDIWS/PEF.asmx, com os valores
//   de pedagio.txt.
// Uso: mono Servidores.exe PORTA
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Servidores
{
    /// <summary>
    /// Tokens are kept in memory for the whole life of the process and never expire, although the
    /// token reply announces expires_in 600. A real OAuth token endpoint refuses tokens after they
    /// expire, so expired-token handling is never exercised against this stub.
    /// </summary>
    internal static class Program
    {
        private static readonly HashSet<string> tokens = new HashSet<string>();
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace tempuri = "http://tempuri.org/";

        private static void Main(string[] args)
        {
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            ouvinte.Start();
            Console.WriteLine("Servidores substitutos em http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                var contexto = ouvinte.GetContext();
                try
                {
                    Atende(contexto.Request, contexto.Response);
                }
                catch (Exception e)
                {
                    Responde(contexto.Response, 500, "text/plain", e.Message);
                }
            }
        }

        private static void Atende(HttpListenerRequest pRequisicao, HttpListenerResponse pResposta)
        {
            var corpo = new StreamReader(pRequisicao.InputStream, Encoding.UTF8).ReadToEnd();
            var caminho = pRequisicao.Url.AbsolutePath.TrimEnd('/');
            if (caminho == "/licenca")
            {
                Json(pResposta, 200, new { erro = true, mensagem = "Licença recusada: produto sem licença ativa." });
            }
            else if (caminho == "/oauth/token" && pRequisicao.HttpMethod == "POST")
            {
                var credenciais = (pRequisicao.Headers["Authorization"] ?? "").Split(' ');
                // The Basic credentials only need to decode to text containing a colon, so any
                // client id and secret are accepted. The bank's real endpoint checks them.
                if (credenciais.Length != 2 || credenciais[0] != "Basic" || !corpo.Contains("grant_type=client_credentials") ||
                    !Encoding.UTF8.GetString(Convert.FromBase64String(credenciais[1])).Contains(":"))
                {
                    Json(pResposta, 401, new { error = "invalid_client" });
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                lock (tokens) tokens.Add(token);
                Json(pResposta, 201, new { access_token = token, token_type = "Bearer", expires_in = 600 });
            }
            else if ((caminho == "/producao/boletos" || caminho == "/homologacao/boletos") && pRequisicao.HttpMethod == "POST")
            {
                RegistraBoleto(pRequisicao, pResposta, corpo, caminho == "/producao/boletos" ? "gw-app-key" : "gw-dev-app-key");
            }
            else if (caminho == "/DrateVio/EDIWS/PEF.asmx" && pRequisicao.HttpMethod == "POST")
            {
                BuscarValorValePedagio(pResposta, corpo);
            }
            else
            {
                Responde(pResposta, 404, "text/plain", "Não encontrado");
            }
        }

        private static void RegistraBoleto(HttpListenerRequest pRequisicao, HttpListenerResponse pResposta, string pCorpo, string pCabecalhoChave)
        {
            var autorizacao = pRequisicao.Headers["Authorization"] ?? "";
            bool tokenValido;
            lock (tokens) tokenValido = autorizacao.StartsWith("Bearer ") && tokens.Contains(autorizacao.Substring(7));
            if (!tokenValido || string.IsNullOrEmpty(pRequisicao.Headers[pCabecalhoChave]))
            {
                Json(pResposta, 401, Erros(new[] { "Acesso negado: token inválido ou cabeçalho " + pCabecalhoChave + " ausente." }));
                return;
            }

            var boleto = JObject.Parse(pCorpo);
            var erros = new List<string>();
            if (string.IsNullOrEmpty(boleto.Value<string>("numeroConvenio"))) erros.Add("O campo numeroConvenio é obrigatório.");
            if (!DateTime.TryParseExact(boleto.Value<string>("dataVencimento"), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                erros.Add("O campo dataVencimento deve estar no formato dd.mm.aaaa.");
            if ((boleto.Value<decimal?>("valorOriginal") ?? 0) <= 0) erros.Add("O campo valorOriginal deve ser maior que zero.");
            var titulo = boleto.Value<string>("numeroTituloCliente") ?? "";
            if (titulo.Length != 20 || !titulo.All(char.IsDigit)) erros.Add("O campo numeroTituloCliente deve ter 20 dígitos.");
            var inscricao = boleto["pagador"]?.Value<string>("numeroInscricao") ?? "";
            if ((inscricao.Length != 11 && inscricao.Length != 14) || !inscricao.All(char.IsDigit)) erros.Add("O CPF/CNPJ do pagador é inválido.");
            if (erros.Count > 0)
            {
                Json(pResposta, 400, Erros(erros));
                return;
            }

            var valor = ((long)(boleto.Value<decimal>("valorOriginal") * 100)).ToString("D10");
            // linhaDigitavel and codigoBarraNumerico are plain concatenations of the title and the
            // value in cents, for example 12.34 gives 0000001234. They lack the check digits and
            // the fixed lengths of a real boleto line and barcode.
            Json(pResposta, 201, new
            {
                numero = titulo,
                numeroCarteira = boleto.Value<int?>("numeroCarteira"),
                numeroVariacaoCarteira = boleto.Value<int?>("numeroVariacaoCarteira"),
                codigoCliente = boleto.Value<string>("numeroConvenio"),
                linhaDigitavel = "0019" + titulo + valor,
                codigoBarraNumerico = "0019" + valor + titulo
            });
        }

        private static object Erros(IEnumerable<string> pMensagens)
        {
            return new { erros = pMensagens.Select(m => new { codigo = "4874915", versao = "1", mensagem = m, ocorrencia = "CHOM00000000000000001" }).ToArray() };
        }

        /// <summary>
        /// Valor de pedagio.txt pelo trajeto e pela categoria; trajeto ou categoria desconhecidos
        /// voltam com o código 99 da administradora.
        /// </summary>
        private static void BuscarValorValePedagio(HttpListenerResponse pResposta, string pCorpo)
        {
            // A body without this element makes Single throw. Main then answers 500 in plain text,
            // where an ASMX service would send a SOAP fault.
            var parametros = XDocument.Parse(pCorpo).Descendants(tempuri + "BuscarValorValePedagio").Single();
            var trajeto = (string)parametros.Element(tempuri + "trajeto");
            var categoria = (string)parametros.Element(tempuri + "categoriaVeiculo");
            var linha = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pedagio.txt"))
                            .Where(l => !l.StartsWith("#")).Select(l => l.Split(';'))
                            .FirstOrDefault(c => c[0] == trajeto && c[1] == categoria);
            var retorno = new XElement(tempuri + "BuscarValorValePedagioResult",
                new XElement(tempuri + "CodigoMensagemAdministradora", linha == null ? "99" : "0"),
                new XElement(tempuri + "PedagioValor", linha == null ? "0" : linha[2]),
                new XElement(tempuri + "MensagemCompleta", linha == null ? string.Format("Trajeto {0} não cadastrado para a categoria {1}.", trajeto, categoria) : "Valor calculado."));
            var envelope = new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", new XElement(tempuri + "BuscarValorValePedagioResponse", retorno))));
            Responde(pResposta, 200, "text/xml; charset=utf-8", envelope.ToString());
        }

        private static void Json(HttpListenerResponse pResposta, int pStatus, object pConteudo)
        {
            Responde(pResposta, pStatus, "application/json", JsonConvert.SerializeObject(pConteudo));
        }

        private static void Responde(HttpListenerResponse pResposta, int pStatus, string pTipo, string pTexto)
        {
            var bytes = Encoding.UTF8.GetBytes(pTexto);
            pResposta.StatusCode = pStatus;
            pResposta.ContentType = pTipo;
            pResposta.ContentLength64 = bytes.Length;
            pResposta.OutputStream.Write(bytes, 0, bytes.Length);
            pResposta.Close();
        }
    }
}
