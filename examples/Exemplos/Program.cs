using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Types.PelvivioImportaNotaFiscalSimples;
using Repositorio.Services.DratevioIWS.Authenticator;
using System;
using System.Configuration;
using TaltaRix;
using System.IO;
using System.Linq;

namespace Exemplos
{
    /// <summary>
    /// Chamadas das bibliotecas que nenhum programa daqui faz: mono Exemplos.exe COMANDO [ARGUMENTOS].
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            switch (args.FirstOrDefault())
            {
                case "importactf":
                    ImportaCTF();
                    return 0;
                case "configuracao":
                    Configuracao(args[1], args[2]);
                    return 0;
                case "login":
                    Console.WriteLine("login: " + new Authenticator().login(args[1], args[2]));
                    return 0;
                case "token":
                    var token = new Authenticator().validaToken(args[1], int.Parse(args[2]));
                    Console.WriteLine("valido: {0}, grupo: {1}, empresa: {2}, filial: {3}", token.valido, token.grupo, token.empresa, token.filial);
                    return 0;
                default:
                    Console.WriteLine("Comandos: importactf | configuracao CHAVE VALOR | login USUARIO SENHA | token TOKEN TIPO");
                    return 1;
            }
        }

        /// <summary>
        /// Grava a chave no appSettings e como connection string do .config deste programa e lê as duas.
        /// </summary>
        private static void Configuracao(string pChave, string pValor)
        {
            ProjectInstaller.GravarConfiguracao(pChave, pValor, ProjectInstaller.enuSecao.AppSettings);
            ProjectInstaller.GravarConfiguracao(pChave, pValor, ProjectInstaller.enuSecao.ConnectionString);
            ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("connectionStrings");
            Console.WriteLine("appSettings[{0}] = {1}", pChave, ProjectInstaller.LerConfiguracao(pChave, ProjectInstaller.enuSecao.AppSettings));
            Console.WriteLine("connectionStrings[{0}] = {1}", pChave, ProjectInstaller.LerConfiguracao(pChave, ProjectInstaller.enuSecao.ConnectionString));
        }

        /// <summary>
        /// Copia os arquivos das agendas de CTF e cartão frota para o backup e cria o destino.
        /// </summary>
        private static void ImportaCTF()
        {
            new Repositorio.Services.PelvivioImportaNotaFiscalSimples.PelvivioImportaNotaFiscalSimples().ImportaCTF();
            using (var transacao = new Transacao())
            {
                foreach (var agenda in new ediprogramacaoRepositorio(transacao.getContext()).Get(x => x.ativoinativo == 1 &&
                             (x.tipoimportacao == (int)TipoArquivoImportacao.CTF || x.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota)).ToList())
                {
                    var backup = string.IsNullOrEmpty(agenda.diretoriobackup) || !Directory.Exists(agenda.diretoriobackup)
                                     ? "-" : string.Join(", ", Directory.GetFiles(agenda.diretoriobackup).Select(Path.GetFileName));
                    Console.WriteLine("Agenda {0}: backup [{1}], destino {2} {3}", agenda.sequencia, backup, agenda.diretoriodestino,
                                      Directory.Exists(agenda.diretoriodestino) ? "criado" : "ausente");
                }
            }
        }
    }
}
