/*
 * Constructs the settings once per instance, then builds the logger from them.
 * GerarManifestosPendentes first reads the pending GerarManifesto sequence numbers in a short
 * transaction. It then reloads each request and runs GerarManifestoApartirColeta in a transaction
 * of its own, with SQL text routed to LogIncluir.GravaLog. An exception from one request ends the
 * loop, and requests already committed stay committed.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Enums;
using System.Linq;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Windows event log name and source, passed both to the settings object and to the logger.
        /// </summary>
        private static string EventoWindowsLog = "GerarDocumentoAutomatico";
        private static string EventoWindowsFonte = "GerarDocumentoAutomatico";

        /// <summary>
        /// Reads appSettings as each instance is created.
        /// </summary>
        public Repositorio.Services.Maintenance.GerarDocumentoAutomatico ParametroSistema = new Maintenance.GerarDocumentoAutomatico(EventoWindowsLog, EventoWindowsFonte);

        /// <summary>
        /// Endereço base dos web services (setting UrlWebService), terminado em "/".
        /// </summary>
        private string cUrlWebService;

        private LogIncluir log;

        public GerarDocumentoAutomatico()
        {
            // Works because field initializers run before the constructor body, so
            // ParametroSistema is already built.
            cUrlWebService = ParametroSistema.UrlWebService;
            // No transaction is passed, so each log entry is saved through a Transacao of its own.
            // The Windows copy of errors is enabled, subject to logError.
            log = new LogIncluir(ParametroSistema.CodigoServico, EventoWindowsLog, EventoWindowsFonte, null, true,
                                 ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Gera o manifesto de cada pedido pendente (situacao 0) da rotina GerarManifesto, cada
        /// um na sua transação. Devolve quantos pedidos rodou.
        /// </summary>
        public int GerarManifestosPendentes()
        {
            int[] pendentes;
            using (var transacao = new Transacao())
            {
                // Keeps only the sequence numbers, in ascending order, so each request is loaded
                // fresh inside its own transaction.
                pendentes = new gerardocumentoautomaticoRepositorio(transacao.getContext())
                                .Get(x => x.situacao == 0 && x.rotina == (int)enuRotinaEmissaoAutomatica.GerarManifesto)
                                .OrderBy(x => x.sequencia).Select(x => x.sequencia).ToArray();
            }

            foreach (var sequencia in pendentes)
            {
                using (var transacao = new Transacao(log.GravaLog))
                {
                    transacao.Begin();
                    var pedido = new gerardocumentoautomaticoRepositorio(transacao.getContext()).Find(sequencia);
                    GerarManifestoApartirColeta(pedido, transacao, log);
                    transacao.Commit();
                }
            }
            // Counts the requests taken from the queue. It equals the number processed only when
            // none throws.
            return pendentes.Length;
        }
    }
}
