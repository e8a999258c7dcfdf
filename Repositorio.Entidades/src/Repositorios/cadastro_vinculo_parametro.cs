/*
 * Maps the general parameters of a registration linked to a company. It is keyed by group,
 * company, CNPJ/CPF code and registration type, and maps no columns beyond the key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Parâmetros gerais do cadastro vinculado à empresa.
    /// </summary>
    [Table("cadastro_vinculo_parametro", Schema = "public")]
    public class cadastro_vinculo_parametro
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
        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string cnpjcpfcodigo { get; set; }
        /// <summary>
        /// Holds an enuTipoCadastro value as an int, for example 2 for Fornecedor.
        /// </summary>
        [Key]
        [Column(Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int tipocadastro { get; set; }

        #endregion Property
    }
}
