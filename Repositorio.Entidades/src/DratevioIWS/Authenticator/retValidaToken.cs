/*
 * Token check reply: a validity flag plus the grupo, empresa and filial numbers returned with it.
 */
namespace Repositorio.Entidades.DratevioIWS.Authenticator
{
    public class retValidaToken
    {
        public bool valido { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
    }
}
