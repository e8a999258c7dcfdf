using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Funcoes
{
    /// <summary>
    /// Executa a função do banco que gera o manifesto a partir da coleta.
    /// </summary>
    public class fnc_gerar_manifesto_apartir_coletaFuncao : RepositorioBase
    {
        public fnc_gerar_manifesto_apartir_coletaFuncao(Contexto.Contexto pContexto) : base(pContexto) { }

        /// <summary>
        /// Chama a função pelo nome, com os parâmetros na ordem dados.
        /// </summary>
        public IEnumerable<fnc_gerar_manifesto_apartir_coleta> ExecuteProc(string pNomeFuncao, params string[] pParametros)
        {
            var marcadores = string.Join(", ", Enumerable.Range(0, pParametros.Length).Select(i => "{" + i + "}"));
            return Consultar<fnc_gerar_manifesto_apartir_coleta>("select * from " + pNomeFuncao + "(" + marcadores + ")", pParametros.Cast<object>().ToArray());
        }
    }
}
