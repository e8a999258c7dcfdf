/*
 * Checks Authenticator against rows written straight into the database. login compares the user
 * and password with an aboutjetclass row. validaToken looks up a Base64 token in the company
 * configuration and returns valido together with grupo, empresa and filial. Type 1 accepts only
 * the service token and type 2 only the upload token, and the upload token also resolves the
 * filial whose document matches. Tokens of an inactive company and malformed tokens are refused,
 * and the decoding failure is logged.
 */
using Repositorio.Services.DratevioIWS.Authenticator;
using System;
using System.Text;
using Xunit;

namespace Repositorio.Tests.Services
{
    public class AuthenticatorTests
    {
        /// <summary>
        /// Base64 of the UTF-8 text is the form in which the tokens are stored and passed.
        /// </summary>
        private static string Token(string pTexto)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(pTexto));
        }

        [Fact]
        public void LoginConfereUsuarioESenhaDaIntegracao()
        {
            // on conflict do nothing lets the test run again on the same database.
            Banco.Executar("insert into aboutjetclass values (50, 'usuario-login', 'senha-login') on conflict do nothing");
            var autenticador = new Authenticator();

            Assert.True(autenticador.login("usuario-login", "senha-login"));
            Assert.False(autenticador.login("usuario-login", "errada"));
            Assert.False(autenticador.login("outro", "senha-login"));
        }

        [Fact]
        public void TokenDeServicoEDeUploadDaEmpresaAtiva()
        {
            var servico = Token("50111222000150-servico");
            var upload = Token("50111222000150-upload");
            Banco.Executar(@"insert into empresa values (50, 3, '50111222', 1);
                             insert into dratevioi_empresa_configuracao values (50, 3, @p0, @p1);
                             insert into filial values (50, 3, 9, '50111222000150')", servico, upload);
            var autenticador = new Authenticator();

            // The service token resolves grupo and empresa but leaves filial at 0.
            var tipo1 = autenticador.validaToken(servico, 1);
            Assert.Equal((true, 50, 3, 0), (tipo1.valido, tipo1.grupo, tipo1.empresa, tipo1.filial));
            // The upload token takes filial 9 from the filial row whose document is the full
            // 50111222000150.
            var tipo2 = autenticador.validaToken(upload, 2);
            Assert.Equal((true, 50, 3, 9), (tipo2.valido, tipo2.grupo, tipo2.empresa, tipo2.filial));
            // A token counts only for its own type, and type 3 matches neither token.
            Assert.False(autenticador.validaToken(upload, 1).valido);
            Assert.False(autenticador.validaToken(servico, 3).valido);

            // Sem filial com o CNPJ completo o token de upload vale, sem filial.
            Banco.Executar("delete from filial where grupo = 50");
            // The deleted filial rows are exactly the ones that supplied filial 9 above.
            var semFilial = autenticador.validaToken(upload, 2);
            Assert.Equal((true, 0), (semFilial.valido, semFilial.filial));
        }

        [Fact]
        public void TokenInvalidoOuDeEmpresaInativa()
        {
            var inativa = Token("51111222000150-servico");
            Banco.Executar("insert into empresa values (51, 1, '51111222', 0); insert into dratevioi_empresa_configuracao values (51, 1, @p0, null)", inativa);
            var autenticador = new Authenticator();

            // The empresa row ends in 0 instead of 1, and the token is refused.
            Assert.False(autenticador.validaToken(inativa, 1).valido);
            // Text that is not Base64 is refused, and a logservico row for
            // ProcessarVerificarLicenca mentions Base-64.
            Assert.False(autenticador.validaToken("não é base64!", 1).valido);
            Assert.Equal(1L, Banco.Escalar("select count(*) from logservico where metodo like '%Authenticator.ProcessarVerificarLicenca' and mensagem like '%Base-64%'"));
        }
    }
}
