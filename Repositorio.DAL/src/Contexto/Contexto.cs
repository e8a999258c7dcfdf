using Microsoft.EntityFrameworkCore;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Helpers;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Types.PelvivioImportaNotaFiscalSimples;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace Repositorio.DAL.Contexto
{
    /// <summary>
    /// Contexto do banco, sobre a connection string connDB. O modelo é montado a partir das
    /// entidades com [Table]; as chaves compostas seguem [Key] + [Column(Order)].
    /// </summary>
    public class Contexto : DbContext
    {
        /// <summary>
        /// Lida uma vez: depois do cliente SOAP (System.Web.Services), o Mono passa a ler outra
        /// configuração num domínio que não é o principal.
        /// </summary>
        private static readonly string conexao = ConfigurationManager.ConnectionStrings["connDB"].ConnectionString;

        /// <summary>
        /// Recebe o texto do SQL que a camada de dados executa à mão.
        /// </summary>
        public Action<string> ProcedureLog { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
            {
                optionsBuilder.UseNpgsql(conexao);
            }
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            foreach (var tipo in typeof(pre_notafiscalsimples).Assembly.GetTypes())
            {
                if (tipo.GetCustomAttribute<TableAttribute>(false) != null)
                {
                    var chaves = tipo.GetProperties()
                                     .Where(p => p.GetCustomAttribute<KeyAttribute>() != null)
                                     .OrderBy(p => p.GetCustomAttribute<ColumnAttribute>()?.Order ?? 0)
                                     .Select(p => p.Name).ToArray();
                    if (chaves.Length > 0) modelBuilder.Entity(tipo).HasKey(chaves);
                }
                else if (tipo.Namespace == typeof(fnc_bloqueiokm_maior).Namespace || tipo == typeof(RetornoBuscaProduto))
                {
                    // Retornos de funções do banco: lidos com FromSqlRaw.
                    modelBuilder.Entity(tipo).HasNoKey();
                }
            }

            // A nota e o item são gravados pelo tipo do documento.
            modelBuilder.Entity<notafiscalsimples>().HasDiscriminator<int>("tipodocumento")
                        .HasValue<notafiscalsimples>(0)
                        .HasValue<Ctf>((int)enuTipoDocumento.CTF)
                        .HasValue<AbastecimentoInterno>((int)enuTipoDocumento.AbastecimentoInterno);
            modelBuilder.Entity<notafiscalsimples_item>().HasDiscriminator<int>("tipodocumento")
                        .HasValue<notafiscalsimples_item>(0)
                        .HasValue<Ctf_Item>((int)enuTipoDocumento.CTF)
                        .HasValue<AbastecimentoInterno_Item>((int)enuTipoDocumento.AbastecimentoInterno);
        }
    }
}
