/*
 * Holds a detailed service-order report row. It puts an order's customer, reported problem, type,
 * pickup person and four dates in one object, together with a product code, name, type, quantity,
 * unit value and final value.
 */
using System;
using Util;

namespace Entity.Reports
{
    public class RelOsDetalhada
    {
        public string ClienteNome { get; set; }
        public int NumeroOS { get; set; }
        public string RetiradoPor { get; set; }
        public string ProblemaRelatado { get; set; }
        public string TipoOs { get; set; }

        public DateTime DataCriacao { get; set; }
        public DateTime DataPrevisao { get; set; }
        public DateTime DataRetirada { get; set; }
        public DateTime DataConclusao { get; set; }

        public string ProdutoCodigo { get; set; }
        public string ProdutoNome { get; set; }
        public string ProdutoTipo { get; set; }

        public decimal Qtde { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorFinal { get; set; }

        public RelOsDetalhada()
        {
            this.NumeroOS = 0;
            this.ProdutoNome = this.ProdutoTipo = this.ProdutoCodigo = this.TipoOs = this.ProblemaRelatado = this.RetiradoPor = this.ClienteNome = string.Empty;
            // All four dates start at Tool.getDefaultDateTime(), so a date never filled in holds
            // that default.
            this.DataRetirada = this.DataConclusao = Tool.getDefaultDateTime();
            this.DataPrevisao = this.DataCriacao = Tool.getDefaultDateTime();
            this.ValorFinal = this.ValorUnitario = this.Qtde = decimal.Zero;
        }

    }
}
