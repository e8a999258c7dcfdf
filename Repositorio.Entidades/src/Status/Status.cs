namespace Repositorio.Entidades.Status
{
    /// <summary>
    /// Situação da pré-nota simplificada (pre_notafiscalsimples.status).
    /// </summary>
    public enum enuStatusPreNotaFiscalSimples
    {
        AptoProcessamento = 1,
        Processada = 2,
        Erro = 3
    }

    /// <summary>
    /// Semáforo do consumo da nota: calculado no processamento.
    /// </summary>
    public enum Semaforo
    {
        NaoCalculado = 0
    }
}
