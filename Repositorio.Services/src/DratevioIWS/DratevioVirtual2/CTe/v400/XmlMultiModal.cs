/*
 * Builds the multimodal section of a CT-e 4.00: validation first, then COTM, the negotiable
 * indicator and the optional insurance block. A missing negociavel adds a message to Mensagens,
 * with filial, unidade and CT-e number as complement, and null is returned. The static
 * GerarMultiModal discards its instance, so callers that need those messages must call
 * RetornaMultiModal on their own instance.
 */
using Repositorio.Entidades.DratevioIWS.DratevioVirtual2.CTe.v400;
using Repositorio.Entidades.Funcoes;
using Repositorio.Util.Structs;
using System.Collections.Generic;
using DrateVio.Virtual.OpenAccess;

namespace Repositorio.Services.DratevioIWS.DratevioVirtual2.CTe.v400
{
    class XmlMultiModal
    {
        public List<MessageWithComplement> Mensagens { get; set; }

        public static multimodal GerarMultiModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            var modais = new XmlMultiModal();
            return modais.RetornaMultiModal(pCTeEnvio);
        }

        public multimodal RetornaMultiModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            // Cleared on each call and must exist before validation adds to it.
            Mensagens = new List<MessageWithComplement>();

            multimodal multimodal = null;
            bool gerarMultiModal = ValidarDadosMultiModal(pCTeEnvio);
            if (gerarMultiModal)
            {
                multimodal = new multimodal();
                multimodal.COTM = pCTeEnvio.codigootm;
                // negociavel is read with .Value; a null flag is rejected by the validation.
                multimodal.indNegociavel = EnumHelper.EnumValueOf<multimodalIndNegociavel>(pCTeEnvio.negociavel.Value);
                multimodal.seg = MultiModalSeg(pCTeEnvio);
            }
            return multimodal;
        }
        /// <summary>
        /// Insurance is emitted only when an averbação number is present; otherwise seg stays null
        /// even if the other insurer fields are filled.
        /// </summary>
        private multimodalSeg MultiModalSeg(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            multimodalSeg multimodalSeg = null;

            if (!string.IsNullOrEmpty(pCTeEnvio.numeroaverbacaoseguradora))
            {
                multimodalSeg = new multimodalSeg();
                multimodalSeg.infSeg.xSeg = pCTeEnvio.nomeseguradora;
                multimodalSeg.infSeg.CNPJ = pCTeEnvio.cnpjcpfcodigoseguradora;
                multimodalSeg.nApol = pCTeEnvio.numeroapoliceseguradora;
                multimodalSeg.nAver = pCTeEnvio.numeroaverbacaoseguradora;
            }
            return multimodalSeg;
        }

        private bool ValidarDadosMultiModal(fnc_documentoeletronicolote_retornar_cte400 pCTeEnvio)
        {
            // Complement text identifying the CT-e in any message added below.
            string cte = string.Format("Filial {0}, Unidade {1}, Nro. CT-e {2}", pCTeEnvio.filial, pCTeEnvio.unidade, pCTeEnvio.numero);
            
            bool gerarMultiModal = true;

            // The only check made; other fields may be empty without blocking generation.
            if (pCTeEnvio.negociavel == null)
            {
                Mensagens.Add(new MessageWithComplement { Message = "Indicador de negociável do multimodal não informado.", Complement = cte });
                gerarMultiModal = false;
            }

            return gerarMultiModal;
        }
    }
}
