using System.Linq;

namespace Repositorio.Services
{
    public static class Extensoes
    {
        /// <summary>
        /// Se o valor está na lista, como o IN do SQL.
        /// </summary>
        public static bool In<T>(this T pValor, params T[] pLista)
        {
            return pLista.Contains(pValor);
        }
    }
}
