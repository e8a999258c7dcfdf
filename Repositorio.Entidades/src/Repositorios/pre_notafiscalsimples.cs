/*
 * Maps a simplified note read from an EDI file and waiting to be processed. The Edi readers fill
 * the file fields, while location, document type, payment, fleet and control fields are left for
 * later steps. notafiscalsimples copies its header from here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Nota simplificada lida do arquivo EDI, aguardando o processamento.
    /// </summary>
    [Table("pre_notafiscalsimples", Schema = "public")]
    public class pre_notafiscalsimples
    {
        #region Property

        /// <summary>
        /// Not generated by the database, so it must be set before saving;
        /// notafiscalsimples.idprenota stores it.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadorsequencia { get; set; }
        public string fornecedor { get; set; }
        public int? numero { get; set; }
        /// <summary>
        /// The only non-nullable date. Edi parses it with DateTime.ParseExact, so a blank or badly
        /// formatted emission date makes reading throw instead of yielding null.
        /// </summary>
        public DateTime dtemissao { get; set; }
        public string veiculo { get; set; }
        public decimal? marcador { get; set; }
        public int? condicaopagamento { get; set; }
        public int? formapagamento { get; set; }
        public string motorista { get; set; }
        public int? tipofrota { get; set; }
        public int? empresalocado { get; set; }
        public int? filiallocado { get; set; }
        public int? unidadelocado { get; set; }
        public string cnpjcpfcodigoveiculo { get; set; }
        public int? filialproprietaria { get; set; }
        public int? tipocombustivel { get; set; }
        public DateTime? dtinc { get; set; }
        public int tipodocumento { get; set; }
        public int? codigousuario { get; set; }
        public int? usuarioemissor { get; set; }
        public int? semaforo { get; set; }
        public DateTime? dtentrada { get; set; }
        public decimal? valorapagar { get; set; }
        public decimal? valortotal { get; set; }
        public decimal? valorunitario { get; set; }
        /// <summary>
        /// In layout 2010 it is set to the unit price field; in layout 2000 it is read from a field
        /// of its own.
        /// </summary>
        public decimal? pubrad { get; set; }
        public int? moedautilizada { get; set; }
        public decimal? valordesconto { get; set; }
        public int? status { get; set; }
        /// <summary>
        /// Filled from the file's quantity field; notafiscalsimples has its own quantidade, which
        /// the pre-note transform does not fill.
        /// </summary>
        public decimal? quantidadetotalcombustivel { get; set; }
        public string complementodescricaoproduto { get; set; }

        #endregion Property
    }
}
