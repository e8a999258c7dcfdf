/*
 * Builds the road (rodo) modal section of a CT-e 4.00 from the document data, copying only the
 * RNTRC. The static GerarModalRodoviario uses a fresh instance, so its Mensagens list never
 * reaches the caller.
 */
using Repositorio.Entidades.DratevioIWS.DratevioVirtual2.CTe.v400;
using Repositorio.Entidades.Funcoes;
using Repositorio.Util.Structs;
using System.Collections.Generic;

namespace Repositorio.Services.DratevioIWS.DratevioVirtual2.CTe.v400
{
    class XmlModal
    {
        public List<MessageWithComplement> Mensagens { get; set; }

        public static rodo GerarModalRodoviario(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            var modais = new XmlModal();
            return modais.RetornaModalRodoviario(pCTeEnvio);
        }

        public rodo RetornaModalRodoviario(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            // Reset on each call so messages never carry over between documents.
            Mensagens = new List<MessageWithComplement>();

            rodo rodo = null;
            bool gerarModalRodo = ValidarDadosRodo(pCTeEnvio);
            if (gerarModalRodo)
            {
                rodo = new rodo();
                rodo.RNTRC = pCTeEnvio.numerorntrc;
            }
            return rodo;
        }

        /// <summary>
        /// Accepts every input, so a rodo is always built.
        /// </summary>
        private bool ValidarDadosRodo(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            bool gerarModalRodo = true;
            return gerarModalRodo;
        }
    }
}
