using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using System.Collections.Generic;
using System.IO;

namespace Repositorio.Services.PelvivioImportEdi
{
    /// <summary>
    /// Importador EDI chamado pelo motor para cada arquivo da pasta de origem de uma agenda.
    /// </summary>
    public abstract class IImport
    {
        public abstract IList<EdiProgramacao_Log> executeImport(FileInfo file, ediprogramacao agenda);

        public abstract void executeProcessing(ediprogramacao ediProgramacao);

        /// <summary>
        /// Encerra o arquivo: move-o da pasta de origem para a de destino da agenda e grava as
        /// linhas do log em ediprogramacao_log.
        /// </summary>
        public void OnComplete(FileInfo file, ediprogramacao agenda, IList<EdiProgramacao_Log> log)
        {
            Directory.CreateDirectory(agenda.diretoriodestino);
            var destino = Path.Combine(agenda.diretoriodestino, file.Name);
            if (File.Exists(destino)) File.Delete(destino);
            file.MoveTo(destino);

            using (var transacao = new Transacao())
            using (var repositorio = new ediprogramacao_logRepositorio(transacao.getContext()))
            {
                foreach (var linha in log) repositorio.Adicionar(linha);
                repositorio.SaveAll();
            }
        }
    }
}
