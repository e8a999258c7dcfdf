using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Types.PelvivioImportaNotaFiscalSimples;
using Repositorio.Services.PelvivioImportEdi;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Repositorio.Services.TaltaRix
{
    /// <summary>
    /// Motor das importações EDI agendadas, chamado em laço pelo serviço TaltaRix.
    /// </summary>
    public class TaltaRix
    {
        /// <summary>
        /// As threads que estão rodando o procedimento.
        /// </summary>
        private static readonly List<Thread> threadLista = new List<Thread>();

        public bool bNonStop = true;

        /// <summary>
        /// Roda cada agenda ativa de CTF ou cartão frota: importa cada arquivo da pasta de
        /// origem e depois processa as pré-notas. Para antes quando bNonStop fica false.
        /// </summary>
        public void ExecutarProcedimento()
        {
            lock (threadLista)
            {
                if (!threadLista.Contains(Thread.CurrentThread)) threadLista.Add(Thread.CurrentThread);
            }

            List<Entidades.Repositorios.ediprogramacao> agendas;
            using (var transacao = new Transacao())
            {
                agendas = new ediprogramacaoRepositorio(transacao.getContext())
                              .Get(x => x.ativoinativo == 1 && (x.tipoimportacao == (int)TipoArquivoImportacao.CTF || x.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota))
                              .OrderBy(x => x.sequencia).ToList();
            }

            foreach (var agenda in agendas)
            {
                IImport importador = new PelvivioImportaNotaFiscalSimples.PelvivioImportaNotaFiscalSimples();
                foreach (var arquivo in new DirectoryInfo(agenda.diretorioorigemimportacao).GetFiles())
                {
                    if (!bNonStop) return;
                    importador.executeImport(arquivo, agenda);
                }
                if (!bNonStop) return;
                importador.executeProcessing(agenda);
            }
        }

        public void RemoveThreadLista()
        {
            lock (threadLista)
            {
                threadLista.Remove(Thread.CurrentThread);
            }
        }
    }
}
