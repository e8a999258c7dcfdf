using System;
using System.Collections;
using System.Configuration;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TaltaRix;
using Xunit;

namespace Repositorio.Tests.TaltaRix
{
    public class InstaladorTests
    {
        /// <summary>
        /// Instala como o installutil: um InstallContext com os parâmetros e o assemblypath.
        /// </summary>
        private static string[] Instala(string pExe, string pSenha)
        {
            var contexto = new InstallContext();
            contexto.Parameters["DbHost"] = "127.0.0.1";
            contexto.Parameters["DbPort"] = "55432";
            contexto.Parameters["DbName"] = "repositorio";
            contexto.Parameters["DbUser"] = "repositorio";
            if (pSenha != null) contexto.Parameters["DbPass"] = pSenha;
            contexto.Parameters["assemblypath"] = pExe;
            var instalador = new ProjectInstaller { Context = contexto };
            var estado = new Hashtable();
            instalador.Install(estado);
            instalador.Commit(estado);

            return XDocument.Load(pExe + ".config").Descendants("connectionStrings").Elements("add")
                            .Select(e => e.Attribute("name").Value + " " + e.Attribute("connectionString").Value).ToArray();
        }

        [Fact]
        public void InstalacaoGravaConnDBComESemSenha()
        {
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "instala-" + Guid.NewGuid().ToString("N"))).FullName;
            var exe = Path.Combine(pasta, "TaltaRix.exe");
            File.Copy(typeof(ProjectInstaller).Assembly.Location, exe);
            File.WriteAllText(exe + ".config", "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings><add name=\"connDB\" connectionString=\"Host=antigo\" /></connectionStrings></configuration>");

            var comSenha = Instala(exe, "segredo");
            var semSenha = Instala(exe, null);

            Assert.Equal(new[] { "connDB Application Name=TaltaRix;EntityAdminDatabase=repositorio;Database=repositorio;Host=127.0.0.1;Port=55432;Username=repositorio;Password=segredo;CommandTimeout=480;ConnectionIdleLifetime=5;ConnectionPruningInterval=5;" }, comSenha);
            Assert.Equal(new[] { "connDB Application Name=TaltaRix;EntityAdminDatabase=repositorio;Database=repositorio;Host=127.0.0.1;Port=55432;Username=repositorio;CommandTimeout=480;ConnectionIdleLifetime=5;ConnectionPruningInterval=5;" }, semSenha);
        }

        [Fact]
        public void GravarELerConfiguracaoNasDuasSecoes()
        {
            ProjectInstaller.GravarConfiguracao("ChaveTeste", "valor 1", ProjectInstaller.enuSecao.AppSettings);
            ProjectInstaller.GravarConfiguracao("ConexaoTeste", "Host=teste", ProjectInstaller.enuSecao.ConnectionString);
            ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("connectionStrings");

            Assert.Equal("valor 1", ProjectInstaller.LerConfiguracao("ChaveTeste", ProjectInstaller.enuSecao.AppSettings));
            Assert.Equal("Host=teste", ProjectInstaller.LerConfiguracao("ConexaoTeste", ProjectInstaller.enuSecao.ConnectionString));
            Assert.Throws<NullReferenceException>(() => ProjectInstaller.LerConfiguracao("ChaveQueNaoExiste", ProjectInstaller.enuSecao.AppSettings));
        }
    }
}
