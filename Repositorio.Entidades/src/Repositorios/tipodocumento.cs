/*
 * Maps one row of the public.tipodocumento table to a plain property bag. Data annotations carry
 * the table mapping, the key and the length rule for validation, and the class has no behaviour of
 * its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("tipodocumento", Schema = "public")]
    public class tipodocumento
    {
        #region Property

        /// <summary>
        /// The database generates no codigo, so each new row needs a codigo set before saving, and
        /// two rows with the same codigo collide on the key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int codigo { get; set; }
        /// <summary>
        /// A null descricao passes this check; only text longer than 60 characters fails, so 61
        /// characters is the first length rejected.
        /// </summary>
        [StringLength(60, ErrorMessage = "O tamanho máximo são 60 caracteres.")]
        public string descricao { get; set; }
        public System.Nullable<System.DateTime> dtinc { get; set; }
        public System.Nullable<System.DateTime> dtalt { get; set; }
        public System.Nullable<int> classificacao { get; set; }
        public string identificacaolivrofiscal { get; set; }
        public int ativoinativo { get; set; }
        public string tabelaprincipal { get; set; }
        public int utilizacontabilizacao { get; set; }
        public int reinf_docvalidonfs { get; set; }
        public string emailconteudopadrao { get; set; }
        public string sigla { get; set; }
        public string nomedocumentopdf { get; set; }
        public string nomedocumentoxml { get; set; }
        public string nomedocumentoxmlcancelamento { get; set; }
        public string emailassuntopadrao { get; set; }
        public string ocorrenciaemailquery { get; set; }
        public string ocorrenciaemailconteudopadrao { get; set; }
        public string ocorrenciaemailassuntopadrao { get; set; }
        public int importacaoemissaoterceiro { get; set; }

        #endregion Property
    }
}
