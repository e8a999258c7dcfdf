using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Repositorio.DAL.Repositorios
{
    /// <summary>
    /// Base dos repositórios. Criado sobre um contexto, trabalha na transação desse contexto;
    /// criado com o log da procedure, usa contexto (conexão) próprio, e o que grava fica mesmo
    /// que a transação de quem chamou seja desfeita.
    /// </summary>
    public abstract class RepositorioBase : IDisposable
    {
        protected readonly Contexto.Contexto contexto;
        private readonly bool contextoProprio;

        protected RepositorioBase(Contexto.Contexto pContexto)
        {
            contexto = pContexto;
        }

        protected RepositorioBase(Action<string> pGravaLog)
        {
            contexto = new Contexto.Contexto { ProcedureLog = pGravaLog };
            contextoProprio = true;
        }

        /// <summary>
        /// Linhas de uma consulta ou função do banco; os valores vão como parâmetros {0}, {1}...
        /// </summary>
        protected List<R> Consultar<R>(string pSql, params object[] pParametros) where R : class
        {
            return Executa(pSql, pParametros, () => contexto.Set<R>().FromSqlRaw(pSql, pParametros).ToList());
        }

        /// <summary>
        /// Primeira coluna da primeira linha (null quando vazia); os valores vão como parâmetros.
        /// </summary>
        protected object Escalar(string pSql, params object[] pParametros)
        {
            return Executa(pSql, pParametros, () =>
            {
                contexto.Database.OpenConnection();
                using (var comando = contexto.Database.GetDbConnection().CreateCommand())
                {
                    comando.Transaction = contexto.Database.CurrentTransaction?.GetDbTransaction();
                    var nomes = new object[pParametros.Length];
                    for (int i = 0; i < pParametros.Length; i++)
                    {
                        var parametro = comando.CreateParameter();
                        parametro.ParameterName = "p" + i;
                        parametro.Value = pParametros[i] ?? DBNull.Value;
                        comando.Parameters.Add(parametro);
                        nomes[i] = "@p" + i;
                    }
                    comando.CommandText = string.Format(pSql, nomes);
                    var retorno = comando.ExecuteScalar();
                    return retorno == DBNull.Value ? null : retorno;
                }
            });
        }

        /// <summary>
        /// O SQL vai para o log da procedure; um erro do banco chega a quem chamou com a mensagem
        /// do banco em InnerException ("ERROR: P0001: ...").
        /// </summary>
        private T Executa<T>(string pSql, object[] pParametros, Func<T> pExecucao)
        {
            contexto.ProcedureLog?.Invoke(string.Format(pSql, pParametros.Select(p => p == null ? "null" : "'" + p + "'").ToArray()));
            try
            {
                return pExecucao();
            }
            catch (PostgresException e)
            {
                throw new Exception(e.MessageText, new Exception(string.Format("{0}: {1}: {2}", e.Severity, e.SqlState, e.MessageText), e));
            }
        }

        public void Dispose()
        {
            if (contextoProprio) contexto.Dispose();
        }
    }

    public abstract class RepositorioBase<T> : RepositorioBase where T : class
    {
        protected RepositorioBase(Contexto.Contexto pContexto) : base(pContexto)
        {
        }

        protected RepositorioBase(Action<string> pGravaLog) : base(pGravaLog)
        {
        }

        public IQueryable<T> Get(Expression<Func<T, bool>> pFiltro)
        {
            return contexto.Set<T>().Where(pFiltro);
        }

        public T Find(params object[] pChave)
        {
            return contexto.Set<T>().Find(pChave);
        }

        public void Adicionar(T pEntidade)
        {
            contexto.Add(pEntidade);
        }

        public void Excluir(T pEntidade)
        {
            contexto.Remove(pEntidade);
        }

        /// <summary>
        /// Sem campos, marca a entidade inteira como alterada; com campos, só esses.
        /// </summary>
        public void Atualizar(T pEntidade, params string[] pCampos)
        {
            if (pCampos.Length == 0)
            {
                contexto.Update(pEntidade);
                return;
            }
            var entrada = contexto.Entry(pEntidade);
            foreach (var campo in pCampos)
            {
                entrada.Property(campo).IsModified = true;
            }
        }

        /// <summary>
        /// Grava as alterações e solta as entidades gravadas: uma nova leitura vem do banco.
        /// </summary>
        public void SaveAll()
        {
            contexto.SaveChanges();
            foreach (var entrada in contexto.ChangeTracker.Entries().ToList())
            {
                entrada.State = EntityState.Detached;
            }
        }

        public long NextVal(string pSequence)
        {
            return Convert.ToInt64(Escalar("select nextval({0}::regclass)", pSequence));
        }
    }
}
