/*
 * Checks how a fnc_documentoeletronicolote_retornar_cte400 row becomes CT-e modal objects.
 * XmlModal.GerarModalRodoviario copies the RNTRC. XmlMultiModal.GerarMultiModal maps COTM, the
 * negotiable flag and the insurance block. The instance method RetornaMultiModal returns null when
 * the flag is missing and adds a message carrying the row's keys to Mensagens.
 */
using Repositorio.Entidades.DratevioIWS.DratevioVirtual2.CTe.v400;
using Repositorio.Entidades.Funcoes;
using Repositorio.Services.DratevioIWS.DratevioVirtual2.CTe.v400;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Repositorio.Tests.Services
{
    public class CTeModalTests
    {
        /// <summary>
        /// Fills every field the modal builders read; each test changes one or two fields from this
        /// base.
        /// </summary>
        private static fnc_documentoeletronicolote_retornar_cte400 Linha()
        {
            return new fnc_documentoeletronicolote_retornar_cte400
            {
                filial = 1, unidade = 2, numero = 345, numerorntrc = "12345678", codigootm = "OTM-77", negociavel = 1,
                nomeseguradora = "Seguradora X", cnpjcpfcodigoseguradora = "11222333000181", numeroapoliceseguradora = "AP-1",
                numeroaverbacaoseguradora = "AV-9"
            };
        }

        [Fact]
        public void ModalRodoviarioLevaORntrc()
        {
            Assert.Equal("12345678", XmlModal.GerarModalRodoviario(Linha()).RNTRC);
        }

        [Fact]
        public void MultiModalComSeguroENegociavel()
        {
            var multimodal = XmlMultiModal.GerarMultiModal(Linha());

            Assert.Equal("OTM-77", multimodal.COTM);
            // negociavel 1 maps to the enum member Item1.
            Assert.Equal(multimodalIndNegociavel.Item1, multimodal.indNegociavel);
            Assert.Equal("Seguradora X", multimodal.seg.infSeg.xSeg);
            Assert.Equal("11222333000181", multimodal.seg.infSeg.CNPJ);
            Assert.Equal("AP-1", multimodal.seg.nApol);
            Assert.Equal("AV-9", multimodal.seg.nAver);

            // Serializing the object shows that the enum member is written as the digit 1 in the
            // XML.
            var xml = new StringWriter();
            new XmlSerializer(typeof(multimodal)).Serialize(xml, multimodal);
            Assert.Contains("<indNegociavel>1</indNegociavel>", xml.ToString());
        }

        [Fact]
        public void MultiModalNaoNegociavelSemAverbacaoNaoTemSeguro()
        {
            var linha = Linha();
            linha.negociavel = 0;
            // Both changes are made together, so this test does not show which one alone drops
            // seg.
            linha.numeroaverbacaoseguradora = "";

            var multimodal = XmlMultiModal.GerarMultiModal(linha);

            Assert.Equal(multimodalIndNegociavel.Item0, multimodal.indNegociavel);
            Assert.Null(multimodal.seg);
        }

        [Fact]
        public void MultiModalSemIndicadorDeNegociavelERecusado()
        {
            var linha = Linha();
            linha.negociavel = null;
            var modais = new XmlMultiModal();

            // With a null flag there is no object and exactly one message. Its complement is built
            // from filial, unidade and numero (1, 2, 345).
            Assert.Null(modais.RetornaMultiModal(linha));
            Assert.Equal("Indicador de negociável do multimodal não informado.", Assert.Single(modais.Mensagens).Message);
            Assert.Equal("Filial 1, Unidade 2, Nro. CT-e 345", modais.Mensagens[0].Complement);
        }
    }
}
