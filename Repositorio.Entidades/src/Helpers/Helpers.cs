namespace Repositorio.Entidades.Helpers
{
    /// <summary>
    /// Tipos de documento. As notas de CTF são importadas como SimplesNacional e processadas
    /// como CTF: por isso CTF tem o mesmo valor de SimplesNacional.
    /// </summary>
    public enum enuTipoDocumento
    {
        SimplesNacional = 20,
        AbastecimentoInterno = 21,
        CTF = SimplesNacional
    }

    public enum enuTipoCadastro
    {
        Fornecedor = 2
    }

    /// <summary>
    /// Origem do motorista da nota (empresa_parametro.buscarmotorista).
    /// </summary>
    public enum enuBuscarMotorista
    {
        FrotaEquipamento = 1,
        ManifestoCarregamento = 2
    }
}
