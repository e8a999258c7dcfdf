/*
 * Command-line runner that takes the command from the first argument, runs one library call for
 * it, and prints what came back. Most routines then open a Transacao of their own and read back
 * the rows the call touched. Main returns 0 after any known command and 1 after printing the usage
 * text. Each command indexes its arguments directly, so the counts shown in the usage text are
 * required.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.DratevioIWS.PelvivioImportacao.ImportacaoPreFatura.Belnenor;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Types.PelvivioImportaNotaFiscalSimples;
using Repositorio.Services.DratevioIWS;
using Repositorio.Services.DratevioIWS.ApiFinanceiro;
using Repositorio.Services.DratevioIWS.ApiFinanceiro.Cobranca.BancoBrasil;
using Repositorio.Services.DratevioIWS.Authenticator;
using System;
using System.Collections.Generic;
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
            // With no arguments FirstOrDefault gives null, which reaches the default branch,
            // prints the usage text and returns 1.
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
                    // args[2] must be an integer, or int.Parse throws FormatException before
                    // anything is validated.
                    var token = new Authenticator().validaToken(args[1], int.Parse(args[2]));
                    Console.WriteLine("valido: {0}, grupo: {1}, empresa: {2}, filial: {3}", token.valido, token.grupo, token.empresa, token.filial);
                    return 0;
                case "fatura":
                    // Every remaining argument is parsed as an int. RegistraFatura reads indexes 0
                    // to 4, so at least five numbers are needed, and any extra ones are ignored.
                    RegistraFatura(args.Skip(1).Select(int.Parse).ToArray());
                    return 0;
                case "boleto":
                    EnviaBoleto(args.Skip(1).Select(int.Parse).ToArray());
                    return 0;
                case "manifestos":
                    GerarManifestos();
                    return 0;
                case "prefatura":
                    MostraPreFatura(args[1]);
                    return 0;
                default:
                    Console.WriteLine("Comandos: importactf | configuracao CHAVE VALOR | login USUARIO SENHA | token TOKEN TIPO | fatura|boleto G E F U SEQUENCIA | manifestos | prefatura ARQUIVO");
                    return 1;
            }
        }

        /// <summary>
        /// Grava a chave no appSettings e como connection string do .config deste programa e lê as duas.
        /// </summary>
        private static void Configuracao(string pChave, string pValor)
        {
            // The same key and value go to both sections, so the two printed lines can be compared
            // directly.
            ProjectInstaller.GravarConfiguracao(pChave, pValor, ProjectInstaller.enuSecao.AppSettings);
            ProjectInstaller.GravarConfiguracao(pChave, pValor, ProjectInstaller.enuSecao.ConnectionString);
            // Without the refresh, ConfigurationManager keeps serving the sections it cached when
            // the process started, and the reads below would not show what was just written.
            ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("connectionStrings");
            Console.WriteLine("appSettings[{0}] = {1}", pChave, ProjectInstaller.LerConfiguracao(pChave, ProjectInstaller.enuSecao.AppSettings));
            Console.WriteLine("connectionStrings[{0}] = {1}", pChave, ProjectInstaller.LerConfiguracao(pChave, ProjectInstaller.enuSecao.ConnectionString));
        }

        /// <summary>
        /// RegistraFaturaNoBanco das duas classes para a fatura (grupo, empresa, filial, unidade, sequência).
        /// </summary>
        private static void RegistraFatura(int[] pChave)
        {
            // .Result blocks until the task ends. Both classes get the same arguments and run one
            // after the other, so the second call sees whatever the first one left in the
            // database.
            var api = new ApiFinanceiro1(null, "DratevioIWS", "DratevioIWS").RegistraFaturaNoBanco(pChave[0], pChave[1], pChave[2], pChave[3], pChave[4]).Result;
            Console.WriteLine("ApiFinanceiro1: erro {0}, mensagem: {1}", api.erro, api.mensagem);
            var cobranca = new Cobranca1(null, "DratevioIWS", "DratevioIWS").RegistraFaturaNoBanco(pChave[0], pChave[1], pChave[2], pChave[3], pChave[4]).Result;
            Console.WriteLine("Cobranca1: erro {0}, mensagem: {1}", cobranca.erro, cobranca.mensagem);
        }

        /// <summary>
        /// O envio do boleto que vem depois da licença: Transmissao.EnviaBoleto da fatura e da sua conta cedente.
        /// </summary>
        private static void EnviaBoleto(int[] pChave)
        {
            using (var transacao = new Transacao())
            {
                // BuscarFaturaByPK takes the five numbers in the order grupo, empresa, filial,
                // unidade, sequência.
                var fatura = new faturaRepositorio(transacao.getContext()).BuscarFaturaByPK(pChave[0], pChave[1], pChave[2], pChave[3], pChave[4]);
                // The cedente account is found through the invoice's own bank fields.
                // fatura.banco.Value throws InvalidOperationException when the invoice has no
                // bank, and the lines before it assume the invoice was found.
                var cedente = new banco_conta_cedenteRepositorio(transacao.getContext()).BuscarContaCedente(fatura.grupo, fatura.empresa, fatura.banco.Value, fatura.agencia, fatura.conta, fatura.codigocedente, fatura.modalidadecobranca);
                // The invoice, the account and the send all use the same Transacao, so they share
                // one context.
                var retorno = new Transmissao().EnviaBoleto(transacao, fatura, cedente).Result;
                Console.WriteLine("EnviaBoleto: erro {0}, mensagem: {1}", retorno.erro, retorno.mensagem);
            }
        }

        /// <summary>
        /// Gera os manifestos dos pedidos pendentes e mostra, por pedido, a situação e o log; depois os
        /// afretamentos com o valor do vale pedágio.
        /// </summary>
        private static void GerarManifestos()
        {
            // The pending list is read in a separate transaction before the run. This lets the
            // same orders be looked up afterwards, whatever situacao they end with.
            int[] pendentes;
            using (var transacao = new Transacao())
            {
                pendentes = new gerardocumentoautomaticoRepositorio(transacao.getContext()).Get(x => x.situacao == 0).Select(x => x.sequencia).ToArray();
            }
            // Prints the count that GerarManifestosPendentes returns.
            Console.WriteLine("Pedidos rodados: " + new Repositorio.Services.GerarDocumentoAutomatico.GerarDocumentoAutomatico().GerarManifestosPendentes());
            // This is a new Transacao, so its context has loaded nothing before the run and reads
            // what the run left in the database.
            using (var transacao = new Transacao())
            {
                foreach (var sequencia in pendentes)
                {
                    Console.WriteLine("Pedido {0}: situacao {1}", sequencia, new gerardocumentoautomaticoRepositorio(transacao.getContext()).Find(sequencia).situacao);
                    // The log lines are read straight from the context's set, filtered by the
                    // order's sequencia and ordered by id.
                    foreach (var linha in transacao.getContext().Set<gerardocumentoautomatico_log>().Where(x => x.sequencia == sequencia).OrderBy(x => x.id).ToList())
                    {
                        Console.WriteLine("  log severidade {0}: {1}", linha.severidade, linha.mensagem);
                    }
                }
                // Get(x => true) lists every afretamento, not only those from this run.
                foreach (var afretamento in new afretamentoRepositorio(transacao.getContext()).Get(x => true).ToList())
                {
                    Console.WriteLine("Afretamento {0}/{1}/{2}/{3}/{4}/{5}: vale pedágio {6}", afretamento.grupo, afretamento.empresa, afretamento.filial,
                                      afretamento.unidade, afretamento.diferenciadornumero, afretamento.numero, afretamento.valorvalepedagio);
                }
            }
        }

        /// <summary>
        /// Lê o XML da pré-fatura por PreFatura.Deserialize e mostra o cabeçalho e cada item.
        /// </summary>
        private static void MostraPreFatura(string pArquivo)
        {
            var preFatura = PreFatura.Deserialize(File.ReadAllText(pArquivo));
            Console.WriteLine("Pré-fatura {0} de {1:dd/MM/yyyy}, transportadora {2}", preFatura.NumeroPreFatura, preFatura.DataPreFatura, preFatura.CodTranspMatriz);
            // When the XML has no items, Itens is null and the loop prints nothing.
            foreach (var item in preFatura.Itens ?? new List<PreFatura.Item>())
            {
                // A missing Transporte prints an empty freight value, and a null DocFiscalRef list
                // prints nothing after "referenciados:".
                Console.WriteLine("  Documento {0}: frete {1}, referenciados: {2}", item.NumeroDocFiscal, item.Transporte?.ValorFrete,
                                  string.Join(", ", (item.DocFiscalRef ?? new List<PreFatura.DocFiscalRef>()).Select(x => x.Numero + " " + x.ChaveNFeCTe)));
            }
        }

        /// <summary>
        /// Copia os arquivos das agendas de CTF e cartão frota para o backup e cria o destino.
        /// </summary>
        private static void ImportaCTF()
        {
            // The import runs first. The loop below then only reports the backup and destination
            // folders of each active CTF or cartão frota schedule.
            new Repositorio.Services.PelvivioImportaNotaFiscalSimples.PelvivioImportaNotaFiscalSimples().ImportaCTF();
            using (var transacao = new Transacao())
            {
                foreach (var agenda in new ediprogramacaoRepositorio(transacao.getContext()).Get(x => x.ativoinativo == 1 &&
                             (x.tipoimportacao == (int)TipoArquivoImportacao.CTF || x.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota)).ToList())
                {
                    // "-" stands for a backup folder that is unset or does not exist. Otherwise
                    // only the file names, without their paths, are joined.
                    var backup = string.IsNullOrEmpty(agenda.diretoriobackup) || !Directory.Exists(agenda.diretoriobackup)
                                     ? "-" : string.Join(", ", Directory.GetFiles(agenda.diretoriobackup).Select(Path.GetFileName));
                    // Only whether the destination folder now exists is reported, not what it
                    // contains.
                    Console.WriteLine("Agenda {0}: backup [{1}], destino {2} {3}", agenda.sequencia, backup, agenda.diretoriodestino,
                                      Directory.Exists(agenda.diretoriodestino) ? "criado" : "ausente");
                }
            }
        }
    }
}
