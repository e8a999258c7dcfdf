/*
 * Maps a registration row in public.cadastro, keyed only by the CNPJ/CPF code string, which the
 * caller supplies.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Cadastro de clientes e fornecedores.
    /// </summary>
    [Table("cadastro", Schema = "public")]
    public class cadastro
    {
        #region Property

        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string cnpjcpfcodigo { get; set; }

        #endregion Property
    }
}
