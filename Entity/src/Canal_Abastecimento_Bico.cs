/*
 * Models one nozzle of a Canal_Abastecimento with its product, price table and channel, plus
 * closing litre and value totals. Each double-underscore property exposes a key of a linked
 * object. On access it creates an empty linked object when the link is null, so reading or binding
 * never hits a null reference but may replace a null link. Produto__Preco is derived from the
 * product's price for this nozzle's table and ignores writes.
 */
using System;
using System.Linq;

namespace Entity
{
    /// <summary>
    /// Status of a nozzle; a nozzle marked EXCLUIDO (negative) is removed when its channel is
    /// saved.
    /// </summary>
    public enum STATUS_BICO
    {
        ABERTO = 0,
        EXCLUIDO = -1
    }

    [Serializable]
    public class Canal_Abastecimento_Bico
    {

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public string Codigo { get; set; }
        public Entity.Produto Produto { get; set; }
        public string Produto__Codigo
        {
            get
            {
                if (Produto == null)
                    Produto = new Entity.Produto();
                return Produto.Codigo;
            }
            set
            {
                if (Produto == null)
                    Produto = new Entity.Produto();
                Produto.Codigo = value;
            }
        }
        public Entity.TabelaPreco Tabela_Preco { get; set; }
        public Guid Tabela_Preco__Ide
        {
            get
            {
                if (Tabela_Preco == null)
                    Tabela_Preco = new Entity.TabelaPreco();
                return Tabela_Preco.Ide;
            }
            set
            {
                if (Tabela_Preco == null)
                    Tabela_Preco = new TabelaPreco();
                Tabela_Preco.Ide = value;
            }
        }
        public Entity.Canal_Abastecimento Canal { get; set; }
        public Guid Canal__Ide
        {
            get
            {
                if (Canal == null)
                    Canal = new Canal_Abastecimento();
                return Canal.Ide;
            }
            set
            {
                if (Canal == null)
                    Canal = new Canal_Abastecimento();
                Canal.Ide = value;
            }
        }
        public decimal Encerramento_Litro { get; set; }
        public decimal Encerramento_Valor { get; set; }
        public int Status { get; set; }
        public decimal Produto__Preco
        {
            get
            {
                return getPrecoTabela();
            }
            // The empty setter lets callers, including the constructor, assign without effect;
            // reads always recompute through getPrecoTabela.
            set { }
        }

        public DateTime Data_Alteracao { get; set; }

        public Canal_Abastecimento_Bico()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Codigo = string.Empty;
            this.Canal = new Entity.Canal_Abastecimento();
            this.Produto = new Entity.Produto();
            this.Tabela_Preco = new Entity.TabelaPreco();
            this.Encerramento_Litro = 0;
            this.Encerramento_Valor = decimal.Zero;
            this.Produto__Preco = decimal.Zero;
            this.Status = 0;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Returns the price of the first entry in Produto.Precos whose table Ide matches this
        /// nozzle's, or zero when none matches. For example, with prices for tables A (10.50) and B
        /// (9.90) and Tabela_Preco A, the result is 10.50; with table C it is 0. Reading
        /// Tabela_Preco__Ide here creates an empty table if the link was null.
        /// </summary>
        public decimal getPrecoTabela()
        {
            var obj = Produto.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(this.Tabela_Preco__Ide));
            return obj != null ? obj.Preco : decimal.Zero;
        }
    }
}
