/*
 * Registers an invoice (fatura) with the bank and posts JSON requests to the bank's API.
 * Cobranca1.RegistraFaturaNoBanco opens one Transacao and loads the fatura and its cedente
 * account. It checks the bank, the license and the agreement length, then hands the transaction,
 * fatura and cedente to the Cobranca.BancoBrasil Transmissao class. ComunicacaoBanco.Transmite
 * loads the stored integration and its type, picks the production or homologation URL, and posts
 * the body with the stored token and app key. It then turns the answer into a retornoWsFinanceiro
 * through RetornoBanco. Failed checks come back as erro and mensagem on the result, not as
 * exceptions.
 */
using Repositorio.Entidades;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.DratevioIWS.ApiFinanceiro;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services;
using Repositorio.Services.Helpers.Licenca;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using DrateVio.Tools.Helpers;
using System.Net;
using Repositorio.Services.DratevioIWS.ApiFinanceiro;
using Newtonsoft.Json;

namespace Repositorio.Services.DratevioIWS.ApiFinanceiro
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class Cobranca1
    {
        #region Variáveis de Classe

        /// <summary>
        /// Windows event log name and source, passed to the log, to LicencaAPI and, when no
        /// parameters object is supplied, to the new DratevioIWS built in the constructor.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;

        /// <summary>
        /// System parameters whose debug, error, warning and SQL flags decide what the log records;
        /// also passed on to LicencaAPI.
        /// </summary>
        private Repositorio.Services.Maintenance.DratevioIWS ParametroSistema = null;

        /// <summary>
        /// Created once in the constructor and shared by every call; its GravaLog is also attached
        /// to each Transacao opened below.
        /// </summary>
        private LogIncluir log = null;

        #endregion Variáveis de Classe

        /// <summary>
        /// Order matters: the event log fields are set first because a null pParametroSistema is
        /// replaced by a DratevioIWS built from them, and the log comes last because it reads that
        /// object's flags.
        /// </summary>
        public Cobranca1(Repositorio.Services.Maintenance.DratevioIWS pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            if (pParametroSistema == null) { ParametroSistema = new Repositorio.Services.Maintenance.DratevioIWS(EventoWindowsLog, EventoWindowsFonte); }
            else { ParametroSistema = pParametroSistema; }

            log = new LogIncluir(enuCodigoServico.DratevioIWS, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// The five keys form the fatura's primary key. On success the result of EnviaBoleto is
        /// returned as is; otherwise the result has erro set and a message naming the check that
        /// failed.
        /// </summary>
        public async Task<retornoWsFinanceiro> RegistraFaturaNoBanco(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnSequencia)
        {
            var retornoWS = new retornoWsFinanceiro();

            Transacao transacao = null;
            try
            {

                transacao = new Transacao();
                // Routes the transaction's log output into this class's log.
                transacao.SetProcedureLog(this.log.GravaLog);

                fatura fatura = new faturaRepositorio(transacao.getContext()).BuscarFaturaByPK(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnSequencia);

                if (fatura == null)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = string.Format("A fatura com a sequencia {0} da filial {1}, não foi encontrada", pnSequencia, pnFilial);
                    return retornoWS;
                }

                if (fatura.banco == null)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = string.Format("A fatura {0} da filial {1}, não possui banco informado", fatura.numero, fatura.filial);
                    return retornoWS;
                }

                // Only bank code 1 passes this check; any other code returns an error naming the
                // bank.
                if (!fatura.banco.In(1))
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = "Integração via API para o banco " + fatura.banco + ", não esta disponível";
                    return retornoWS;
                }

                // Because only bank 1 gets past the check above, cdLicenca is always 21 when the
                // license is validated.
                int cdLicenca = 0;
                if (fatura.banco.Equals(1))
                {
                    cdLicenca = 21;
                }

                // A license error stops the process and passes the license message through
                // unchanged.
                var retornoLicenca = new LicencaAPI(this.log, this.EventoWindowsLog, this.EventoWindowsFonte, this.ParametroSistema)
                    .ValidaLicencaAPI(cdLicenca);

                if (retornoLicenca.erro)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = retornoLicenca.mensagem;
                    return retornoWS;
                }

                banco_conta_cedente cedente;
                // The cedente is matched on group, company, bank, agency, account, cedente code
                // and collection modality; banco.Value cannot throw here since a null banco
                // returned earlier.
                cedente = new banco_conta_cedenteRepositorio(transacao.getContext())
                    .BuscarContaCedente(fatura.grupo, fatura.empresa, fatura.banco.Value, fatura.agencia, fatura.conta, fatura.codigocedente, fatura.modalidadecobranca);

                if (cedente == null)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = string.Format("Conta cedente {0} não encontrada para a conta {1} da agência {2} do banco {3}",
                        fatura.codigocedente, fatura.conta, fatura.agencia, fatura.banco);

                    return retornoWS;
                }

                // Count() counts the characters of nossonumeroinicial, so a 6-character starting
                // number is rejected and one of 7 or more passes; a null value makes Count throw
                // ArgumentNullException, which the ArgumentException catch turns into a plain
                // message.
                if (cedente.nossonumeroinicial.Count() < 7)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = "Tipo de convênio não suportado para este tipo de integração, são permitidos somente convênios de 7 dígitos";

                    return retornoWS;
                }

                Cobranca.BancoBrasil.Transmissao transmissao = new Cobranca.BancoBrasil.Transmissao();
                // Awaiting inside the try means the finally block disposes the transaction only
                // after EnviaBoleto has finished using it.
                return await transmissao.EnviaBoleto(transacao, fatura, cedente);
            }
            catch (ArgumentException ex)
            {
                // Argument errors become the result message without being logged.
                retornoWS.erro = true;
                retornoWS.mensagem = ex.Message;
            }
            catch (Exception ex)
            {
                // Other exceptions are logged as errors, then returned with message, inner
                // exception and stack trace joined into mensagem; null parts become empty strings.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".RegistraFaturaNoBanco", ex, true, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);

                var message = (ex.Message == null) ? "" : ex.Message;
                var innerException = (ex.InnerException == null) ? "" : ex.InnerException.ToString();
                var stackTrace = (ex.StackTrace == null) ? "" : ex.StackTrace;

                retornoWS.erro = true;
                retornoWS.mensagem = string.Format("Erro DratevioIWS, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", message, innerException, stackTrace);

            }
            finally
            {
                // Runs on every exit, including the early returns from the checks above.
                if (transacao != null)
                {
                    transacao.Dispose();
                }
            }

            // Reached only after one of the catch blocks has run, since every path through the try
            // returns.
            return retornoWS;
        }
    }

    /// <summary>
    /// Transmite&Consulta das Requisições API Banco Brasil
    /// </summary>
    public class ComunicacaoBanco
    {
        /// <summary>
        /// Logger with a fixed event log name and source and fixed flags, independent of any system
        /// parameters object.
        /// </summary>
        private LogIncluir log = new LogIncluir(enuCodigoServico.DratevioIWS, "DratevioIWS", "DratevioIWS", null, true, false, true, false, false);

        /// <summary>
        /// Transmite uma requisição via POST a API do Banco Brasil com os dados e URL informada.
        /// </summary>
        /// <param name="pTransacao">Uma Instância da transação em uso pela aplicação.</param>
        /// <param name="pIDCadastroIntegracao">ID da integração cadastrada na base para esse banco</param>
        /// <param name="pEndPoint">Endpoint do Banco</param>
        /// <param name="pBody">Estrutura de dados, previamente organizada e montada no padrão JSON, para a requisição</param>
        /// <returns>Results</returns>
        public async Task<retornoWsFinanceiro> Transmite(Transacao pTransacao, long pIDCadastroIntegracao, string pEndPoint, string pBody)
        {
            cadastrointegracao integracao_cadastrada;
            // Each lookup uses its own repository on the caller's transaction context, disposed
            // right after the Find.
            using (var repo = new cadastrointegracaoRepositorio(pTransacao.getContext()))
            {
                integracao_cadastrada = repo.Find(pIDCadastroIntegracao);
            }

            ValidaTokenExterno validaTokenExterno = new ValidaTokenExterno();
            // The token check runs before the token is read below.
            validaTokenExterno.ValidarToken(pTransacao, integracao_cadastrada);


            tipointegracao tipo_integracao;
            using (var repo = new tipointegracaoRepositorio(pTransacao.getContext()))
            {
                tipo_integracao = repo.Find(integracao_cadastrada.tipointegracao);
            }

            string url_destino = "";
            if (integracao_cadastrada.ambiente == 1) //Produção
            {
                url_destino = tipo_integracao.urlwebserviceproducao;
            }
            else //Homologacao
            {
                url_destino = tipo_integracao.urlwebservicehomologacao;
            }

            // Exactly one slash joins base and endpoint: a base ending in /v2 with endpoint
            // boletos gives /v2/boletos, and a base already ending in / gets no extra slash; an
            // empty endpoint leaves the base URL as is.
            if (!string.IsNullOrEmpty(pEndPoint))
            {
                url_destino += ((url_destino.EndsWith("/")) ? "" : "/") + pEndPoint;
            }

            try
            {

                RestCliente API_BBCLIENT = new RestCliente(url_destino,
                    tipoVerb: HttpVerb.POST, contentType: "application/json");
                // Authenticates with the integration's stored token in JWT token mode.
                API_BBCLIENT.login(TipoAutenticacao.JWT_TOKEN, null, integracao_cadastrada.token, true);

                // The header name depends on the environment: ambiente 1 (production) sends
                // gw-app-key and every other value (homologation) sends gw-dev-app-key.
                if (integracao_cadastrada.ambiente == 1)
                {
                    API_BBCLIENT.adicionaParametro("gw-app-key", integracao_cadastrada.applicationkey, TipoParametro.Header);
                }
                else
                {
                    API_BBCLIENT.adicionaParametro("gw-dev-app-key", integracao_cadastrada.applicationkey, TipoParametro.Header);
                }

                // The body is sent as given, so it must already be JSON to match the content type
                // set above.
                API_BBCLIENT.postDados = pBody;

                // The request runs synchronously over TLS 1.2; the method has no await, so it
                // completes on the calling thread.
                RestRetorno retorno = API_BBCLIENT.MakeRequest(TipoClient.Synchro_Client, false, SecurityProtocolType.Tls12);

                var erros = new retornoWsFinanceiro();

                if (retorno != null)
                {
                    if (retorno.situacao != SituacaoRetorno.success)
                    {
                        // A failed call that still carries a body goes to RetornoBanco like a
                        // success, so the bank's own error content is parsed; only failures
                        // without a body are built here and logged.
                        if (!String.IsNullOrEmpty(retorno.responseValue))
                        {
                            return new RetornoBanco().Processa(1, retorno);
                        }
                        else if (!String.IsNullOrEmpty(retorno.descricaoRetorno))
                        {
                            erros.erro = true;
                            erros.mensagem = string.Format("Processo Abortado! Erro: {0}", retorno.descricaoRetorno);
                        }
                        else
                        {
                            erros.erro = true;
                            erros.mensagem = "Processo Abortado! Ocorreu um erro ao conectar ao WebService.";
                        }

                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".Transmite", erros.mensagem);
                    }
                    else
                    {
                        return new RetornoBanco().Processa(1, retorno);
                    }
                }
                else
                {
                    // A null response is logged and returned as an error result.
                    erros.erro = true;
                    erros.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";

                    this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".Transmite", erros.mensagem);
                }

                return erros;

            }
            catch (Exception ex)
            {
                // Exceptions from building or sending the request are rethrown, so the caller sees
                // them instead of an error result.
                throw ex;
            }
        }
    }

}
