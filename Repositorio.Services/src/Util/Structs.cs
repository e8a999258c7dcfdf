namespace Repositorio.Util.Structs
{
    /// <summary>
    /// Mensagem de validação de um documento com o seu complemento.
    /// </summary>
    public struct MessageWithComplement
    {
        public string Message;
        public string Complement;
    }
}
