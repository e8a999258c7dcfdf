// Substituto do installutil do Windows, que aqui não existe: faz só a parte do hospedeiro.
// Carrega o assembly, cria cada instalador [RunInstaller(true)], dá a ele um InstallContext com os
// parâmetros da linha de comando (/Chave=valor ou Chave=valor) e o assemblypath, e chama Install e
// Commit. Uso: mono InstallUtil.exe CAMINHO.exe [/Chave=valor ...]
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;

namespace InstallUtil
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Uso: InstallUtil.exe CAMINHO.exe [/Chave=valor ...]");
                return 2;
            }
            try
            {
                var caminho = Path.GetFullPath(args[0]);
                var contexto = new InstallContext();
                foreach (var parametro in args.Skip(1).Select(a => a.TrimStart('/', '-').Split(new[] { '=' }, 2)))
                {
                    contexto.Parameters[parametro[0]] = parametro.Length > 1 ? parametro[1] : "";
                }
                contexto.Parameters["assemblypath"] = caminho;
                var instaladores = Assembly.LoadFrom(caminho).GetTypes()
                                           .Where(t => typeof(Installer).IsAssignableFrom(t) && t.GetCustomAttribute<RunInstallerAttribute>()?.RunInstaller == true);
                foreach (var tipo in instaladores)
                {
                    var instalador = (Installer)Activator.CreateInstance(tipo);
                    instalador.Context = contexto;
                    var estado = new Hashtable();
                    instalador.Install(estado);
                    instalador.Commit(estado);
                    Console.WriteLine("Instalado: " + tipo.FullName);
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Falha na instalação: " + e);
                return 1;
            }
        }
    }
}
