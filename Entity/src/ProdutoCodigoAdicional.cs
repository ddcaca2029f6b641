/*
 * Extra code attached to a product. Both constructors go through Initialize, which resets every
 * field to its empty, active default.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class ProdutoCodigoAdicional
    {
        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
        public Guid Produto__Ide { get; set; }
        public String CodigoAdicional { get; set; }
        public String CodigoAdicionalOrdenacao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Int32 Status { get; set; }

        public ProdutoCodigoAdicional()
        {
            Initialize();
        }

        public ProdutoCodigoAdicional(Guid ideProduto, String codigoAdicional)
        {
            // Must run before the assignments below, because Initialize clears Produto__Ide and
            // CodigoAdicional.
            Initialize();

            Produto__Ide = ideProduto;
            CodigoAdicional = codigoAdicional;
        }

        /// <summary>
        /// Public, so calling it on an existing record wipes it back to defaults.
        /// CodigoAdicionalOrdenacao is not derived from CodigoAdicional here.
        /// </summary>
        public void Initialize()
        {
            Ide = Produto__Ide = Guid.Empty;
            Id = 0;
            CodigoAdicional = CodigoAdicionalOrdenacao = string.Empty;
            DataAlteracao = Util.Tool.getDefaultDateTime();
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();
        }
    }
}
