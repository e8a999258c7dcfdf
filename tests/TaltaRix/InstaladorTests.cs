/*
 * Tests for ProjectInstaller that run installation and configuration writes in a separate
 * AppDomain, which NoDominio creates and then unloads around each call. Isolado derives from
 * MarshalByRefObject, so its methods run inside the new domain and only strings come back. One
 * test copies the TaltaRix assembly into a temp folder with a .config that holds an old connDB
 * entry. It installs twice and checks the rebuilt connection string with and without a password.
 * The other test round-trips values through appSettings and connectionStrings.
 */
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
        /// Roda num domínio à parte: depois de gravar um .config o Mono recarrega a configuração
        /// do domínio, e a do teste fica como está.
        /// </summary>
        public class Isolado : MarshalByRefObject
        {
            /// <summary>
            /// Instala como o installutil: um InstallContext com os parâmetros e o assemblypath.
            /// </summary>
            public string[] Instala(string pExe, string pSenha)
            {
                // DbPass is set only when pSenha is not null. Without it, the written connection
                // string has no Password part.
                var contexto = new InstallContext();
                contexto.Parameters["DbHost"] = "127.0.0.1";
                contexto.Parameters["DbPort"] = "55432";
                contexto.Parameters["DbName"] = "repositorio";
                contexto.Parameters["DbUser"] = "repositorio";
                if (pSenha != null) contexto.Parameters["DbPass"] = pSenha;
                // The result is read back from pExe + ".config", so assemblypath points at the
                // copied exe.
                contexto.Parameters["assemblypath"] = pExe;
                var instalador = new ProjectInstaller { Context = contexto };
                var estado = new Hashtable();
                // Install and Commit share the same state table and run in this order.
                instalador.Install(estado);
                instalador.Commit(estado);

                // Returns each connectionStrings add entry as its name, a space, then its
                // connectionString.
                return XDocument.Load(pExe + ".config").Descendants("connectionStrings").Elements("add")
                                .Select(e => e.Attribute("name").Value + " " + e.Attribute("connectionString").Value).ToArray();
            }

            public string GravaELe(string pChave, string pValor, ProjectInstaller.enuSecao pSecao)
            {
                // Writes and then reads within the same domain, so the read sees the value just
                // written.
                ProjectInstaller.GravarConfiguracao(pChave, pValor, pSecao);
                return ProjectInstaller.LerConfiguracao(pChave, pSecao);
            }
        }

        private static T NoDominio<T>(Func<Isolado, T> pChamada)
        {
            // The new domain reuses the current setup so it can load the test assembly. Unloading
            // in finally discards the domain even when the call throws.
            var dominio = AppDomain.CreateDomain("isolado", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                return pChamada((Isolado)dominio.CreateInstanceAndUnwrap(typeof(Isolado).Assembly.FullName, typeof(Isolado).FullName));
            }
            finally
            {
                AppDomain.Unload(dominio);
            }
        }

        [Fact]
        public void InstalacaoGravaConnDBComESemSenha()
        {
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "instala-" + Guid.NewGuid().ToString("N"))).FullName;
            var exe = Path.Combine(pasta, "TaltaRix.exe");
            // Installing against a copy leaves the test's own configuration file untouched.
            File.Copy(typeof(ProjectInstaller).Assembly.Location, exe);
            // The starting connDB value, Host=antigo, must be replaced in full by each install.
            File.WriteAllText(exe + ".config", "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings><add name=\"connDB\" connectionString=\"Host=antigo\" /></connectionStrings></configuration>");

            var comSenha = NoDominio(i => i.Instala(exe, "segredo"));
            // Each install runs in a fresh domain against the same file, so the second result
            // reflects only the run without a password.
            var semSenha = NoDominio(i => i.Instala(exe, null));

            Assert.Equal(new[] { "connDB Application Name=TaltaRix;EntityAdminDatabase=repositorio;Database=repositorio;Host=127.0.0.1;Port=55432;Username=repositorio;Password=segredo;CommandTimeout=480;ConnectionIdleLifetime=5;ConnectionPruningInterval=5;" }, comSenha);
            Assert.Equal(new[] { "connDB Application Name=TaltaRix;EntityAdminDatabase=repositorio;Database=repositorio;Host=127.0.0.1;Port=55432;Username=repositorio;CommandTimeout=480;ConnectionIdleLifetime=5;ConnectionPruningInterval=5;" }, semSenha);
        }

        [Fact]
        public void GravarELerConfiguracaoNasDuasSecoes()
        {
            var valor = Guid.NewGuid().ToString("N");

            Assert.Equal(valor, NoDominio(i => i.GravaELe("ChaveTeste", valor, ProjectInstaller.enuSecao.AppSettings)));
            Assert.Equal("Host=" + valor, NoDominio(i => i.GravaELe("ConexaoTeste", "Host=" + valor, ProjectInstaller.enuSecao.ConnectionString)));
            // Reading a missing appSettings key is expected to throw NullReferenceException. This
            // call runs in the test's own domain, not in an isolated one.
            Assert.Throws<NullReferenceException>(() => ProjectInstaller.LerConfiguracao("ChaveQueNaoExiste", ProjectInstaller.enuSecao.AppSettings));
        }
    }
}
