/*
 * Models the outcome of processing an imported file. RetornoProcessamentoArquivo holds the
 * file-level context (grupo, empresa, filial, unidade), its import date, state and error text, and
 * a list of Documento entries, one per document read from the file. Both constructors set starting
 * values, so a freshly built object does not begin with a null state or a null list.
 */
using Repositorio.Entidades.Helpers.Enums;
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.DratevioIWS.PelvivioImportacao
{
    public class Documento
    {
        public Documento()
        {
            // New documents start out pending processing instead of with a null Situacao.
            Situacao = SituacaoDocumento.PendenteDeProcessamento;
            // Cancelado is a nullable int, not a bool, and new documents start with the value 2.
            Cancelado = 2;
        }

        public virtual TipoDocumento? TipoDocumento { get; set; }
        public virtual int? Grupo { get; set; }
        public virtual int? Empresa { get; set; }
        public virtual int? Filial { get; set; }
        public virtual int? Unidade { get; set; }
        public virtual int? DiferenciadorNumeroSequencia { get; set; }
        public virtual int? Serie { get; set; }
        public virtual int? NumeroSequencia { get; set; }
        public virtual string CnpjCpfCodigoEmissor { get; set; }
        public virtual string ChaveAcesso { get; set; }
        public virtual DateTime? DtEmissao { get; set; }
        public virtual SituacaoDocumento? Situacao { get; set; }
        public virtual string ErroImportacao { get; set; }
        public virtual int? Cancelado { get; set; }

    }

    public class RetornoProcessamentoArquivo
    {
        public RetornoProcessamentoArquivo()
        {
            // The list starts empty, so documents can be added to it without a null check.
            documento = new List<Documento>();
            situacaoArquivo = SituacaoArquivo.Recebido;
        }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public DateTime? dtImportacao { get; set; }
        public SituacaoArquivo situacaoArquivo { get; set; }
        public string erroImportacao { get; set; }
        public string identificadorIntercambio { get; set; }
        public List<Documento> documento { get; set; }
        public long? idArquivoBinario { get; set; }
    }

}
