/*
 * Holds one row of the commission report: product, sale and commission figures, the filters by
 * branch, date, salesperson and product hierarchy, and the four margin values. The class has no
 * behaviour beyond a constructor that gives every text field an empty string, every number zero
 * and Produto a fresh instance, so a row can be read before a query fills it.
 */
using System;

namespace Entity.Reports
{
    #region Comissoes

    /// <summary>
    /// Classe para relatorio de Comissoes
    /// </summary>
    public class RelComissoes
    {
        #region Propriedades

        public String Codigo { get; set; }
        public String Nome { get; set; }
        public Decimal Qtde { get; set; }
        public Decimal Valor { get; set; }
        public Decimal Comissao { get; set; }
        public Boolean Fracionado { get; set; }
        public Int32 Filial { get; set; }
        public DateTime Data { get; set; }
        public Boolean Efetivado { get; set; }
        public Boolean Desefetivado { get; set; }
        public Int32 Vendedor { get; set; }
        public String Tipo_Operacao { get; set; }
        public String Tipo { get; set; }
        public Int32 Operacao { get; set; }
        public Int32 Classe { get; set; }
        public Int32 Subclasse { get; set; }
        public Int32 Grupo { get; set; }
        public Int32 Familia { get; set; }
        public Guid Marca { get; set; }
        public Entity.Produto Produto { get; set; }
        public Decimal PC { get; set; }//PERCENTUAL COMISSAO
        public Decimal MPC { get; set; }//MARGEM %COMISSAO
        public Decimal MVV { get; set; }//MARGEM VALOR VENDIDO
        public Decimal MC { get; set; }//MARGEM COMISSAO
        #endregion

        #region Construtor

        /// <summary>
        /// Data and Filial are left out here, so Data keeps DateTime's default value and Filial
        /// keeps 0.
        /// </summary>
        public RelComissoes()
        {
            this.Codigo = this.Nome = String.Empty;
            // A chained assignment runs right to left, so Comissao, Valor and Qtde all end up 0.
            this.Qtde = Valor = this.Comissao = 0;
            this.Fracionado = Efetivado = Desefetivado = false;
            this.Vendedor = 0;
            this.Classe = Subclasse = Grupo = Familia = 0;
            this.Marca = Guid.Empty;
            // Produto starts as a new instance instead of null, so code that reads a product
            // member on an unfilled row does not dereference null.
            this.Produto = new Produto();
            this.Tipo_Operacao = this.Tipo = String.Empty;
            this.Operacao = 0;
            this.PC = MPC = MVV = MC = 0;
        }
        #endregion
    }

    #endregion
}
