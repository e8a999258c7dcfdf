/*
 * Builds one isolated import scenario in the database and on disk. It picks a fresh grupo, derives
 * a vehicle plate from it, creates a temporary folder with an entrada subfolder, and writes the
 * rows the import reads. Arquivo writes input files into entrada, and Nota2000 formats a layout
 * 2000 record for the scenario's vehicle. Agenda reloads the ediprogramacao row, and Valor runs
 * SQL with grupo bound as @p0. The constructor must run first because every other member relies on
 * the grupo and folders it sets up.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using System;
using System.IO;

namespace Repositorio.Tests.Services
{
    /// <summary>
    /// Uma agenda de importação com o seu grupo, as pastas e os cadastros que a importação e o
    /// processamento leem. As outras agendas ficam inativas e as pré-notas aptas de outros
    /// testes ficam de lado.
    /// </summary>
    class CenarioImportacao
    {
        /// <summary>
        /// This supplier document is used for the cadastro, the agenda and the default notes.
        /// </summary>
        public const string Cnpj = "11222333000181";
        /// <summary>
        /// One above the highest ediprogramacao sequencia, or 101 on an empty table. It is also
        /// that agenda's sequencia.
        /// </summary>
        public readonly int grupo;
        public readonly string placa;
        public readonly string pasta;

        public CenarioImportacao(int pTipoImportacao = 1, int pCodigoEdi = 2000)
        {
            // Status 9 is used here only as a value other than 1. This statement touches rows of
            // every grupo, not just the new one.
            Banco.Executar("update ediprogramacao set ativoinativo = 0; update pre_notafiscalsimples set status = 9 where status = 1");
            // With sequences up to 150, grupo is 151 and the plate is T000151.
            grupo = Convert.ToInt32(Banco.Escalar("select coalesce(max(sequencia), 100) + 1 from ediprogramacao"));
            placa = "T" + grupo.ToString("000000");
            // A new GUID folder per scenario keeps files from earlier runs out of entrada. Only
            // entrada is created here; processado and backup are left to the code under test.
            pasta = Path.Combine(Path.GetTempPath(), "edi-teste-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(pasta, "entrada"));

            // Parameters: @p0 grupo, @p1 EDI code, @p2 import type, @p3 supplier, @p4 to @p6 the
            // entrada, processado and backup folders, @p7 plate. The centro de custo values 300,
            // 400, 410, 500 are spread across different tables so a test can tell which source was
            // used.
            Banco.Executar(@"insert into ediprogramacao values (@p0, @p0, 1, 1, 1, @p1, @p2, 1, @p3, @p4, @p5, @p6, 10);
                insert into unidade_parametro values (@p0, 1, 1, 1, 20, 30, 1);
                insert into empresa_parametro values (@p0, 1, 20, 1, 1, 1, 4100);
                insert into empresa_configuracao values (@p0, 1, 2);
                insert into cadastro values (@p3, 'Posto') on conflict do nothing;
                insert into cadastro_vinculo_parametrotipodocumento values (@p0, 1, @p3, 2, 20, 1, 'PEDAGIO', 'PED', 'VALE', 1, 4100, 500);
                insert into cadastro_vinculo_parametro values (@p0, 1, @p3, 2);
                insert into veiculo (codigo, tipoveiculo, empresalocado, filiallocado, unidadelocado, tipofrota, proprietario, filial, centrocusto, mediaconsumofabrica, hodometro, kmlimite)
                       values (@p7, @p7, 1, 1, 1, 1, @p3, 1, 300, 2.5, 14000, 2000);
                insert into veiculo_motorista values (@p0, 1, @p7, '12345678901');
                insert into tipoveiculo_centrocusto (tipoveiculo, sequencia, empresalocado, filiallocado, unidadelocado, centrocusto) values (@p7, 1, 1, 1, 2, 410), (@p7, 2, 1, 1, 1, 400);
                insert into produto values (@p0, 1, 'PEDAGIO', 9);
                insert into produto_clifor_fornecedor values (@p0, 1, @p3, 1, 'DIESEL');
                insert into produto_agrupamento values (@p0, 1, 'DIESEL', 'COMB', 'DIES', 4100, 300, 1);
                insert into planoconta_habilitado_centrocusto values (@p0, 1, 4100, 300), (@p0, 1, 4100, 400), (@p0, 1, 4100, 500);
                insert into moeda values (1, 1) on conflict do nothing;
                insert into moeda_cambio values (1, '2020-01-01', 1) on conflict do nothing;",
                grupo, pCodigoEdi, pTipoImportacao, Cnpj, Path.Combine(pasta, "entrada"), Path.Combine(pasta, "processado"), Path.Combine(pasta, "backup"), placa);
        }

        public string Arquivo(string pNome, params string[] pLinhas)
        {
            // Writes into entrada, the folder the agenda's input path points to.
            var caminho = Path.Combine(pasta, "entrada", pNome);
            File.WriteAllLines(caminho, pLinhas);
            return caminho;
        }

        /// <summary>
        /// Uma nota no layout 2000 para o veículo do cenário.
        /// </summary>
        public string Nota2000(int pNumero, string pFornecedor = Cnpj, int pTipoCombustivel = 1, string pValores = "100;5.10;5.35;510.00;14800")
        {
            // Field order: 100, supplier, number, issue date, plate and fuel type. pValores then
            // supplies quantity, unit price, pubrad, total and marcador, followed by the
            // description DIESEL. The defaults give 100 at 5.10, for a total of 510.00.
            return string.Format("100;{0};{1};13122026;{2};{3};{4};DIESEL", pFornecedor, pNumero, placa, pTipoCombustivel, pValores);
        }

        public ediprogramacao Agenda()
        {
            // Opens a fresh transaction, so each call reads the row as it stands now, including
            // changes a test made through Valor.
            using (var transacao = new Transacao())
            {
                return new ediprogramacaoRepositorio(transacao.getContext()).Find(grupo);
            }
        }

        public object Valor(string pSql)
        {
            // grupo is always bound as @p0, so the SQL filters with grupo = @p0 or sequencia =
            // @p0.
            return Banco.Escalar(pSql, grupo);
        }
    }
}
