/*
 * Result of a license check: an error flag and its message.
 */
namespace Repositorio.Entidades.TelnetoIntegra.Licenca
{
    public class retStatusTokenLicenca
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
