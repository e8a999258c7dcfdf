using Microsoft.EntityFrameworkCore.Storage;
using System;

namespace Repositorio.DAL.Contexto
{
    /// <summary>
    /// Uma unidade de trabalho: um contexto (uma conexão) e, entre Begin e Commit/Rollback, a sua
    /// transação. Sem Begin, cada SaveAll grava na hora.
    /// </summary>
    public class Transacao : IDisposable
    {
        private readonly Contexto contexto;
        private IDbContextTransaction transacao;

        public Transacao()
        {
            contexto = new Contexto();
        }

        public Transacao(Action<string> pGravaLog) : this()
        {
            SetProcedureLog(pGravaLog);
        }

        public Contexto getContext()
        {
            return contexto;
        }

        public void SetProcedureLog(Action<string> pGravaLog)
        {
            contexto.ProcedureLog = pGravaLog;
        }

        public void Begin()
        {
            transacao = contexto.Database.BeginTransaction();
        }

        public void Commit()
        {
            transacao?.Commit();
            transacao = null;
        }

        public void Rollback()
        {
            transacao?.Rollback();
            transacao = null;
        }

        public void Dispose()
        {
            transacao?.Dispose();
            transacao = null;
            contexto.Dispose();
        }
    }
}
