/*
 * Holds the commission settings for one product, linked by both code and Ide. It has margin
 * bounds, value bounds, and a commission given both as a percentage and as a fixed amount. The
 * constructor zeroes every decimal, clears the links, marks the entry active and sets
 * Data_Alteracao to Util.Tool's default date; Status is left at the int default.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Produto_Comissao
    {
        #region Variaveis Propridades
        public System.Guid Ide { get; set; }
        public string Produto__Codigo { get; set; }
        public System.Guid Produto__Ide { get; set; }
        public decimal Margem_Inicial { get; set; }
        public decimal Margem_Final { get; set; }
        public decimal Comissao_Perc { get; set; }
        public decimal Comissao_Valor { get; set; }
        public decimal Valor_Inicial { get; set; }
        public decimal Valor_Final { get; set; }
        public bool Ativo { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }
        #endregion

        #region Construtores
        public Produto_Comissao()
        {
            Ide = System.Guid.Empty;
            Produto__Codigo = string.Empty;
            Produto__Ide = System.Guid.Empty;
            Margem_Inicial = Decimal.Zero;
            Margem_Final = Decimal.Zero;
            Comissao_Perc = Decimal.Zero;
            Comissao_Valor = Decimal.Zero;
            Valor_Inicial = Decimal.Zero;
            Valor_Final = Decimal.Zero;
            Ativo = true;
            Data_Alteracao = Util.Tool.getDefaultDateTime();
        }
        #endregion
    }
}
