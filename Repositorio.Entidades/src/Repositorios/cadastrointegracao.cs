/*
 * Maps a registered integration in integracao.cadastrointegracao, which lives in the integracao
 * schema rather than public. It holds the integration type, environment, client credentials,
 * application key and current access token.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Integração cadastrada (credenciais e token de acesso) de um tipointegracao.
    /// </summary>
    [Table("cadastrointegracao", Schema = "integracao")]
    public class cadastrointegracao
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long id { get; set; }
        public int tipointegracao { get; set; }
        public int ambiente { get; set; }
        public string clientid { get; set; }
        public string clientsecret { get; set; }
        public string applicationkey { get; set; }
        public string token { get; set; }
        /// <summary>
        /// Nullable, so a row that never received a token has no expiry date.
        /// </summary>
        public DateTime? dtvalidadetoken { get; set; }

        #endregion Property
    }
}
