/*
 * Represents one line of a product composition: an ingredient product, its quantity and a
 * disaggregation quantity, tied to the composition by ProdutoComposicao__Ide. The ingredient's
 * code and Ide are read and written through the nested Produto, which the constructor always
 * creates. getQtdeProdutoFinal combines Qtde with Desagregacao__Qtde, and the string getters
 * format the quantities with the product's quantity mask. geraListaByListComposicaoInsumo turns
 * production items into new insumo lines that otherwise keep the constructor's defaults.
 */
using System;
using System.Data.Entity;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.ComponentModel;
using Util.Extensions;
using Util.Enumerators;
using System.Data.SqlClient;
using System.Data.Entity.Core.EntityClient;
using Util;

namespace Entity {
    [Serializable]
    public class ProdutoInsumo
    {

        public Guid Ide { get; set; }
        public int Linha { get; set; }
        public Produto Produto { get; set; }
        /// <summary>
        /// The setter creates a Produto when it has been cleared. The getter has no such check, so
        /// it relies on the Produto the constructor assigns.
        /// </summary>
        public string ProdutoInsumo__Codigo {
            get { return this.Produto.Codigo; }
            set
            {
                if (this.Produto == null) this.Produto = new Produto();
                this.Produto.Codigo = value;
            }
        }
        /// <summary>
        /// Reads and writes go straight through Produto with no null check in either direction, so
        /// Produto must be non-null.
        /// </summary>
        public Guid Produto__Ide { get { return this.Produto.Ide; } set { this.Produto.Ide = value; } }
        public Guid ProdutoComposicao__Ide { get; set; }
        public decimal Qtde { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public int Id { get; set; }
        public int Tipo { get; set; }

        public ProdutoInsumo()
        {
            this.Ide = Guid.Empty;
            this.Linha = 0;
            this.Produto = new Produto();
            this.ProdutoComposicao__Ide = Guid.Empty;
            this.Qtde = decimal.Zero;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Id = 0;
            this.Status = Registro.Status.Ativo.toInt();
            // A new line starts as active with Tipo NONE, whose Description is empty, so getTipo
            // shows blank text until a type is set.
            this.Tipo = ProdutoInsumo.TIPO.NONE.toInt();
            this.Desagregacao__Qtde = decimal.Zero;
        }

        public decimal Desagregacao__Qtde { get; set; }

        /// <summary>
        /// Computed on every read by applying calcValorDesconto to Qtde with Desagregacao__Qtde, so
        /// it follows changes to either field at once.
        /// </summary>
        public decimal getQtdeProdutoFinal { get { return this.Qtde.calcValorDesconto(this.Desagregacao__Qtde); } }

        /// <summary>
        /// Both string getters take the mask from Produto.getMaskQtde, so the quantity is shown
        /// with the ingredient product's own precision.
        /// </summary>
        public string getStringQtdeProdutoFinal { get { return this.getQtdeProdutoFinal.ToString(this.Produto.getMaskQtde); } }

        public string getQtde { get { return this.Qtde.ToString(this.Produto.getMaskQtde); } }

        public ProdutoComposicao ProdutosComposicao { get; set; }

        public string getTipo { get { return ((TIPO)this.Tipo).toStringDescription(); } }

        /// <summary>
        /// Each production item becomes a new insumo carrying only its code, line and quantity, in
        /// input order. Every other field keeps its constructor default: empty Ide, Tipo NONE and
        /// active Status. An empty input list gives an empty result.
        /// </summary>
        public static List<ProdutoInsumo> geraListaByListComposicaoInsumo(List<ProducaoProduto> listInsumosFabricacao)
        {
            List<ProdutoInsumo> lista = new List<ProdutoInsumo>();

            foreach (ProducaoProduto item in listInsumosFabricacao)
            {
                ProdutoInsumo p_insumo = new ProdutoInsumo();
                p_insumo.ProdutoInsumo__Codigo = item.ProducaoProduto__Codigo;
                p_insumo.Linha = item.Linha;
                p_insumo.Qtde = item.Qtde;
                lista.Add(p_insumo);
            }

            return lista;
        }

        public enum TIPO
        {
            [Description("")]
            NONE = 0,
            [Description("Insumo")]
            INSUMO = 1,
            [Description("Produto final")]
            PRODUTO_FINAL = 2,
            [Description("Perda")]
            PERDA = 3,
            /// <summary>
            /// Alias with the same value and the same Description as PRODUTO_FINAL, so either name
            /// stores 2 and shows the same text.
            /// </summary>
            [Description("Produto final")] PRODUTOFINAL = PRODUTO_FINAL
        }
    }
}
