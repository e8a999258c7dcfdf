using System;
using System.Collections;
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

        /// <summary>
        /// Lê a configuração num domínio novo, que carrega o .config de novo, como um programa que
        /// inicia depois da gravação.
        /// </summary>
        public class Leitor : MarshalByRefObject
        {
            public string Ler(string pChave, ProjectInstaller.enuSecao pSecao)
            {
                return ProjectInstaller.LerConfiguracao(pChave, pSecao);
            }
        }

        [Fact]
        public void GravarELerConfiguracaoNasDuasSecoes()
        {
            var valor = Guid.NewGuid().ToString("N");
            ProjectInstaller.GravarConfiguracao("ChaveTeste", valor, ProjectInstaller.enuSecao.AppSettings);
            ProjectInstaller.GravarConfiguracao("ConexaoTeste", "Host=" + valor, ProjectInstaller.enuSecao.ConnectionString);

            var dominio = AppDomain.CreateDomain("leitura", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var leitor = (Leitor)dominio.CreateInstanceAndUnwrap(typeof(Leitor).Assembly.FullName, typeof(Leitor).FullName);
                Assert.Equal(valor, leitor.Ler("ChaveTeste", ProjectInstaller.enuSecao.AppSettings));
                Assert.Equal("Host=" + valor, leitor.Ler("ConexaoTeste", ProjectInstaller.enuSecao.ConnectionString));
                Assert.Throws<NullReferenceException>(() => leitor.Ler("ChaveQueNaoExiste", ProjectInstaller.enuSecao.AppSettings));
            }
            finally
            {
                AppDomain.Unload(dominio);
            }
        }
    }
}
