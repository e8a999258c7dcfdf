/*
 * Maps a company's service access tokens in public.dratevioi_empresa_configuracao, one row per
 * group and company pair, both supplied by the caller.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Tokens de acesso da empresa ao serviço de integração.
    /// </summary>
    [Table("dratevioi_empresa_configuracao", Schema = "public")]
    public class dratevioi_empresa_configuracao
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int grupo { get; set; }
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int empresa { get; set; }
        /// <summary>
        /// Both tokens are plain strings, and either can be null when the company has no token of
        /// that kind.
        /// </summary>
        public string tokenacessoservico { get; set; }
        public string tokenacessoupdocs { get; set; }

        #endregion Property
    }
}
