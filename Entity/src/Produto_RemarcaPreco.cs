/*
 * Records one price change for a product: the movement it belongs to, the price table, the
 * previous ProdutoPreco entry, the new price and margin, and the employee who made the change.
 * Each linked object has an Ide or code property that passes through to it, and most of those
 * getters create a missing object first. Dif_Valor and Dif_Perc are computed on every read from
 * Preco_Novo and the previous entry's Preco, and their empty setters accept assignments without
 * effect.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Produto_RemarcaPreco
    {
        #region Variaveis Propridades
        public System.Guid Ide { get; set; }

        public Entity.Movimento Movimento { get; set; }
        public System.Guid Movimento__Ide
        {
            get
            {
                if (this.Movimento == null) this.Movimento = new Entity.Movimento();
                return this.Movimento.Ide;
            }
            set
            {
                if (this.Movimento == null) this.Movimento = new Entity.Movimento();
                this.Movimento.Ide = value;
            }
        }

        public DateTime Data { get; set; }

        public Entity.Produto Produto { get; set; }
        public string Produto__Codigo
        {
            get
            {
                if (this.Produto == null) this.Produto = new Entity.Produto();
                return this.Produto.Codigo;
            }
            set
            {
                if (this.Produto == null) this.Produto = new Entity.Produto();
                this.Produto.Codigo = value;
            }
        }
        /// <summary>
        /// Has no null guard, so it relies on Produto being set, as the constructor does.
        /// </summary>
        public Guid Produto__Ide
        {
            get { return this.Produto.Ide; }
            set { this.Produto.Ide = value; }
        }

        public TabelaPreco Tabela_Preco { get; set; }
        public System.Guid Tabela_Preco__Ide
        {
            get
            {
                if (Tabela_Preco == null) Tabela_Preco = new Entity.TabelaPreco();
                return Tabela_Preco.Ide;
            }
            set
            {
                if (Tabela_Preco == null) Tabela_Preco = new Entity.TabelaPreco();
                Tabela_Preco.Ide = value;
            }
        }

        public ProdutoPreco Produto_Preco { get; set; }
        public System.Guid Produto_Preco__Ide
        {
            get
            {
                if (Produto_Preco == null) Produto_Preco = new Entity.ProdutoPreco();
                return Produto_Preco.Ide;
            }
            set
            {
                if (Produto_Preco == null) Produto_Preco = new Entity.ProdutoPreco();
                Produto_Preco.Ide = value;
            }
        }

        public decimal Preco_Novo { get; set; }
        public decimal Margem_Novo { get; set; }

        public Entity.Funcionario Funcionario { get; set; }
        public System.Guid Funcionario__Ide
        {
            get
            {
                if (this.Funcionario == null) this.Funcionario = new Entity.Funcionario();
                return this.Funcionario.Ide;
            }
            set
            {
                if (this.Funcionario == null) this.Funcionario = new Entity.Funcionario();
                this.Funcionario.Ide = value;
            }
        }
        #endregion

        #region Constructores
        /// <summary>
        /// Creates every linked object up front, so the pass-through properties and Dif_Valor work
        /// on a new instance.
        /// </summary>
        public Produto_RemarcaPreco()
        {
            this.Ide = Guid.Empty;
            this.Movimento = new Entity.Movimento();
            this.Data = Util.Tool.getDefaultDateTime();
            this.Produto = new Entity.Produto();
            this.Tabela_Preco = new Entity.TabelaPreco();
            this.Produto_Preco = new Entity.ProdutoPreco();
            this.Funcionario = new Entity.Funcionario();
            // Both start at 0, so Dif_Perc reads 0 and Dif_Valor reads the negative of the old
            // price until Preco_Novo is set.
            this.Margem_Novo = this.Preco_Novo = 0;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gives the difference as a percentage of the new price, not the old one: an old price of
        /// 10 and a new price of 12 give Dif_Valor 2, and 2 / 12 * 100 is about 16.67. A new price
        /// of 0 returns 0 instead of dividing by zero.
        /// </summary>
        public decimal Dif_Perc
        {
            get
            {
                if (this.Preco_Novo != 0)
                {
                    return (this.Dif_Valor / this.Preco_Novo) * 100;
                }
                else
                    return 0;
            }
            set { }
        }

        /// <summary>
        /// The new price minus the previous ProdutoPreco.Preco; negative when the price went down,
        /// as in 8 - 10 = -2.
        /// </summary>
        public decimal Dif_Valor
        {
            get
            {
                return this.Preco_Novo - this.Produto_Preco.Preco;
            }
            set { }
        }

        /// <summary>
        /// Throws if Funcionario was set to null. It is created by the constructor.
        /// </summary>
        public string Funcionario__Nome
        {
            get { return this.Funcionario.Nome; }
            set { }
        }
        #endregion

    }
}
