/*
 * Stores one expiry date of a product, with a string view of that date and a count of days left
 * until it.
 */
using System;
using System.Data.Entity;
using System.Data.Linq.Mapping;
using Util;
using Util.Extensions;
using Util.Enumerators;
using System.Runtime.Serialization;

namespace Entity
{
    [Serializable]
    [DataContract()]
    public class ProdutoValidade
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public string Produto__Codigo { get; set; }
        public Guid Produto__Ide { get; set; }
        public DateTime Validade { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public ProdutoValidade()
        {
            this.Ide = new Guid();
            this.Id = 0;
            this.Produto__Codigo = string.Empty;
            this.Produto__Ide = Guid.Empty;
            this.Validade = Tool.getDefaultDateTime();
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Status = Registro.Status.Ativo.toInt();
        }

        /// <summary>
        /// The getter formats the date with toStringOrEmpty, and the setter parses the text with
        /// toDateTime.
        /// </summary>
        public string strValidade { get { return this.Validade.toStringOrEmpty(); } set { this.Validade = value.toDateTime(); } }

        /// <summary>
        /// Counts whole days from today's date to Validade and turns negative once the date has
        /// passed. TimeSpan.Days truncates any time part, so 2 days 20 hours counts as 2.
        /// </summary>
        public int getDias { get { return (this.Validade-DateTime.Now.Date).Days; } }
    }
}
