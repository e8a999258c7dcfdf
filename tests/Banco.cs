using Npgsql;
using System.Configuration;

namespace Repositorio.Tests
{
    /// <summary>
    /// SQL direto no banco de testes, para montar e conferir as linhas de cada teste.
    /// </summary>
    static class Banco
    {
        public static object Escalar(string pSql, params object[] pValores)
        {
            using (var conexao = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["connDB"].ConnectionString))
            using (var comando = new NpgsqlCommand(pSql, conexao))
            {
                conexao.Open();
                for (int i = 0; i < pValores.Length; i++) comando.Parameters.AddWithValue("p" + i, pValores[i]);
                return comando.ExecuteScalar();
            }
        }

        public static void Executar(string pSql, params object[] pValores)
        {
            Escalar(pSql, pValores);
        }
    }
}
