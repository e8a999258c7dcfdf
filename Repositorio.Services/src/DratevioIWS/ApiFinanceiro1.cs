/*
 * Registers an invoice with a bank's charging API and reports the outcome in a retornoWsFinanceiro
 * instead of throwing. The constructor settles the system parameters and builds a logger from
 * their log flags. RegistraFaturaNoBanco then loads the invoice inside one transaction and checks,
 * in order, that it exists, has a supported bank, an API license and a matching assignor account,
 * before passing them to Transmissao.EnviaBoleto. Each failed check returns early with erro set
 * and a message.
 */
using DrateVio.Virtual.OpenAccess;
using Repositorio.Services.DratevioIWS.ApiFinanceiro.Cobranca.BancoBrasil;
using Repositorio.Services.Helpers.Licenca;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;
using System.Threading.Tasks;
using EntidadesTelnetoIntegra = Repositorio.Entidades.TelnetoIntegra;
using EntidadesDratevioIWS = Repositorio.Entidades.DratevioIWS.ApiFinanceiro;
using EntidadesDatabase = Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Contexto;

namespace Repositorio.Services.DratevioIWS
{
    public class ApiFinanceiro1
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Repositorio.Services.Maintenance.DratevioIWS ParametroSistema;
        private Repositorio.Services.Maintenance.LogIncluir log;

        public ApiFinanceiro1(Repositorio.Services.Maintenance.DratevioIWS pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // A null parameter object is replaced by one built from the same event log and source
            // names, so ParametroSistema is never null afterwards.
            if (pParametroSistema == null) { ParametroSistema = new Repositorio.Services.Maintenance.DratevioIWS(EventoWindowsLog, EventoWindowsFonte); }
            else { ParametroSistema = pParametroSistema; }

            // Must run after ParametroSistema is assigned, because the logger takes its debug,
            // error, warning and SQL flags from it.
            log = new LogIncluir(enuCodigoServico.DratevioIWS, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        public async Task<EntidadesDratevioIWS.retornoWsFinanceiro> RegistraFaturaNoBanco(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnSequencia)
        {
            var oRetornoFatura = new EntidadesDratevioIWS.retornoWsFinanceiro();
            // The using block disposes the transaction on every exit, including the early
            // validation returns and the return from EnviaBoleto.
            using (Transacao tr = new Transacao())
            {
                // Routes the transaction's own logging through this service's logger.
                tr.SetProcedureLog(log.GravaLog);

                //Busca a fatura no banco
                var oFatura = new faturaRepositorio(tr.getContext()).BuscarFaturaByPK(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnSequencia);

                if (oFatura == null)
                {
                    oRetornoFatura.erro = true;
                    oRetornoFatura.mensagem = string.Format("A fatura com a sequencia {0} da filial {1}, não foi encontrada", pnSequencia, pnFilial);
                    return oRetornoFatura;
                }

                if (!oFatura.banco.HasValue)
                {
                    oRetornoFatura.erro = true;
                    oRetornoFatura.mensagem = string.Format("A fatura {0} da filial {1}, não possui banco informado", oFatura.numero, oFatura.filial);
                    return oRetornoFatura;
                }
                else
                {
                    // Only a bank value accepted by In(1) continues. Any other bank is rejected
                    // here, so the license switch below never sees it.
                    if (!oFatura.banco.In(1)) //somente Banco do Brasil por enquanto
                    {
                        oRetornoFatura.erro = true;
                        // The bank code is zero-padded to three digits, so bank 33 appears as
                        // "033".
                        oRetornoFatura.mensagem = "Integração via API para o banco " + (oFatura.banco.HasValue ? oFatura.banco.Value.ToString("000") : null) + ", não esta disponível";
                        return oRetornoFatura;
                    }

                    int nProdutoLicenca = 0;
                    // Maps the bank to the license product to validate. Bank 1 gives product 21.
                    // An unmatched bank would leave 0, but the check above stops it first.
                    switch (oFatura.banco)
                    {
                        case 1: nProdutoLicenca = 21; break;
                    }

                    EntidadesTelnetoIntegra.Licenca.retStatusTokenLicenca stLicencaAPI = new LicencaAPI(log, EventoWindowsLog, EventoWindowsFonte, ParametroSistema).ValidaLicencaAPI(nProdutoLicenca);

                    if (stLicencaAPI.erro)
                    {
                        oRetornoFatura.erro = true;
                        oRetornoFatura.mensagem = stLicencaAPI.mensagem;
                        return oRetornoFatura;
                    }
                }


                try
                {
                    //Busca informações da conta cedente
                    EntidadesDatabase.banco_conta_cedente oContaCedente;
                    oContaCedente = new banco_conta_cedenteRepositorio(tr.getContext()).BuscarContaCedente(oFatura.grupo, oFatura.empresa, oFatura.banco.Value, oFatura.agencia, oFatura.conta, oFatura.codigocedente, oFatura.modalidadecobranca);

                    if (oContaCedente == null)
                    {
                        oRetornoFatura.erro = true;
                        oRetornoFatura.mensagem = string.Format("Conta cedente {0} não encontrada para a conta {1} da agência {2} do banco {3}", oFatura.codigocedente, oFatura.conta, oFatura.agencia, oFatura.banco);
                        return oRetornoFatura;
                    }

                    // Convenants whose starting number has fewer than 7 elements are refused, so
                    // only 7-digit convenants reach transmission.
                    if (oContaCedente.nossonumeroinicial.Count() < 7)
                    {
                        oRetornoFatura.erro = true;
                        oRetornoFatura.mensagem = "Tipo de convênio não suportado para este tipo de integração, são permitidos somente convênios de 7 dígitos";
                        return oRetornoFatura;
                    }

                    // The transmission result is returned as is, using the same open transaction
                    // for any database work.
                    return await new Transmissao().EnviaBoleto(tr, oFatura, oContaCedente);
                }
                catch (ArgumentException exc)
                {
                    oRetornoFatura.erro = true;
                    oRetornoFatura.mensagem = exc.Message;
                }
                catch (Exception exc)
                {
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaDocumentos", exc, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                    var stErro = exc.Message == null ? "" : exc.Message;
                    var stInnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
                    var stTrace = exc.StackTrace == null ? "" : exc.StackTrace;

                    oRetornoFatura.erro = true;
                    oRetornoFatura.mensagem = string.Format("Erro DratevioIWS, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", stErro, stInnerException, stTrace);
                }
                // Reached only after one of the catch blocks has filled in the error result.
                return oRetornoFatura;
            }
        }
    }
}
