/*
 * Result of an HU import: error flag, message, and proximaconsulta as text.
 */
using System;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao.IntegracaoMercadoLivre
{
    public class retImportarHU
    {
        public Boolean erro { get; set; }
        public string mensagem { get; set; }
        public string proximaconsulta { get; set; }
    }
}
