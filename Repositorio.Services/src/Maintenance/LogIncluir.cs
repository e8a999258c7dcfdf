/*
 * Writes service log entries to logservico and document-generation entries to
 * gerardocumentoautomatico_log. Errors are mirrored to the Windows event log. Every GravarLog
 * overload and GravaLog builds a logservico row and passes it to Grava. Grava stamps the time,
 * service code and exception text, and saves through the constructor's transaction when there is
 * one, or else through a fresh Transacao. It then decides on the Windows copy. Database failures
 * and Windows log failures are caught inside.
 */
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Diagnostics;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Grava o log de um serviço na tabela logservico (numa conexão própria, que sobrevive ao
    /// rollback de quem chamou) e os erros também no log do Windows, quando pedido.
    /// </summary>
    public class LogIncluir
    {
        private readonly enuCodigoServico codigoServico;
        private readonly string eventoWindowsLog;
        private readonly string eventoWindowsFonte;
        /// <summary>
        /// With logError, sends Error entries to the Windows log even when the caller names no
        /// event log.
        /// </summary>
        private readonly bool eventoWindows;
        private readonly bool logError;
        private readonly bool logSQL;
        /// <summary>
        /// Optional shared transaction. When it is null, each write saves through a Transacao
        /// created for that write.
        /// </summary>
        private readonly Transacao transacao;

        /// <param name="pTransacao">Sem transação, cada entrada é gravada numa conexão própria.</param>
        /// <param name="pEventoWindows">Erros vão também para o log do Windows (com logError).</param>
        public LogIncluir(enuCodigoServico pCodigoServico, string pEventoWindowsLog, string pEventoWindowsFonte, Transacao pTransacao, bool pEventoWindows, bool pLogDebug, bool pLogError, bool pLogWarning, bool pLogSQL)
        {
            codigoServico = pCodigoServico;
            eventoWindowsLog = pEventoWindowsLog;
            eventoWindowsFonte = pEventoWindowsFonte;
            eventoWindows = pEventoWindows;
            logError = pLogError;
            logSQL = pLogSQL;
            transacao = pTransacao;
        }

        /// <summary>
        /// Log da procedure: recebe o SQL que a camada de dados executa, gravado quando logSQL.
        /// </summary>
        public void GravaLog(string pTexto)
        {
            // Skipped unless logSQL is set. Entries are informacao with metodo "SQL", so they
            // never reach the Windows log.
            if (logSQL) Grava(new logservico { tipo = (int)enuTipoLog.informacao, metodo = "SQL", mensagem = pTexto }, null, null, null);
        }

        public void GravarLog(enuTipoLog pTipo, string pMetodo, Exception pExcecao, bool pEventoWindows = false, string EventoWindowsLog = null, string EventoWindowsFonte = null)
        {
            // The Windows log name is passed only when pEventoWindows is true, while the source
            // always resolves, falling back to the constructor's. The row's message is the
            // exception message, so pExcecao must not be null.
            Grava(new logservico { tipo = (int)pTipo, metodo = pMetodo, mensagem = pExcecao.Message }, pExcecao,
                  pEventoWindows ? EventoWindowsLog ?? eventoWindowsLog : null, EventoWindowsFonte ?? eventoWindowsFonte);
        }

        public void GravarLog(enuTipoLog pTipo, string pMetodo, string pMensagem)
        {
            // No exception is attached. An Error entry reaches the Windows log only when
            // eventoWindows and logError are both set.
            Grava(new logservico { tipo = (int)pTipo, metodo = pMetodo, mensagem = pMensagem }, null, null, null);
        }

        /// <summary>
        /// Entrada ligada a um documento; com EventoWindowsLog, um erro vai também para esse log
        /// do Windows.
        /// </summary>
        public void GravarLog(enuTipoLog pTipo, string pMetodo, string pMensagem, string pExceptionContext, int? pTipoDocumento, int? pGrupo, int? pEmpresa,
                              int? pFilial, int? pUnidade, int? pDiferenciadorNumero, int? pSerie, long? pNumero, string pChaveAcesso, string pXmlEnvio,
                              string pXmlRetorno, int? pSequencia, Exception pExcecao, string EventoWindowsLog, string EventoWindowsFonte)
        {
            // The message falls back to the exception's when pMensagem is null. A non-null
            // EventoWindowsLog sends an Error entry to that log whatever eventoWindows says.
            Grava(new logservico
            {
                tipo = (int)pTipo, metodo = pMetodo, mensagem = pMensagem ?? pExcecao?.Message, exceptioncontext = pExceptionContext,
                tipodocumento = pTipoDocumento, grupo = pGrupo, empresa = pEmpresa, filial = pFilial, unidade = pUnidade,
                diferenciadornumero = pDiferenciadorNumero, serie = pSerie, numero = pNumero, sequencia = pSequencia
            }, pExcecao, EventoWindowsLog, EventoWindowsFonte);
        }

        /// <summary>
        /// Log da geração automática (gerardocumentoautomatico_log): severidade 2 = erro, 3 = advertência.
        /// </summary>
        public void GravarLogDocumentoAutomatico(int pSeveridade, enuCodigoServico pCodigoServico, int pSequencia, enuRotinaEmissaoAutomatica pRotina, string pMetodo,
                                                 string pMensagem, int? pUsuario, int? pTipoDocumento, int? pGrupo, int? pEmpresa, int? pFilial, int? pUnidade,
                                                 int? pDiferenciadorNumero, int? pSerie, long? pNumero, string pExceptionContext, string pStackTrace)
        {
            try
            {
                using (var propria = new Transacao())
                {
                    // With a shared transaction, the entry is saved in that transaction's context
                    // rather than in propria's.
                    var contexto = (transacao ?? propria).getContext();
                    // Text, context and stack trace are joined with newlines and then trimmed, and
                    // null parts join as empty. A call with only pMensagem stores exactly that
                    // message.
                    contexto.Add(new gerardocumentoautomatico_log
                    {
                        dtinc = DateTime.Now, severidade = pSeveridade, codigoservico = (int)pCodigoServico, sequencia = pSequencia, rotina = (int)pRotina,
                        metodo = pMetodo, mensagem = string.Join(Environment.NewLine, new[] { pMensagem, pExceptionContext, pStackTrace }).Trim(),
                        usuario = pUsuario, tipodocumento = pTipoDocumento, grupo = pGrupo, empresa = pEmpresa, filial = pFilial, unidade = pUnidade,
                        diferenciadornumero = pDiferenciadorNumero, serie = pSerie, numero = pNumero
                    });
                    contexto.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // When the save fails, the message and the save error go to the Windows log under
                // the constructor's names, whatever the severity or eventoWindows.
                Evento(eventoWindowsLog, eventoWindowsFonte, pMensagem + Environment.NewLine + e.Message);
            }
        }

        public void GravarLogDocumentoAutomatico(int pSeveridade, enuCodigoServico pCodigoServico, int pSequencia, enuRotinaEmissaoAutomatica pRotina, string pMetodo,
                                                 Exception pExcecao, int? pUsuario, int? pTipoDocumento, int? pGrupo, int? pEmpresa, int? pFilial, int? pUnidade,
                                                 int? pDiferenciadorNumero, int? pSerie, long? pNumero, string pExceptionContext, string pStackTrace)
        {
            // Falls back to the exception's own stack trace when pStackTrace is null.
            GravarLogDocumentoAutomatico(pSeveridade, pCodigoServico, pSequencia, pRotina, pMetodo, pExcecao.Message, pUsuario, pTipoDocumento, pGrupo, pEmpresa,
                                         pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pExceptionContext, pStackTrace ?? pExcecao.StackTrace);
        }

        private void Grava(logservico pEntrada, Exception pExcecao, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            pEntrada.dtinc = DateTime.Now;
            pEntrada.codigoservico = (int)codigoServico;
            // Full exception text, including inner exceptions and stack trace, or null when no
            // exception was given.
            pEntrada.excecao = pExcecao?.ToString();
            try
            {
                using (var propria = new Transacao())
                {
                    var contexto = (transacao ?? propria).getContext();
                    contexto.Add(pEntrada);
                    contexto.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // A failed save makes the save error the exception text if none was given, and
                // fills in the default log name. That way an Error entry still reaches Windows
                // below.
                pExcecao = pExcecao ?? e;
                pEventoWindowsLog = pEventoWindowsLog ?? eventoWindowsLog;
            }

            // Only Error entries (erro is the same value) go to Windows. That happens when a log
            // name was passed or filled in after a failed save, or when eventoWindows and logError
            // are both on. Example: GravarLog(Error, m, ex) with pEventoWindows false but both
            // flags on still writes to Windows.
            if (pEntrada.tipo == (int)enuTipoLog.Error && (pEventoWindowsLog != null || (eventoWindows && logError)))
            {
                Evento(pEventoWindowsLog ?? eventoWindowsLog, pEventoWindowsFonte ?? eventoWindowsFonte,
                       pEntrada.metodo + ": " + pEntrada.mensagem + Environment.NewLine + pExcecao);
            }
        }

        private static void Evento(string pLog, string pFonte, string pMensagem)
        {
            try
            {
                // Always written as EventLogEntryType.Error. A failure here is swallowed, since no
                // further place is left to record it.
                EventoWindows.GravarEvento(pLog, pFonte, pMensagem, EventLogEntryType.Error);
            }
            catch (Exception)
            {
                // Sem log do Windows não há mais onde gravar.
            }
        }
    }
}
