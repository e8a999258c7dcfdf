/*
 * Runs the EDI processing as a Windows service. OnStart launches a worker thread that loops,
 * calling the repository's ExecutarProcedimento and waiting one minute between runs. OnStop clears
 * bNonStop, signals eventoParada and then blocks until the thread ends. Each caught exception is
 * written to the Windows event log with its message, inner exception, stack trace and the ConnDB
 * connection string with its password masked. A failed run is logged and the loop continues, so
 * one bad cycle does not stop the service.
 */
namespace TaltaRix {

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceProcess;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Configuration;
    using Repositorio.Util;

    public class TaltaRix : ServiceBase {

        /// <summary>
        /// Worker thread created in OnStart and joined in OnStop.
        /// </summary>
        private Thread threadServico = null;
        private IContainer components = null;
        /// <summary>
        /// Loop flag shared by the service control thread, which clears it in OnStop, and the
        /// worker, which checks it before each run and before each pause.
        /// </summary>
        private bool bNonStop = true;
        /// <summary>
        /// Starts unsignaled; OnStop sets it so a pause in WaitOne ends at once instead of after
        /// the full interval.
        /// </summary>
        private readonly ManualResetEvent eventoParada = new ManualResetEvent(false);

        public TaltaRix() {
            this.InitializeComponent();
        }

        protected override void OnStart(string[] args) {
            try {
                this.threadServico = new Thread(this.Processar);
                this.threadServico.Start();
            } catch (Exception e) {
                string message = e.Message == null ? "" : e.Message;
                string innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string stackTrace = e.StackTrace == null ? "" : e.StackTrace;
                string conexao = OcultarSenha(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);
                EventoWindows.GravarEvento("TaltaRix",
                    "ServicoProcessarEDIImportacaoExportacao",
                    $"Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};\r\n Conexao: {conexao}",
                    EventLogEntryType.Error);
                this.Stop();
            }
        }

        protected override void OnStop() {
            this.bNonStop = false;
            // The event wakes the worker from its pause, so Join waits only for the current run.
            this.eventoParada.Set();
            this.threadServico.Join();	//Espera a thread finalizar
        }

        /// <summary>
        /// Creates one repository TaltaRix object for the whole life of the thread and reuses it on
        /// every cycle.
        /// </summary>
        private void Processar() {
            int iTempoPadrao = 1;

            Repositorio.Services.TaltaRix.TaltaRix taltaRix = new Repositorio.Services.TaltaRix.TaltaRix();

            while (this.bNonStop) {

                try {
                    taltaRix.ExecutarProcedimento();
                } catch (Exception e) {
                    string message = e.Message == null ? "" : e.Message;
                    string innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                    string stackTrace = e.StackTrace == null ? "" : e.StackTrace;
                    string conexao = OcultarSenha(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);
                    EventoWindows.GravarEvento("TaltaRix",
                        "ServicoProcessarEDIImportacaoExportacao",
                        $"Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};\r\n Conexao: {conexao}",
                        EventLogEntryType.Error);
                }

                //Tempo que o Programa fica suspenso
                if (this.bNonStop) { // Evita o erro "Cannot access a disposed object. Object name: 'System.Threading.ManualResetEvent'." ao parar o serviço
                    // BuscaTempoPadrao(1, 1) gives one minute. WaitOne returns early when OnStop
                    // sets the event, and the loop then sees bNonStop false and exits.
                    this.eventoParada.WaitOne(this.BuscaTempoPadrao(iTempoPadrao, 1)); 
                }
            }

            // After the loop ends, the repository object is told to stop as well and
            // RemoveThreadLista is called before the thread returns, which is when the Join in
            // OnStop completes.
            if (!this.bNonStop) {
                taltaRix.bNonStop = false;
                taltaRix.RemoveThreadLista();
            }
        }

        /// <summary>
        /// Turns pTempoMinuto into a TimeSpan. A pTipoIntervalo of 1 reads it as minutes, so (5, 1)
        /// is 5 minutes; any other value reads it as seconds, so (5, 2) is 5 seconds. On failure
        /// the error is logged and the worker thread is aborted.
        /// </summary>
        private TimeSpan BuscaTempoPadrao(int pTempoMinuto, int pTipoIntervalo) {
            TimeSpan timeSpanIntervalo = new TimeSpan();
            try {
                if (pTipoIntervalo == 1) {
                    timeSpanIntervalo = new TimeSpan(0, pTempoMinuto, 0);
                } else {
                    timeSpanIntervalo = new TimeSpan(0, 0, pTempoMinuto);
                }
            } catch (Exception e) {
                string message = e.Message == null ? "" : e.Message;
                string innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string stackTrace = e.StackTrace == null ? "" : e.StackTrace;
                string conexao = OcultarSenha(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);
                EventoWindows.GravarEvento("TaltaRix",
                    "ServicoProcessarEDIImportacaoExportacao",
                    $"Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};\r\n Conexao: {conexao}",
                    EventLogEntryType.Error);
                this.threadServico.Abort($"Erro na busca do tempo padrão: {e.Message}");
            }
            return timeSpanIntervalo;
        }

        private static string OcultarSenha(string pConexao) {
            // Case-insensitively replaces each password or pwd setting up to the next semicolon,
            // so "Host=h;Password=abc;" becomes "Host=h;Password=***;". Spaces before the equals
            // sign are dropped, the key keeps its original casing, and null yields an empty
            // string.
            return pConexao == null ? "" : Regex.Replace(pConexao, @"(?i)(password|pwd)\s*=[^;]*", "$1=***");
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ServiceName = "Service1";
        }
    }
}
