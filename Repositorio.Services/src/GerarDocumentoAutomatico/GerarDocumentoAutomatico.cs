/*
 * Runs the database function fnc_gerar_manifesto_apartir_coleta for one gerardocumentoautomatico
 * row, using the context of the caller's Transacao, and records the outcome through the LogIncluir
 * it is given. Each failure or returned message is written twice: once with GravarLog and once
 * with GravarLogDocumentoAutomatico. When the result sets buscarpedagioadministradora, the method
 * loads the resulting manifesto and its afretamento through repositories on the same context. It
 * then asks the PEF web service for a vale pedágio value and saves that value on the afretamento.
 * Exceptions raised inside the try blocks are caught and logged rather than rethrown, so a caller
 * sees a failure only in the logs.
 */
using DrateVio.Virtual.OpenAccess;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Services.WS.PEF;
using System;
using System.Linq;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {

        /// <summary>
        /// gerardocaut supplies the key (grupo, empresa, filial, unidade, diferenciadornumero,
        /// serie, numero), the sequencia and the issuing user code. pTransacao provides the one
        /// context that the database function and both repositories use. plog receives every
        /// message. The method returns nothing, so its outcome appears only in the logs.
        /// </summary>
        private void GerarManifestoApartirColeta(gerardocumentoautomatico gerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            // The outer try covers the function call and all of the result handling. Any exception
            // that the inner try does not handle comes to the final catch. It is logged there
            // against gerardocaut's key and does not propagate.
            try
            {
                // The function wrapper is disposed only after all the result handling has run,
                // including the toll lookup, because that lookup is nested inside this using
                // block.
                using (fnc_gerar_manifesto_apartir_coletaFuncao funcao = new fnc_gerar_manifesto_apartir_coletaFuncao(pTransacao.getContext()))
                {
                    // Every argument is sent as a string in a fixed order: grupo, empresa, filial,
                    // unidade, diferenciadornumero, serie, numero, then filial and unidade again,
                    // the user code and sequencia. When agrupador is 1, the three number parts are
                    // sent as "0". For example, with agrupador 1, serie 5 and numero 120, the
                    // function gets "0","0","0" instead of the diferenciador, "5" and "120". Only
                    // the first row returned is used.
                    var retornoFuncao = funcao.ExecuteProc("fnc_gerar_manifesto_apartir_coleta",
                                                                gerardocaut.grupo.ToString(),
                                                                gerardocaut.empresa.ToString(),
                                                                gerardocaut.filial.ToString(),
                                                                gerardocaut.unidade.ToString(),
                                                                gerardocaut.agrupador == 1 ? "0" : gerardocaut.diferenciadornumero.ToString(),
                                                                gerardocaut.agrupador == 1 ? "0" : gerardocaut.serie.ToString(),
                                                                gerardocaut.agrupador == 1 ? "0" : gerardocaut.numero.ToString(), // número manifesto 0 pq não exsite
                                                                gerardocaut.filial.ToString(),
                                                                gerardocaut.unidade.ToString(),
                                                                gerardocaut.usuariocodigoemissor.ToString(),
                                                                gerardocaut.sequencia.ToString()).FirstOrDefault();

                    // When erro is true, only this one log pair is written. The else branch, with
                    // its four message checks and the toll lookup, is skipped entirely.
                    if (retornoFuncao.erro)
                    {
                        // The header lists the eleven parameters in the order they were sent, and
                        // the function's mensagem follows on a new line. The header shows
                        // gerardocaut's own diferenciadornumero, serie and numero, even when
                        // agrupador is 1 and "0" was sent for them.
                        string msg = String.Format("Retorno método \"fnc_gerar_manifesto_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", gerardocaut.grupo,
                                                                                                                                                     gerardocaut.empresa,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.diferenciadornumero,
                                                                                                                                                     gerardocaut.serie,
                                                                                                                                                     gerardocaut.numero,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.usuariocodigoemissor,
                                                                                                                                                     gerardocaut.sequencia) + Environment.NewLine + retornoFuncao.mensagem;
                        // This failure entry is keyed on gerardocaut's tipodocumento and key, not
                        // on retornoFuncao's. retornoFuncao.exceptioncontext is passed as the
                        // fourth argument, where the message branches below pass null.
                        plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, retornoFuncao.exceptioncontext, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                                       gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null, null, gerardocaut.sequencia, null, null, null);
                        // The first argument here is 2, the same value used for the mensagemerro,
                        // mensagemerroafretamento and exception entries. Both warning branches
                        // pass 3 instead.
                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia,
                                                                                                    enuRotinaEmissaoAutomatica.GerarManifesto,
                                                                                                    this.ToString() + ".GerarManifestoApartirColeta",
                                                                                                    msg,
                                                                                                    gerardocaut.usuariocodigoemissor,
                                                                                                    gerardocaut.tipodocumento, gerardocaut.grupo,
                                                                                                    gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade,
                                                                                                    gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null);
                    }
                    else
                    {
                        // The four message checks are independent. Each non-empty field writes its
                        // own log pair, so one call can write up to four pairs, and all of them
                        // are written before the toll lookup begins.
                        if (!String.IsNullOrEmpty(retornoFuncao.mensagemadvertencia))
                        {
                            // The header has the same layout as the erro case. Only the wording
                            // changes, so the log text shows which returned field produced the
                            // entry.
                            string msg = String.Format("Retorno mensagem de advertência manifesto método \"fnc_gerar_manifesto_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", gerardocaut.grupo,
                                                                                                                                                     gerardocaut.empresa,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.diferenciadornumero,
                                                                                                                                                     gerardocaut.serie,
                                                                                                                                                     gerardocaut.numero,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.usuariocodigoemissor,
                                                                                                                                                     gerardocaut.sequencia) + Environment.NewLine + retornoFuncao.mensagemadvertencia;

                            // From here through the afretamento error branch, entries pass the
                            // literal 23 as document type and use the key returned by the function
                            // instead of gerardocaut's. This attaches the entries to the record
                            // the function reports.
                            plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, null, 23, retornoFuncao.grupo,
                                           retornoFuncao.empresa, retornoFuncao.filial, retornoFuncao.unidade, retornoFuncao.diferenciadornumero, retornoFuncao.serie, retornoFuncao.numero, null,
                                           null, null, gerardocaut.sequencia, null, null, null);
                            // The warning pair passes 3 as the first argument. The matching error
                            // branch below passes 2 for the same kind of entry.
                            plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto, this.ToString() + ".GerarManifestoApartirColeta",
                                                              msg, gerardocaut.usuariocodigoemissor, 23, retornoFuncao.grupo, retornoFuncao.empresa, retornoFuncao.filial,
                                                              retornoFuncao.unidade, retornoFuncao.diferenciadornumero, retornoFuncao.serie, retornoFuncao.numero, null, null);
                        }

                        // A non-empty mensagemerro is only logged and does not stop processing.
                        // The afretamento checks and the toll lookup still run after it.
                        if (!String.IsNullOrEmpty(retornoFuncao.mensagemerro))
                        {
                            // The header repeats the parameter list, and mensagemerro follows on a
                            // new line.
                            string msg = String.Format("Retorno mensagem de erro manifesto método \"fnc_gerar_manifesto_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", gerardocaut.grupo,
                                                                                                                                                     gerardocaut.empresa,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.diferenciadornumero,
                                                                                                                                                     gerardocaut.serie,
                                                                                                                                                     gerardocaut.numero,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.usuariocodigoemissor,
                                                                                                                                                     gerardocaut.sequencia) + Environment.NewLine + retornoFuncao.mensagemerro;
                            // This is keyed on retornoFuncao's grupo through numero, with 23 as
                            // the type and gerardocaut's sequencia, the same as the warning
                            // branch.
                            plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, null, 23,
                                            retornoFuncao.grupo, retornoFuncao.empresa, retornoFuncao.filial, retornoFuncao.unidade, retornoFuncao.diferenciadornumero, retornoFuncao.serie,
                                            retornoFuncao.numero, null, null, null, gerardocaut.sequencia, null, null, null);
                            // The first argument is 2 here, unlike the 3 used for warnings.
                            // Otherwise the arguments match the warning branch.
                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto,
                                                              this.ToString() + ".GerarManifestoApartirColeta",
                                                              msg,
                                                              gerardocaut.usuariocodigoemissor,
                                                              23, retornoFuncao.grupo,
                                                              retornoFuncao.empresa, retornoFuncao.filial, retornoFuncao.unidade,
                                                              retornoFuncao.diferenciadornumero, retornoFuncao.serie, retornoFuncao.numero, null, null);
                        }

                        // The afretamento messages come in their own fields, separate from the
                        // manifesto warning and error fields, so both kinds of message can be
                        // logged from one call.
                        if (!String.IsNullOrEmpty(retornoFuncao.mensagemadvertenciaafretamento))
                        {
                            // Only the wording differs from the other headers.
                            // mensagemadvertenciaafretamento is appended after a line break.
                            string msg = String.Format("Retorno mensagem de advertência afretamento método \"fnc_gerar_manifesto_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", gerardocaut.grupo,
                                                                                                                                                     gerardocaut.empresa,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.diferenciadornumero,
                                                                                                                                                     gerardocaut.serie,
                                                                                                                                                     gerardocaut.numero,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.usuariocodigoemissor,
                                                                                                                                                     gerardocaut.sequencia) + Environment.NewLine + retornoFuncao.mensagemadvertenciaafretamento;

                            // This is keyed on the returned key with type 23, as in the manifesto
                            // warning branch.
                            plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, null, 23, retornoFuncao.grupo,
                                           retornoFuncao.empresa, retornoFuncao.filial, retornoFuncao.unidade, retornoFuncao.diferenciadornumero, retornoFuncao.serie, retornoFuncao.numero, null,
                                           null, null, gerardocaut.sequencia, null, null, null);
                            // The first argument is 3, matching the other warning entry.
                            plog.GravarLogDocumentoAutomatico(3, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto, this.ToString() + ".GerarManifestoApartirColeta",
                                                              msg, gerardocaut.usuariocodigoemissor, 23, retornoFuncao.grupo, retornoFuncao.empresa, retornoFuncao.filial,
                                                              retornoFuncao.unidade, retornoFuncao.diferenciadornumero, retornoFuncao.serie, retornoFuncao.numero, null, null);
                        }

                        // A non-empty mensagemerroafretamento is only logged and does not stop
                        // processing. The toll lookup below still depends only on
                        // buscarpedagioadministradora.
                        if (!String.IsNullOrEmpty(retornoFuncao.mensagemerroafretamento))
                        {
                            // The header repeats the parameter list, and mensagemerroafretamento
                            // follows on a new line.
                            string msg = String.Format("Retorno mensagem de erro afretamento método \"fnc_gerar_manifesto_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", gerardocaut.grupo,
                                                                                                                                                     gerardocaut.empresa,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.diferenciadornumero,
                                                                                                                                                     gerardocaut.serie,
                                                                                                                                                     gerardocaut.numero,
                                                                                                                                                     gerardocaut.filial,
                                                                                                                                                     gerardocaut.unidade,
                                                                                                                                                     gerardocaut.usuariocodigoemissor,
                                                                                                                                                     gerardocaut.sequencia) + Environment.NewLine + retornoFuncao.mensagemerroafretamento;
                            // This is keyed on the returned key with type 23, as in the other
                            // error branch.
                            plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, null, 23,
                                            retornoFuncao.grupo, retornoFuncao.empresa, retornoFuncao.filial, retornoFuncao.unidade, retornoFuncao.diferenciadornumero, retornoFuncao.serie,
                                            retornoFuncao.numero, null, null, null, gerardocaut.sequencia, null, null, null);
                            // The first argument is 2, the same as the other error entries.
                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto,
                                                              this.ToString() + ".GerarManifestoApartirColeta",
                                                              msg,
                                                              gerardocaut.usuariocodigoemissor,
                                                              23, retornoFuncao.grupo,
                                                              retornoFuncao.empresa, retornoFuncao.filial, retornoFuncao.unidade,
                                                              retornoFuncao.diferenciadornumero, retornoFuncao.serie, retornoFuncao.numero, null, null);
                        }

                        // The toll lookup runs only when the function sets
                        // buscarpedagioadministradora. The lookup has its own try block, so a
                        // failure in it is logged here and the method still returns normally.
                        if (retornoFuncao.buscarpedagioadministradora)
                        {
                            // An exception from the repositories, the web call or the decimal
                            // conversion is caught by the inner catch and never reaches the outer
                            // one. That exception is therefore logged only once.
                            try
                            {
                                // The repository is built on the same context as the function
                                // wrapper, so the lookup runs within the caller's transaction.
                                using (manifestoRepositorio repositorioManifesto = new manifestoRepositorio(pTransacao.getContext()))
                                {
                                    // The lookup uses the seven-part key returned by the function,
                                    // not gerardocaut's key, because with agrupador 1
                                    // gerardocaut's number parts are not the ones that were sent.
                                    var manifestoGerado = repositorioManifesto.Find(retornoFuncao.grupo, retornoFuncao.empresa,
                                                                                             retornoFuncao.filial, retornoFuncao.unidade,
                                                                                             retornoFuncao.diferenciadornumero, retornoFuncao.serie,
                                                                                             retornoFuncao.numero);

                                    // A null result is not treated as an exception. It produces
                                    // the log pair in the else branch, which is keyed on
                                    // gerardocaut.
                                    if (manifestoGerado != null)
                                    {
                                        // The afretamento repository shares the same context, so
                                        // the later SaveAll runs inside the caller's transaction.
                                        using (afretamentoRepositorio repositorioAfretamento = new afretamentoRepositorio(pTransacao.getContext()))
                                        {
                                            // The afretamento is found through the manifesto's own
                                            // afretamento columns: grupo, empresa,
                                            // filialafretamento, unidadeafretamento,
                                            // diferenciadornumeroafretamento and
                                            // numeroafretamento. These are six parts, and none of
                                            // them is serie.
                                            var afretamentoManifesto = repositorioAfretamento.Find(manifestoGerado.grupo, manifestoGerado.empresa, manifestoGerado.filialafretamento,
                                                                                    manifestoGerado.unidadeafretamento, manifestoGerado.diferenciadornumeroafretamento, manifestoGerado.numeroafretamento);
                                            // When no afretamento is found, no web call is made.
                                            // The else branch only logs the miss.
                                            if (afretamentoManifesto != null)
                                            {
                                                // The PEF client is created and disposed for each
                                                // lookup.
                                                using (PEF pef = new PEF())
                                                {
                                                    // The address is built by plain concatenation, so
                                                    // cUrlWebService must end with a slash for the
                                                    // result to be a valid path.
                                                    pef.Url = cUrlWebService + "DrateVio/EDIWS/PEF.asmx";

                                                    // The call takes the manifesto's grupo, empresa,
                                                    // filial and unidade, and the
                                                    // categoriaveiculoadministradora returned by the
                                                    // function. It also takes trajeto and
                                                    // codigoadministradorapef, both cast to int, and
                                                    // passes the fixed arguments 2 and "2" as they
                                                    // stand.
                                                    RetornoWSRoterizacao retornoPEF = pef.BuscarValorValePedagio(manifestoGerado.grupo, manifestoGerado.empresa, manifestoGerado.filial, manifestoGerado.unidade,
                                                                                                               retornoFuncao.categoriaveiculoadministradora, (int)manifestoGerado.trajeto, 2, "2", (int)manifestoGerado.codigoadministradorapef);
                                                    // Only the exact string "0" counts as success. Any
                                                    // other code, including null, goes to the else
                                                    // branch and leaves valorvalepedagio unchanged.
                                                    if (retornoPEF.CodigoMensagemAdministradora == "0")
                                                    {
                                                        // If PedagioValor cannot be converted by
                                                        // Convert.ToDecimal, the conversion throws. The
                                                        // inner catch logs that exception, and nothing is
                                                        // saved.
                                                        afretamentoManifesto.valorvalepedagio = Convert.ToDecimal(retornoPEF.PedagioValor);
                                                        // Only the valorvalepedagio column is named, so this
                                                        // update is limited to that one value.
                                                        repositorioAfretamento.Atualizar(afretamentoManifesto, "valorvalepedagio");
                                                        // SaveAll follows Atualizar, so the new value is
                                                        // written through the shared context within the
                                                        // caller's transaction.
                                                        repositorioAfretamento.SaveAll();
                                                    }
                                                    else
                                                    {
                                                        // The message carries the sequencia, the
                                                        // administradora's return code and its full message,
                                                        // so a failed lookup can be matched to its
                                                        // gerardocumentoautomatico row.
                                                        string msg = string.Format("Ocorreu um erro ao buscar o valor do vale pedágio, sequencia geração automatica: {0}, código administradora: {1}, mensagem: {2}.",
                                                                                        gerardocaut.sequencia, retornoPEF.CodigoMensagemAdministradora, retornoPEF.MensagemCompleta);
                                                        // This entry is keyed on manifestoGerado's fields
                                                        // with type 23, because at this point the manifesto
                                                        // is known to exist.
                                                        plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, null, 23,
                                                                        manifestoGerado.grupo, manifestoGerado.empresa, manifestoGerado.filial, manifestoGerado.unidade,
                                                                        manifestoGerado.diferenciadornumeroafretamento, manifestoGerado.serie, manifestoGerado.numero, null, null, null, gerardocaut.sequencia, null, null, null);
                                                        // The first argument 2 marks this the same way as
                                                        // the other error entries. The key fields match the
                                                        // GravarLog call just above.
                                                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto, this.ToString() + ".GerarManifestoApartirColeta",
                                                                      msg, gerardocaut.usuariocodigoemissor, 23, manifestoGerado.grupo, manifestoGerado.empresa, manifestoGerado.filial,
                                                                      manifestoGerado.unidade, manifestoGerado.diferenciadornumeroafretamento, manifestoGerado.serie, manifestoGerado.numero, null, null);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The message is a fixed text with no sequencia. The
                                                // entry is tied to the row through the sequencia
                                                // argument only.
                                                string msg = "Não foi possível encontrar o afretamento do manifesto ao buscar o valor do vale pedágio.";
                                                // This is keyed on the manifesto that was found,
                                                // with type 23, as in the PEF failure branch.
                                                plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, null, 23,
                                                                manifestoGerado.grupo, manifestoGerado.empresa, manifestoGerado.filial, manifestoGerado.unidade,
                                                                manifestoGerado.diferenciadornumeroafretamento, manifestoGerado.serie, manifestoGerado.numero, null, null, null, gerardocaut.sequencia, null, null, null);
                                                // The arguments mirror the GravarLog call above,
                                                // with 2 as the first argument.
                                                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto, this.ToString() + ".GerarManifestoApartirColeta",
                                                              msg, gerardocaut.usuariocodigoemissor, 23, manifestoGerado.grupo, manifestoGerado.empresa, manifestoGerado.filial,
                                                              manifestoGerado.unidade, manifestoGerado.diferenciadornumeroafretamento, manifestoGerado.serie, manifestoGerado.numero, null, null);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The message includes the sequencia, because no manifesto
                                        // key is available to identify the entry.
                                        string msg = string.Format("Não foi possível encontrar o manifesto ao buscar o valor do vale pedágio. sequencia geração automatico: {0}.", gerardocaut.sequencia);
                                        // Because the manifesto is missing, this entry falls back
                                        // to gerardocaut's tipodocumento and key instead of type
                                        // 23 and the returned key.
                                        plog.GravarLog(enuTipoLog.informacao, this.ToString() + ".GerarManifestoApartirColeta", msg, null, gerardocaut.tipodocumento,
                                                        gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                                                        gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null, null, gerardocaut.sequencia, null, null, null);
                                        // The arguments mirror the GravarLog call above, again
                                        // keyed on gerardocaut.
                                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia,
                                                                                                                    enuRotinaEmissaoAutomatica.GerarManifesto,
                                                                                                                    this.ToString() + ".GerarManifestoApartirColeta",
                                                                                                                    msg,
                                                                                                                    gerardocaut.usuariocodigoemissor,
                                                                                                                    gerardocaut.tipodocumento, gerardocaut.grupo,
                                                                                                                    gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade,
                                                                                                                    gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // This entry uses enuTipoLog.erro, passes the exception object and
                                // EventoWindowsLog with EventoWindowsFonte, and is keyed on
                                // gerardocaut. It is logged this way because the manifesto may not
                                // have been loaded when the exception occurred.
                                plog.GravarLog(enuTipoLog.erro, this.ToString() + ".GerarManifestoApartirColeta", null, null, gerardocaut.tipodocumento,
                                               gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie,
                                               gerardocaut.numero, null, null, null, gerardocaut.sequencia, e, EventoWindowsLog, EventoWindowsFonte);
                                // This overload takes the exception in place of a message string.
                                // Its other arguments match the gerardocaut-keyed failure entries.
                                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto,
                                                                  this.ToString() + ".GerarManifestoApartirColeta", e, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo,
                                                                  gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero,
                                                                  null, null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This records any exception from the function call or the result handling that
                // the inner catch did not handle. It is keyed on gerardocaut, because
                // retornoFuncao may not exist at this point.
                plog.GravarLog(enuTipoLog.erro, this.ToString() + ".GerarManifestoApartirColeta", null, null, gerardocaut.tipodocumento,
                                                gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie,
                                                gerardocaut.numero, null, null, null, gerardocaut.sequencia, ex, EventoWindowsLog, EventoWindowsFonte);
                // This is the same exception overload as in the inner catch, with 2 as the first
                // argument. After it runs, the method returns normally.
                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarManifesto,
                                                  this.ToString() + ".GerarManifestoApartirColeta", ex, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo,
                                                  gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero,
                                                  null, null);
            }
        }
    }
}
