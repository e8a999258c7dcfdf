using Newtonsoft.Json;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Status;
using Repositorio.Entidades.Types.PelvivioImportaNotaFiscalSimples;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Repositorio.Services.PelvivioImportaNotaFiscalSimples
{
    public class PelvivioImportaNotaFiscalSimples : Repositorio.Services.PelvivioImportEdi.IImport
    {
        #region Atributes
        public static string tipoImportacao = "CTF";
        #endregion
        #region Constants
        private static string EventoWindowsLog = "PelvivioImportaNotaFiscalSimples";
        private static string EventoWindowsFonte = "ImportaNota";
        #endregion

        #region Fields

        public Repositorio.Services.Maintenance.PelvivioImportaNotaFiscalSimples ParametroSistema = new Maintenance.PelvivioImportaNotaFiscalSimples(EventoWindowsLog, EventoWindowsFonte);

        #region Log
        private LogIncluir log = new LogIncluir(Maintenance.Enums.enuCodigoServico.PelvivioImportaNotaFiscalSImples, EventoWindowsLog, EventoWindowsFonte, null, false, false, false, false, false);
        #endregion
        #endregion

        #region Construção

        public PelvivioImportaNotaFiscalSimples(LogIncluir log)
        {
            this.log = log;
        }

        public PelvivioImportaNotaFiscalSimples()
        {

        }

        #endregion


        public void ImportaCTF()
        {
            Transacao transacao = new Transacao(log.GravaLog);
            var ediProgramacoes = new ediprogramacaoRepositorio(transacao.getContext()).Get(x => x.ativoinativo == 1 &&
                                                                                                     (x.tipoimportacao == (int)TipoArquivoImportacao.CTF ||
                                                                                                      x.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota)).ToList();

            foreach (ediprogramacao agenda in ediProgramacoes)
            {
                try
                {
                    var diretorioOrigem = new DirectoryInfo(agenda.diretorioorigemimportacao);

                    foreach (var file in diretorioOrigem.GetFiles("*.*"))
                    {

                        var origem = Path.Combine(agenda.diretorioorigemimportacao, file.Name);
                        // Incluir Backup
                        if (!string.IsNullOrEmpty(agenda.diretoriobackup))
                        {
                            if (!Directory.Exists(agenda.diretoriobackup)) Directory.CreateDirectory(agenda.diretoriobackup);
                            var diretorioBackup = Path.Combine(agenda.diretoriobackup, file.Name);
                            File.Copy(origem, diretorioBackup, true);
                        }
                        var sr = new StreamReader(origem);
                        sr.Close();
                        if (!Directory.Exists(agenda.diretoriodestino)) Directory.CreateDirectory(agenda.diretoriodestino);
                    }
                }
                catch (Exception e)
                {
                    log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".VerificarNotaPendente", e);
                    transacao.Dispose();
                }
            }
            transacao.Dispose();
        }

        #region Process

        public override IList<Repositorio.Entidades.Repositorios.EdiProgramacao_Log> executeImport(FileInfo file, ediprogramacao agenda)
        {
           

            int quantidadePadrao = 1;
            Transacao transacao = new Transacao(log.GravaLog);
            pre_notafiscalsimples_erroRepositorio erroRepositorio = new pre_notafiscalsimples_erroRepositorio(transacao.getContext());
            var logArquivo = new List<EdiProgramacao_Log>();
            ediprocessadoRepositorio ediprocessadoRepositorio = new ediprocessadoRepositorio(transacao.getContext());
            var preNfRepositorio = new pre_notafiscalsimplesRepositorio(transacao.getContext());
            Boolean JaImportado = false;
            string identificacao = "";
            StreamReader sr = null;

            try
            {
                Edi layoutEdi = null;

                // The parser is chosen by the schedule's EDI code: 2000 and 2010 are the only
                // codes handled. With any other code layoutEdi stays null, the call below throws,
                // and the catch records the failure in the file's log and in the service log.
                if (agenda.codigoedi == 2000)
                {
                    layoutEdi = new Repositorio.Entidades.Repositorios.edi2000();
                }
                else if (agenda.codigoedi == 2010)
                {
                    layoutEdi = new Repositorio.Entidades.Repositorios.edi2010();
                }

                sr = new StreamReader(Path.Combine(file.DirectoryName, file.Name));

                // The interchange identification read from the file header is the key for
                // whole-file duplicate detection. A file whose identification is already in
                // ediprocessado is logged as already imported and none of its notes are staged.
                identificacao = layoutEdi.retornoIdentificacaoIntercambio(sr);
                if (identificacao != null && ediprocessadoRepositorio.ediImportado(identificacao))
                {
                    logArquivo.Add(new Repositorio.Entidades.Repositorios.EdiProgramacao_Log(agenda.sequencia, "Arquivo: " + file.Name + " já importado"));
                    JaImportado = true;
                }

                // Missing unit, company or supplier parameters do not stop the import. Each one
                // records an error and sets status 3, and every note in the file is still staged
                // with that status so it can be corrected and reprocessed.
                if (!JaImportado)
                {
                    int status = (int)enuStatusPreNotaFiscalSimples.AptoProcessamento;
                    var unidadeParametro = new unidade_parametroRepositorio(transacao.getContext()).Find(new object[] { agenda.grupo, agenda.empresa, agenda.filial, agenda.unidade, (int)Repositorio.Entidades.Helpers.enuTipoDocumento.SimplesNacional });

                    if (unidadeParametro == null)
                    {
                        // This error draws a fresh value from the staging sequence only to have an
                        // id to attach it to. That id belongs to no staged note, and so is each of
                        // the next two file-level errors.
                        erroRepositorio.insereErro("Parametros da unidade não definido para a GEFU: " + agenda.grupo.ToString() + "/" + agenda.empresa.ToString() + "/" + agenda.filial.ToString() + "/" + agenda.unidade.ToString(), (int)preNfRepositorio.NextVal("pre_notafiscalsimples_seq"), 1, 99);
                        status = (int)enuStatusPreNotaFiscalSimples.Erro;
                    }
                    var parametroEmpresa = new empresa_parametroRepositorio(transacao.getContext()).Find(new object[] { agenda.grupo, agenda.empresa, (int)Repositorio.Entidades.Helpers.enuTipoDocumento.SimplesNacional });

                    if (parametroEmpresa == null)
                    {
                        erroRepositorio.insereErro("Parametros da empresa não informados para o GE: " + agenda.grupo.ToString() + "/" + agenda.empresa.ToString(), (int)preNfRepositorio.NextVal("pre_notafiscalsimples_seq"), 1, 99);
                        status = (int)enuStatusPreNotaFiscalSimples.Erro;
                    }
                    var parametroVinculado = new cadastro_vinculo_parametrotipodocumentoRepositorio(transacao.getContext()).Find(new object[] { agenda.grupo, agenda.empresa, agenda.cnpjcpfcodigo, (int)Repositorio.Entidades.Helpers.enuTipoCadastro.Fornecedor, (int)Repositorio.Entidades.Helpers.enuTipoDocumento.SimplesNacional });
                    if (parametroVinculado == null)
                    {
                        erroRepositorio.insereErro("Parametros por tipo de documento não definidos para o CNPJ: " + agenda.cnpjcpfcodigo, (int)preNfRepositorio.NextVal("pre_notafiscalsimples_seq"), 1, 99);
                        status = (int)enuStatusPreNotaFiscalSimples.Erro;
                    }

                    // Each note starts from the file's status, so a note's own error does not
                    // reach the notes after it.
                    int statusArquivo = status;
                    foreach (var preNf in layoutEdi.trataArquivo(sr).ToList())
                    {
                        status = statusArquivo;
                        // For fleet-card (toll) files the supplier is the schedule's CNPJ, not the
                        // one in the file. The same rule is used for the duplicate check below, so
                        // the two checks agree. Number, issue date and vehicle complete the key.
                        if (!preNfRepositorio.verificaNotaImportada((agenda.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota ? agenda.cnpjcpfcodigo : preNf.fornecedor), preNf.numero, preNf.dtemissao, preNf.veiculo))
                        {
                            // The id is taken before validation so that per-note errors can
                            // reference it. It becomes preNf.id further down, so errors and the
                            // staged note share it.
                            var idPre = (int)preNfRepositorio.NextVal("pre_notafiscalsimples_seq");
                            pre_notafiscalsimples_itemRepositorio preNfItemRepositorio = new pre_notafiscalsimples_itemRepositorio(transacao.getContext());
                            pre_notafiscalsimples_item preNfItem = new pre_notafiscalsimples_item();
                            tipoveiculo_centrocustoRepositorio tipoVeiculoCentroCustoRepositorio = new tipoveiculo_centrocustoRepositorio(transacao.getContext());
                            manifestoRepositorio manifestoRepositorio = new manifestoRepositorio(transacao.getContext());
                            veiculo_motoristaRepositorio veiculoMotoristaRepositorio = new veiculo_motoristaRepositorio(transacao.getContext());
                            produto_clifor_fornecedorRepositorio produtoCliForFornecedorRepositorio = new produto_clifor_fornecedorRepositorio(transacao.getContext());
                            tipoveiculo_centrocusto tipoveiculoCentroCusto = null;
                            produto produtoImportacao = null;
                            var notaFiscalEntradaRepositorio = new notafiscalentradaRepositorio(transacao.getContext());

                            // CHECA DUPLICIDADE DE NOTAS SIMPLIFICADAS DE ENTRADA
                            var checarDuplicidade = new empresa_configuracaoRepositorio(transacao.getContext()).Get(x => x.grupo == agenda.grupo && x.empresa == agenda.empresa).Select(x => x.checarduplicidadenotafiscalentrada).FirstOrDefault();
                            // It defaults to true, which means "no conflict". Setting 2 checks
                            // supplier, number and issue date, setting 3 checks supplier and
                            // number only, and any other value skips the check. A false result
                            // means the note already exists as a normal entry invoice.
                            var naoCadastrada = true;
                            if (checarDuplicidade == 2)
                                naoCadastrada = notaFiscalEntradaRepositorio.checarDuplicidadeNotaSimples(agenda.grupo, agenda.empresa, agenda.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota ? agenda.cnpjcpfcodigo : preNf.fornecedor, preNf.numero.Value, preNf.dtemissao);
                            if (checarDuplicidade == 3)
                                naoCadastrada = notaFiscalEntradaRepositorio.checarDuplicidadeNotaSimples(agenda.grupo, agenda.empresa, agenda.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota ? agenda.cnpjcpfcodigo : preNf.fornecedor, preNf.numero.Value);

                            if (!naoCadastrada)
                            {
                                erroRepositorio.insereErro("Nota fiscal de entrada simplificada do Fornecedor: " + (agenda.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota ? agenda.cnpjcpfcodigo : preNf.fornecedor) + " e Número: " + preNf.numero + " já cadastrada em nota fiscal de entrada normal.", idPre, 1, 99);
                                status = (int)enuStatusPreNotaFiscalSimples.Erro;
                            }

                            // VALIDACOES DE CAMPOS OBRIGATORIOS
                            if (agenda.tipoimportacao == (int)TipoArquivoImportacao.CTF)
                            {
                                if (preNf.fornecedor == null)
                                {
                                    erroRepositorio.insereErro("Fornecedor não localizado no arquivo ", idPre, 1, 99);
                                    status = (int)enuStatusPreNotaFiscalSimples.Erro;
                                }
                                else
                                {
                                    // The supplier is looked up after trimming, because file
                                    // fields may carry padding. The stored value is trimmed the
                                    // same way further down.
                                    if (new cadastroRepositorio(transacao.getContext()).Find(preNf.fornecedor.Trim()) == null)
                                    {
                                        erroRepositorio.insereErro("Fornecedor: " + preNf.fornecedor + " não cadastrado ", idPre, 1, 99);
                                        status = (int)enuStatusPreNotaFiscalSimples.Erro;
                                    }
                                }
                            }

                            if (unidadeParametro != null)
                            {
                                // The unit supplies the payment condition and the numbering
                                // differentiator. The differentiator is later copied onto the
                                // item, so both always share it.
                                preNf.condicaopagamento = unidadeParametro.condicaopagamento;
                                preNf.diferenciadorsequencia = unidadeParametro.diferenciadornumeropadrao;
                            }

                            if (parametroVinculado != null)
                            {
                                preNf.formapagamento = parametroVinculado.formapagamento1;

                                // valores padroes internos
                                if (agenda.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota)
                                {
                                    preNfItem.produto = parametroVinculado.produtopadraoimportacaopedagio;
                                    preNfItem.grupoproduto = parametroVinculado.grupoprodutopadraoimportacaopedagio;
                                    preNfItem.subgrupoproduto = parametroVinculado.subgrupoprodutopadraoimportacaopedagio;
                                    preNfItem.basepara = parametroVinculado.baseparaimportacaopedagio;
                                    preNfItem.reduzido = parametroVinculado.reduzidoimportacaopedagio;
                                }
                            }

                            var veiculo = new veiculoRepositorio(transacao.getContext()).Find(preNf.veiculo);

                            // A vehicle code the file gives but that is not registered records an
                            // error on the note, and the vehicle fields below are left empty.
                            if (preNf.fornecedor == null)
                            {
                                erroRepositorio.insereErro("Fornecedor não localizado no arquivo ", idPre, 1, 99);
                                status = (int)enuStatusPreNotaFiscalSimples.Erro;
                            }
                            else if (veiculo == null)
                            {
                                erroRepositorio.insereErro("Veículo: " + preNf.veiculo + " não cadastrado ", idPre, 1, 99);
                                status = (int)enuStatusPreNotaFiscalSimples.Erro;
                            }
                            else
                            {
                                tipoveiculoCentroCusto = tipoVeiculoCentroCustoRepositorio.Get(x => x.tipoveiculo == veiculo.tipoveiculo && x.empresalocado == veiculo.empresalocado && x.filiallocado == veiculo.filiallocado && x.unidadelocado == veiculo.unidadelocado).FirstOrDefault();

                                string motorista = "";

                                // The driver comes from the vehicle/driver link or from the
                                // loading manifest for the issue date, depending on the company
                                // setting. Any other setting leaves an empty driver, and
                                // processing later rejects a note with an empty driver.
                                if (parametroEmpresa != null)
                                {
                                    if (parametroEmpresa.buscarmotorista == (int)Repositorio.Entidades.Helpers.enuBuscarMotorista.FrotaEquipamento)
                                    {
                                        motorista = veiculoMotoristaRepositorio.buscaMotorista(transacao, agenda.grupo, agenda.empresa, preNf.veiculo);

                                    }
                                    else if (parametroEmpresa.buscarmotorista == (int)Repositorio.Entidades.Helpers.enuBuscarMotorista.ManifestoCarregamento)
                                    {
                                        motorista = manifestoRepositorio.buscarMotorista(agenda.grupo, agenda.empresa, preNf.veiculo, preNf.dtemissao);
                                    }
                                }
                                preNf.motorista = motorista;
                                preNf.tipofrota = veiculo.tipofrota;
                                preNf.empresalocado = veiculo.empresalocado;
                                preNf.filiallocado = veiculo.filiallocado;
                                preNf.unidadelocado = veiculo.unidadelocado;
                                preNf.cnpjcpfcodigoveiculo = veiculo.proprietario;
                                preNf.filialproprietaria = veiculo.filial;
                            }

                            // The cost centre can come from the vehicle, from the vehicle type, or
                            // from the supplier's toll parameter. It stays null when there are no
                            // company parameters.
                            int? centrocustoUtilizarArquivo = null;
                            // VERIFICAR O CENTRO DE CUSTO PADRAO
                            if (parametroEmpresa != null)
                            {

                                if (parametroEmpresa.utilizarcentrocustoedictf == (int)TipoParametroCentroCustoUtilizarEDICTF.Veiculo) //VEICULO
                                {
                                    centrocustoUtilizarArquivo = veiculo?.centrocusto;
                                }
                                else
                                if (parametroEmpresa.utilizarcentrocustoedictf == (int)TipoParametroCentroCustoUtilizarEDICTF.TipoVeiculo)//TIPO VEICULO
                                {
                                    centrocustoUtilizarArquivo = tipoveiculoCentroCusto?.centrocusto;
                                }
                                else //PARAMETROS IMPORTACAO
                                {
                                    centrocustoUtilizarArquivo = parametroVinculado?.centrocustoimportacaopedagio;
                                }
                            }

                            // SE FOR PEDAGIO PEGO OS DADOS DEFINIDOS PARA O PEDAGIO
                            if (agenda.tipoimportacao == (int)TipoArquivoImportacao.CartaoFrota)
                            {
                                if (parametroVinculado != null)
                                {
                                    if (!string.IsNullOrEmpty(Convert.ToString(parametroVinculado.produtopadraoimportacaopedagio)))
                                    {
                                        produtoImportacao = new produtoRepositorio(transacao.getContext()).Find(agenda.grupo, agenda.empresa, parametroVinculado.produtopadraoimportacaopedagio);
                                        preNfItem.tipocombustivel = produtoImportacao != null ? produtoImportacao.tipocombustivel : 0;
                                    }
                                    else
                                    {
                                        erroRepositorio.insereErro("Produto padrão da importação de pedágio não informado", idPre, 1, 99);
                                        status = (int)enuStatusPreNotaFiscalSimples.Erro;
                                    }
                                }
                            }
                            else
                            {
                                if (agenda.tipoimportacao == (int)TipoArquivoImportacao.CTF)
                                {
                                    // For fuel files the item product is found by mapping the
                                    // file's fuel type to a product for this supplier. A missing
                                    // mapping records an error and leaves the groups and account
                                    // empty.
                                    preNfItem.produto = produtoCliForFornecedorRepositorio.buscaProdutoPorProdutoOrigem(agenda.grupo, agenda.empresa, preNf.tipocombustivel, agenda.cnpjcpfcodigo);
                                    if(preNfItem.produto != null)
                                    {
                                        RetornoBuscaProduto dadosProdutoPadrao = new produto_agrupamentoRepositorio(transacao.getContext()).buscaDadosProduto(agenda.grupo, agenda.empresa, preNfItem.produto);
                                        if (dadosProdutoPadrao != null)
                                        {
                                            preNfItem.grupoproduto = dadosProdutoPadrao.grupoproduto;
                                            preNfItem.subgrupoproduto = dadosProdutoPadrao.subgruproduto;
                                            preNfItem.reduzido = dadosProdutoPadrao.reduzido;
                                            // The cost centre set here stays when
                                            // centrocustoUtilizarArquivo is null.
                                            preNfItem.centrocusto = (centrocustoUtilizarArquivo == null) ? dadosProdutoPadrao.centrocusto : centrocustoUtilizarArquivo;
                                            preNfItem.basepara = dadosProdutoPadrao.basepara;
                                        }
                                    }
                                    else
                                    {
                                        erroRepositorio.insereErro("Produto padrão da importação não informado", idPre, 1, 99);
                                        status = (int)enuStatusPreNotaFiscalSimples.Erro;
                                    }
                                }
                            }

                            // VALORES GERAIS
                            preNf.grupo = agenda.grupo;
                            preNf.empresa = agenda.empresa;
                            preNf.filial = agenda.filial;
                            preNf.unidade = agenda.unidade;
                            preNf.id = idPre;
                            // The value goes through a string round trip to drop sub-second
                            // precision. dtentrada below is cut to the date in the same way.
                            preNf.dtinc = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                            preNf.tipodocumento = ((int)Repositorio.Entidades.Helpers.enuTipoDocumento.SimplesNacional);
                            preNf.codigousuario = agenda.usuarioimportacao;
                            preNf.usuarioemissor = agenda.usuarioimportacao;
                            preNf.semaforo = (int)Semaforo.NaoCalculado;
                            // The supplier is stored trimmed, with the schedule CNPJ as fallback.
                            // This must run after the checks above, which rely on the raw value
                            // being null.
                            preNf.fornecedor = preNf.fornecedor != null ? preNf.fornecedor.Trim() : agenda.cnpjcpfcodigo;
                            preNf.dtentrada = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                            preNf.valorapagar = preNf.valortotal;
                            preNf.moedautilizada = 1;
                            preNf.valordesconto = 0;
                            preNf.status = status;
                            // A zero or missing fuel quantity becomes 1 (quantidadePadrao), so the
                            // item always has a positive quantity. Example: a toll of 12.50 with no
                            // quantity is stored as quantity 1.
                            preNf.quantidadetotalcombustivel = preNf.quantidadetotalcombustivel > 0 ? preNf.quantidadetotalcombustivel : quantidadePadrao;

                            preNfRepositorio.Adicionar(preNf);
                            // The header is saved before the item because the item references it
                            // through idnota.
                            preNfRepositorio.SaveAll();

                            // VALORES DO ITEM

                            preNfItem.grupo = preNf.grupo;
                            preNfItem.empresa = preNf.empresa;
                            preNfItem.filial = preNf.filial;
                            preNfItem.unidade = preNf.unidade;
                            preNfItem.diferenciadorsequencia = preNf.diferenciadorsequencia;
                            preNfItem.sequenciaitem = 1;
                            preNfItem.dtinc = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                            preNfItem.idnota = preNf.id;
                            preNfItem.centrocusto = centrocustoUtilizarArquivo ?? preNfItem.centrocusto;
                            preNfItem.complementodescricaoproduto = preNf.complementodescricaoproduto;
                            preNfItem.quantidade = preNf.quantidadetotalcombustivel > 0 ? preNf.quantidadetotalcombustivel : quantidadePadrao;
                            // A missing unit price falls back to the total. With quantity 1 this
                            // keeps quantity × price equal to the total.
                            preNfItem.valorunitario = preNf.valorunitario == 0 ? preNf.valortotal : preNf.valorunitario;
                            preNfItem.valortotal = preNf.valortotal;
                            preNfItem.valordesconto = 0;

                            preNfItemRepositorio.Adicionar(preNfItem);

                            preNfItemRepositorio.SaveAll();
                        }
                        else
                        {
                            logArquivo.Add(new EdiProgramacao_Log(agenda.sequencia, "Nota número: " + preNf.numero.ToString() +
                                                                              " Fornecedor: " + agenda.cnpjcpfcodigo +
                                                                              " Placa :" + preNf.veiculo + 
                                                                              " Data de emissão" + preNf.dtemissao + " já importada" ));                                        
                        }
                    }

                    // Arquivo lido até o fim: a identificação do intercâmbio fica em ediprocessado.
                    if (identificacao != null) ediprocessadoRepositorio.gravaImportado(identificacao);

                }

                sr.Close();
            }
            catch (Exception e)
            {
                sr?.Close();
                logArquivo.Add(new EdiProgramacao_Log(agenda.sequencia, "Arquivo: " + file.Name + " não importado: " + e.Message));
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".executeImport", e);
            }
            transacao.Dispose();

            this.OnComplete(file, agenda, logArquivo);
            return logArquivo;
        }
        #endregion

        public override void executeProcessing(ediprogramacao ediProgramacao)
        {
            var pre_notafiscalsimplesRep = new pre_notafiscalsimplesRepositorio(log.GravaLog);
            // Notes are processed oldest first by inclusion time, so that odometer and pump-marker
            // calculations see earlier fills first.
            var lstPreNotaFiscalSimples = pre_notafiscalsimplesRep.Get(x => x.status == (int)enuStatusPreNotaFiscalSimples.AptoProcessamento).OrderBy(x => x.dtinc).ToList();

            foreach (var preNotaFiscalSimples in lstPreNotaFiscalSimples)
            {
                try
                {
                    // Each note is processed in its own transactions. A failure is logged and the
                    // loop moves on to the next note.
                    processaNotaSimples(preNotaFiscalSimples, ediProgramacao);
                }
                catch (Exception e)
                {
                    log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ExecuteProcessing", e);
                }
            }
        }

        public void processaNotaSimples(pre_notafiscalsimples prenota, ediprogramacao ediProgramacao)
        {
            // Two transactions are used. transacao holds the validations, errors, payables and
            // odometer work. transacaoNota holds the fiscal note header and items. Both are rolled
            // back or committed together along every path below.
            var transacao = new Transacao(log.GravaLog);
            var transacaoNota = new Transacao(log.GravaLog);
            var preNotaRepositorio = new pre_notafiscalsimplesRepositorio(transacao.getContext());
            List<string> listaMsgsErro = new List<string>();
            try
            {
                bool valorizarItem = false;
                var erroRepositorio = new pre_notafiscalsimples_erroRepositorio(transacao.getContext());
                transacao.Begin();
                // Errors from the previous attempt are cleared first, so after this run only the
                // current errors remain.
                erroRepositorio.excluiErro(prenota.id);
                var veiculo = new veiculoRepositorio(transacao.getContext()).Find(prenota.veiculo);

                if (veiculo == null)
                {
                    listaMsgsErro.Add("Veículo não cadastrado. ");
                }

                var parametroEmpresa = new empresa_parametroRepositorio(transacao.getContext()).Find(prenota.grupo, prenota.empresa, prenota.tipodocumento);

                if (parametroEmpresa == null)
                {
                    listaMsgsErro.Add("Parâmetros da empresa não definidos. ");
                }


                var unidadeParametro = new unidade_parametroRepositorio(transacao.getContext()).Find(prenota.grupo, prenota.empresa, prenota.filial, prenota.unidade, prenota.tipodocumento);

                if (unidadeParametro == null)
                {
                    listaMsgsErro.Add("Parâmetros da unidade não definidos. ");
                }

                var parametroVinculadoTipoDoc = new cadastro_vinculo_parametrotipodocumentoRepositorio(transacao.getContext()).Find(prenota.grupo, prenota.empresa, ediProgramacao.cnpjcpfcodigo, (int)Repositorio.Entidades.Helpers.enuTipoCadastro.Fornecedor, (int)Repositorio.Entidades.Helpers.enuTipoDocumento.SimplesNacional);

                if (parametroVinculadoTipoDoc == null)
                {
                    listaMsgsErro.Add("Parâmetros do cadastro por tipo de documento não definidos. ");
                }

                cadastro_vinculo_parametro parametroVinculado = new cadastro_vinculo_parametroRepositorio(transacao.getContext()).Find(prenota.grupo, prenota.empresa, ediProgramacao.cnpjcpfcodigo, (int)Repositorio.Entidades.Helpers.enuTipoCadastro.Fornecedor);

                if (parametroVinculado == null)
                {
                    listaMsgsErro.Add("Parâmetros do cadastro por tipo de documento não definidos. ");
                }

                if (string.IsNullOrEmpty(prenota.motorista))
                {
                    listaMsgsErro.Add("Motorista não definido. ");
                }

                // This loop returns on its first message, so one error is logged and the rest are
                // dropped. Its purpose is to act as "any errors → roll back and stop".
                foreach (var msg in listaMsgsErro)
                {
                    gravarLogRetorno(transacao, msg, Convert.ToInt32(prenota.id));
                    transacao.Rollback();
                    return;
                }

                notafiscalsimples notaFiscalType = null;
                notafiscalsimples_item notaItemType = null;
                var notaFiscalTypeRepositorio = new notafiscasimplesRepositorio(transacao.getContext());
                // Only internal-fuelling and CTF document types get a concrete note type. For any
                // other type notaFiscalType stays null, the next line throws, and the outer catch
                // only logs it.
                if (prenota.tipodocumento == (int)Repositorio.Entidades.Helpers.enuTipoDocumento.AbastecimentoInterno)
                {
                    notaFiscalType = new AbastecimentoInterno();
                }
                else if (prenota.tipodocumento == (int)Repositorio.Entidades.Helpers.enuTipoDocumento.CTF)
                {
                    notaFiscalType = new Ctf();
                }

                if (prenota.tipodocumento == (int)Repositorio.Entidades.Helpers.enuTipoDocumento.AbastecimentoInterno)
                {
                    notaItemType = new AbastecimentoInterno_Item();
                }
                else if (prenota.tipodocumento == (int)Repositorio.Entidades.Helpers.enuTipoDocumento.CTF)
                {
                    notaItemType = new Ctf_Item();
                }

                notaFiscalType = notaFiscalType.TransformaPreNotaEmNotaFiscalSimples(notaFiscalType, prenota);
                notaFiscalType.sequencia = notaFiscalTypeRepositorio.buscaProximaSequencia(prenota);
                // The issue date is cut to the date so that marker and odometer lookups compare by
                // day.
                prenota.dtemissao = Convert.ToDateTime(prenota.dtemissao.ToString("yyyy-MM-dd"));
                fnc_busca_marcador_veiculo marcador = null;
                fnc_calcula_notaFiscalsimplesinterna calculaNotaInterna = null;
                fnc_calcula_notafiscalsimplesexterna calculaNotaExterna = null;

                try
                {
                    fnc_verifica_bloqueio_contabilidade bloqueioContabilidade = preNotaRepositorio.verificaBloqueioContabilidade(transacao,
                                                                                                                                prenota);
                    // The flag holds "S" when the period is locked and the user has no override.
                    // Its message becomes the note's error.
                    if (bloqueioContabilidade.UsuarioPossuiAcessoEspecialDocumentoParaAlterarIgnorandoBloqueioContabilidade == "S")
                    {
                        gravarLogRetorno(transacao, bloqueioContabilidade.mensagem, Convert.ToInt32(prenota.id));
                        transacao.Rollback();
                        return;
                    }

                    preNotaRepositorio.buscaCavalo(transacao, prenota);
                    // The marker depends on the vehicle's tractor unit found just before, and the
                    // difference calculation uses the marker, so these three calls must stay in
                    // this order.
                    marcador = preNotaRepositorio.buscaMarcadorVeiculo(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia);
                    preNotaRepositorio.calculaDiferenca(transacao, prenota, marcador);
                }
                catch (Exception e)
                {

                    // The database message comes in InnerException; another exception gives its own.
                    gravarLogRetorno(transacao, e.InnerException?.Message ?? e.Message, Convert.ToInt32(prenota.id));
                    transacao.Rollback();
                    return;
                }

                // The default-currency rate is applied to the item values only when the note has a
                // unit price. Setting values other than "with discount" and "without discount"
                // leave the item values uncalculated.
                decimal taxa = new moeda_cambioRepositorio(transacao.getContext()).buscaValorAtualMoedaPadrao();
                if (prenota.valorunitario.HasValue)
                {
                    if (parametroEmpresa.valorutilizaredictf == (int)TipoValorEdiCtf.SemDesconto)
                    {
                        notaItemType = notaItemType.calculaValoresSemDesconto(prenota, notaItemType, notaFiscalType, taxa);
                    }
                    else if (parametroEmpresa.valorutilizaredictf == (int)TipoValorEdiCtf.ComDesconto)
                    {
                        notaItemType = notaItemType.calculaValoresComDesconto(prenota, notaItemType, taxa);
                    }
                }

                using (notafiscasimplesRepositorio repositorio = new notafiscasimplesRepositorio(transacaoNota.getContext()))
                {
                    transacaoNota.Begin();
                    try {

                        repositorio.Adicionar(notaFiscalType);
                        // The header is saved in the second transaction before any item, so the
                        // items can reference its sequence.
                        repositorio.SaveAll();
                       
                    }
                    catch (Exception e)
                    {

                        gravarLogRetorno(transacaoNota, e.InnerException?.InnerException?.Message ?? e.Message, Convert.ToInt32(prenota.id));
                        transacaoNota.Rollback();
                        transacao.Rollback();
                        return;
                    }
                }


                try
                {
                    using (var preItemRepositorio = new pre_notafiscalsimples_itemRepositorio(transacao.getContext()))
                    {
                        foreach (var preItem in preItemRepositorio.Get(x => x.idnota == prenota.id).ToList())
                        {

                            var centrosHabilitados = new planoconta_habilitado_centrocustoRepositorio(transacao.getContext()).Get(x => x.grupo == preItem.grupo && x.empresa == preItem.empresa && x.reduzido == preItem.reduzido && x.centrocusto == preItem.centrocusto).ToList();
                            if (centrosHabilitados.Count() == 0)
                            {
                                listaMsgsErro.Add("Centro de Custo " + preItem.centrocusto + " não habilitado para o Reduzido ");
                            }
                            if (String.IsNullOrEmpty(preItem.reduzido.ToString()))
                            {
                                listaMsgsErro.Add("Reduzido não definido.");
                            }
                            else if (String.IsNullOrEmpty(preItem.centrocusto.ToString()))
                            {
                                listaMsgsErro.Add("Centro de Custo não definido.");
                            }

                            // These errors are only recorded, once each. The item is still
                            // inserted.
                            foreach (var msg in listaMsgsErro)
                            {
                                gravarLogRetorno(transacao, msg, Convert.ToInt32(prenota.id));
                            }
                            listaMsgsErro.Clear();

                            notaItemType = notaItemType.TransformaPreItemEmNotaFiscalSimplesItem(notaItemType, preItem, prenota);
                            notaItemType = notaItemType.buscaSequencia(notaItemType, notaFiscalType);
                            notaItemType = notaItemType.atribuiValoresPadrao(notaItemType);
                            notaItemType = notaItemType.atribuiValoresCadVinParamTipDoc(notaItemType, parametroVinculadoTipoDoc);

                            try
                            {
                                using (notafiscalsimples_itemRepositorio repositorioItem = new notafiscalsimples_itemRepositorio(transacaoNota.getContext()))
                                {

                                    repositorioItem.Adicionar(notaItemType);
                                    repositorioItem.SaveAll();
                                }

                                // Pump marker, tyre movement and the internal/external
                                // calculations run per item in the first transaction. A failure
                                // skips only this item, and its insert in the second transaction
                                // is undone.
                                preNotaRepositorio.verificaMarcacaoBomba(transacao, prenota, preItem.bombacombustivel);
                                preNotaRepositorio.atualizaMovimentoPneu(transacao, prenota, veiculo, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia, preItem);
                                calculaNotaInterna = preNotaRepositorio.calculaNotaSimplesInterna(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia, veiculo.mediaconsumofabrica, notaFiscalType.marcador);
                                calculaNotaExterna = preNotaRepositorio.calculaNotaSimplesExterna(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia, veiculo.mediaconsumofabrica, notaFiscalType.marcador);

                            }
                            catch (Exception e)
                            {
                                using (notafiscalsimples_itemRepositorio repositorioItem = new notafiscalsimples_itemRepositorio(transacaoNota.getContext()))
                                {
                                    repositorioItem.Excluir(notaItemType);
                                    repositorioItem.SaveAll();
                                }
                                gravarLogRetorno(transacao, string.IsNullOrEmpty(e.InnerException?.Message) ? e.Message : e.InnerException.Message, Convert.ToInt32(prenota.id));
                                continue;
                            }

                            using (notafiscasimplesRepositorio repositorioPai = new notafiscasimplesRepositorio(transacaoNota.getContext()))
                            {
                                var cabecalho = repositorioPai.Find(notaFiscalType.grupo, notaFiscalType.empresa, notaFiscalType.filial, notaFiscalType.unidade, notaFiscalType.diferenciadorsequencia, notaFiscalType.sequencia);
                                // The header is reloaded and updated with the totals computed for
                                // this item. With several items, each pass overwrites it with the
                                // latest calculation.
                                notafiscalsimples cabecalhoFind = new notafiscasimplesRepositorio(transacao.getContext()).atualizaValoresAposInsercao(cabecalho, calculaNotaInterna, calculaNotaExterna);
                                repositorioPai.Atualizar(cabecalhoFind);
                                repositorioPai.SaveAll();
                            }

                            valorizarItem = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    gravarLogRetorno(transacao, e.InnerException?.Message ?? e.Message, Convert.ToInt32(prenota.id));
                }

                // valorizarItem is true only if at least one item completed fully. Otherwise both
                // transactions are undone and the note keeps whatever error status
                // gravarLogRetorno set.
                if (!valorizarItem)
                {
                    transacao.Rollback();
                    transacaoNota.Rollback();
                    return;
                }

                 // Payables are generated before the odometer check, so that a mileage block can
                 // roll them back along with the rest.
                 preNotaRepositorio.geraContaAPagar(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia, parametroEmpresa.reduzido1, parametroVinculado, parametroVinculadoTipoDoc, parametroEmpresa);

                try
                {
                    fnc_bloqueiokm_maior bloqueiaKmMaior = preNotaRepositorio.bloqueiaKmMaior(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia, notaFiscalType.marcador);

                    // A non-empty message means the reading exceeds the allowed mileage. The error
                    // is written outside transacao, so it stays after the rollback.
                    if (!string.IsNullOrEmpty(bloqueiaKmMaior.mensagem))
                    {
                        gravarLogRetorno(transacao, bloqueiaKmMaior.mensagem, Convert.ToInt32(prenota.id));
                        transacao.Rollback();
                        transacaoNota.Rollback();
                        return;
                    }
                }
                catch (Exception e)
                {
                    gravarLogRetorno(transacao, e.InnerException?.Message ?? e.Message, Convert.ToInt32(prenota.id));
                    transacaoNota.Rollback();
                    transacao.Rollback();
                    return;
                }

                try {
                    // Odometer recalculation, traffic-light status change and final processing
                    // depend on each other's results, so they must run in this order.
                    preNotaRepositorio.recalculaHodometro(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia);
                    preNotaRepositorio.trocaSemaforo(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia);
                    preNotaRepositorio.fncProcessaNota(transacao, prenota, unidadeParametro.diferenciadornumeropadrao, notaFiscalType.sequencia);
                }
                catch (Exception e)
                {

                    gravarLogRetorno(transacao, e.InnerException?.Message ?? e.Message, Convert.ToInt32(prenota.id));
                    transacao.Rollback();
                    transacaoNota.Rollback();
                    return;
               }

                using (pre_notafiscalsimplesRepositorio repositorio = new pre_notafiscalsimplesRepositorio(transacao.getContext()))
                {
                    repositorio.atualizaProcessada(prenota.id, (int)enuStatusPreNotaFiscalSimples.Processada);
                }

                // The two commits are not atomic. If the second fails after the first succeeds,
                // payables and odometer updates exist without a committed fiscal note.
                transacao.Commit();
                transacaoNota.Commit();
                transacaoNota.Dispose();
            }
            catch (Exception e)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".VerificarNotaPendente", e);
            }
            finally
            {
                transacao.Dispose();
                transacaoNota.Dispose();
            }
        }


        /// <summary>
        /// Errors are written through their own repositories and not through the transaction passed
        /// in. They survive the rollback that follows each call, and the note is marked as Erro.
        /// The database exception prefix is stripped from the message.
        /// </summary>
        public void gravarLogRetorno(Transacao transacao, string mensagem, int id)
        {
            try
            { 
                new pre_notafiscalsimples_erroRepositorio(log.GravaLog).insereErro(mensagem.Replace("ERROR: P0001:", ""), id, 1, 99);
                new pre_notafiscalsimplesRepositorio(log.GravaLog).atualizaProcessada(id, (int)enuStatusPreNotaFiscalSimples.Erro);
            }
            catch (Exception e)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".VerificarNotaPendente", e);
            }
        }
    }
}
