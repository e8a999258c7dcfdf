/*
 * Reply of the financial web service: an error flag and its message.
 */
namespace Repositorio.Entidades.DratevioIWS.ApiFinanceiro
{
    public class retornoWsFinanceiro
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
