/*
 * Defines row types for a movements-by-product report. One is a detailed row per movement, with
 * date, sequence, status flags and seller. The other is a summary row that carries only the
 * product code, name, quantity and value.
 */
using System;
using Util;
using Util.Enumerators;

namespace Entity.Reports
{
    public class RelMovimentoPorProduto
    {
        public DateTime Data { get; set; }
        public int Sequencia { get; set; }
        public bool Efetivado { get; set; }
        public bool Desefetivado { get; set; }

        public string ProdutoCodigo { get; set; }
        public string ProdutoNome { get; set; }
        public string Vendedor { get; set; }

        public decimal Qtde { get; set; }
        public decimal Valor { get; set; }
        public RelMovimentoPorProduto()
        {
            // The date starts at Tool.getDefaultDateTime(), the same default used by other report
            // rows here.
            this.Data = Tool.getDefaultDateTime();
            this.Sequencia = 0;
            // New rows start with Efetivado true and Desefetivado false.
            this.Efetivado = true;
            this.Desefetivado = false;
            this.Valor = this.Qtde = decimal.Zero;
            this.ProdutoCodigo = this.ProdutoNome = this.Vendedor = string.Empty;
        }
    }

    public class RelMovimentoPorProdutoResumido
    {
        public string ProdutoCodigo { get; set; }
        public string ProdutoNome { get; set; }
        
        public decimal Qtde { get; set; }
        public decimal Valor { get; set; }

        public RelMovimentoPorProdutoResumido()
        {
            this.Valor = this.Qtde = decimal.Zero;
            this.ProdutoCodigo = this.ProdutoNome = string.Empty;
        }
    }
}
