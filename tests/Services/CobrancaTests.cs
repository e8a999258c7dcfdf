/*
 * Checks fatura registration with the bank through two entry points, ApiFinanceiro1 and Cobranca1,
 * and through Transmissao.EnviaBoleto. The static constructor seeds the integration type with
 * production, homologation and token endpoints, the integration credentials, one cedente account
 * and four faturas. The four faturas are a complete one, one without a bank, one from bank 237 and
 * one with an invalid payer. Registra expects both entry points to fail and returns their
 * messages. EnviaBoleto loads the fatura and the cedente in one transaction and sends the boleto.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Services.DratevioIWS;
using Repositorio.Services.DratevioIWS.ApiFinanceiro;
using Repositorio.Services.DratevioIWS.ApiFinanceiro.Cobranca.BancoBrasil;
using System;
using Xunit;

namespace Repositorio.Tests.Services
{
    /// <summary>
    /// Registro de boleto: a licença é recusada pelo servidor substituto; o envio ao banco é
    /// testado a partir de Transmissao.EnviaBoleto, contra a API substituta.
    /// </summary>
    public class CobrancaTests
    {
        /// <summary>
        /// Runs once, before the first test of the class.
        /// </summary>
        static CobrancaTests()
        {
            // The inserts have no on conflict clause, so grupo 60 and integration id 60 must be
            // free in the database.
            Banco.Executar(@"insert into integracao.tipointegracao (id, descricao, urlwebserviceproducao, urlwebservicehomologacao, urlwebservicetokenproducao, urlwebservicetokenhomologacao)
                             values (60, 'Banco do Brasil', 'http://127.0.0.1:55480/producao', 'http://127.0.0.1:55480/homologacao', 'http://127.0.0.1:55480/oauth/token', 'http://127.0.0.1:55480/oauth/token');
                             insert into integracao.cadastrointegracao values (60, 60, 2, 'cliente', 'segredo', 'chave-app', null, null);
                             insert into banco_conta_cedente values (60, 1, 1, '1234', '56789', '3128557', 1, '3128557001', 17, 35, 60);
                             insert into fatura values (60, 1, 1, 1, 1, 501, 1, '1234', '56789', '3128557', 1, 1500.75, '2026-12-14', '2027-01-14', '11222333000181', 'Cliente'),
                                                       (60, 1, 1, 1, 2, 502, null, null, null, null, null, 10, now(), now(), '11222333000181', 'Sem banco'),
                                                       (60, 1, 1, 1, 3, 503, 237, '1', '2', '3', 1, 10, now(), now(), '11222333000181', 'Outro banco'),
                                                       (60, 1, 1, 1, 4, 504, 1, '1234', '56789', '3128557', 1, 10, now(), now(), '123', 'Pagador inválido')");
        }

        /// <summary>
        /// Calls both entry points with the same keys, and Result waits for each task in turn. Both
        /// must report erro, so this helper only serves failure cases.
        /// </summary>
        private static string[] Registra(int pSequencia)
        {
            var api = new ApiFinanceiro1(null, "DratevioIWS", "DratevioIWS").RegistraFaturaNoBanco(60, 1, 1, 1, pSequencia).Result;
            var cobranca = new Cobranca1(null, "DratevioIWS", "DratevioIWS").RegistraFaturaNoBanco(60, 1, 1, 1, pSequencia).Result;
            Assert.True(api.erro && cobranca.erro);
            return new[] { api.mensagem, cobranca.mensagem };
        }

        /// <summary>
        /// The lookups and the send share one transaction. The cedente keys match the seeded
        /// banco_conta_cedente row.
        /// </summary>
        private static Repositorio.Entidades.DratevioIWS.ApiFinanceiro.retornoWsFinanceiro EnviaBoleto(int pSequencia)
        {
            using (var transacao = new Transacao())
            {
                var fatura = new faturaRepositorio(transacao.getContext()).BuscarFaturaByPK(60, 1, 1, 1, pSequencia);
                var cedente = new banco_conta_cedenteRepositorio(transacao.getContext()).BuscarContaCedente(60, 1, 1, "1234", "56789", "3128557", 1);
                return new Transmissao().EnviaBoleto(transacao, fatura, cedente).Result;
            }
        }

        [Fact]
        public void RegistraFaturaNoBancoParaNaRecusaDaLicenca()
        {
            // Fatura 1 has complete bank data, so both paths reach the license check and stop
            // there with the same message.
            Assert.Equal(new[] { "Licença recusada: produto sem licença ativa.", "Licença recusada: produto sem licença ativa." }, Registra(1));
        }

        [Fact]
        public void FaturaInexistenteSemBancoOuDeOutroBanco()
        {
            // Only Cobranca1's message is compared here. The message for a missing fatura names
            // the sequence 9, while the one for fatura 2 names its number 502.
            Assert.Equal("A fatura com a sequencia 9 da filial 1, não foi encontrada", Registra(9)[1]);
            Assert.Equal("A fatura 502 da filial 1, não possui banco informado", Registra(2)[1]);
            // Bank 237 is refused the same way by both entry points.
            Assert.Equal(new[] { "Integração via API para o banco 237, não esta disponível", "Integração via API para o banco 237, não esta disponível" }, Registra(3));
        }

        [Fact]
        public void EnviaBoletoRenovaOTokenEUsaOEnderecoEOCabecalhoDoAmbiente()
        {
            // Runs ambiente 2 and then 1. Each pass marks the stored token as expired, so
            // EnviaBoleto must fetch a new token and save it with an expiry in the future.
            foreach (var ambiente in new[] { 2, 1 })
            {
                Banco.Executar("update integracao.cadastrointegracao set ambiente = @p0, token = 'vencido', dtvalidadetoken = '2020-01-01' where id = 60", ambiente);

                var retorno = EnviaBoleto(1);

                Assert.False(retorno.erro, retorno.mensagem);
                // The expected message is identical for both environments.
                Assert.Equal("Boleto registrado: nosso número 00031285570000000501, linha digitável 0019000312855700000005010000150075", retorno.mensagem);
                Assert.NotEqual("vencido", Banco.Escalar("select token from integracao.cadastrointegracao where id = 60"));
                Assert.True((DateTime)Banco.Escalar("select dtvalidadetoken from integracao.cadastrointegracao where id = 60") > DateTime.Now);
            }

            // Com o cabeçalho de um ambiente no endereço do outro, o banco recusa.
            Banco.Executar("update integracao.tipointegracao set urlwebserviceproducao = 'http://127.0.0.1:55480/homologacao' where id = 60");
            var trocado = EnviaBoleto(1);
            // The URL is restored before the asserts, so a failing assert does not leave it
            // changed for other tests.
            Banco.Executar("update integracao.tipointegracao set urlwebserviceproducao = 'http://127.0.0.1:55480/producao' where id = 60");
            Assert.True(trocado.erro);
            Assert.Contains("cabeçalho gw-dev-app-key ausente", trocado.mensagem);
        }

        [Fact]
        public void CampoRecusadoPeloBancoVoltaNaMensagem()
        {
            // Fatura 4 has payer document 123. The bank's refusal comes back as code, a dash, then
            // its text.
            var retorno = EnviaBoleto(4);

            Assert.True(retorno.erro);
            Assert.Equal("4874915 - O CPF/CNPJ do pagador é inválido.", retorno.mensagem);
        }
    }
}
