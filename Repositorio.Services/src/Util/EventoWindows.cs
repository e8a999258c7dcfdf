using System.Diagnostics;

namespace Repositorio.Util
{
    public static class EventoWindows
    {
        /// <summary>
        /// Grava a entrada no log do Windows, criando a fonte no log quando ainda não existe.
        /// </summary>
        public static void GravarEvento(string pLog, string pFonte, string pMensagem, EventLogEntryType pTipo)
        {
            if (!EventLog.SourceExists(pFonte))
            {
                EventLog.CreateEventSource(pFonte, pLog);
            }
            EventLog.WriteEntry(pFonte, pMensagem, pTipo);
        }
    }
}
