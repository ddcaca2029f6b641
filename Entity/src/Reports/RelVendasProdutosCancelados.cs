using System;
using Util;
using Util.Extensions;

namespace Entity.Reports 
{
    /// <summary>
    /// Classe para relatorio de produtos cancelados
    /// </summary>
    public class RelVendasProdutosCancelados
    {
        #region Propriedades

        /// <summary>
        /// Data do Cancelamento
        /// </summary>
        public DateTime Data_Cancelamento { get; set; }

        /// <summary>
        /// Produto
        /// </summary>
        public Produto Produto { get; set; }

        /// <summary>
        /// Filial Produto
        /// </summary>
        public Filial Filial { get; set; }
        /// <summary>
        /// Codigo Filial Produto
        /// </summary>
        public Int32 Filial__Codigo
        {
            get
            {
               // The getter does not null-check Filial, while the setter recreates it when null.
               return this.Filial.Codigo;
            }
            set
            {
                if (this.Filial == null)
                    this.Filial = new Filial();
                this.Filial.Codigo = value;
            }
        }
        /// <summary>
        /// Funcionario
        /// </summary>
        public Funcionario Funcionario { get; set; }

        /// <summary>
        /// Motivo do Cancelamento
        /// </summary>
        public MotivoCancelamento Motivo { get; set; }

        /// <summary>
        /// Caixa
        /// </summary>
        public Caixa Caixa { get; set; }

        /// <summary>
        /// Quantidade
        /// </summary>
        public Decimal Qtde { get; set; }

        /// <summary>
        /// Movimento
        /// </summary>
        public Movimento Movimento { get; set; }

        /// <summary>
        /// Valor Unitario Venda
        /// </summary>
        public Decimal Valor_Unit { get; set; }

        /// <summary>
        /// Valor total 
        /// </summary>
        public Decimal Valor_Total { get; set; }

        /// <summary>
        /// Operador de Caixa
        /// </summary>
        public Funcionario Operador_Caixa { get; set; }

        /// <summary>
        /// Tipo de Operação Venda
        /// </summary>
        public String Movimento_Produto__Tipo { get; set; }

        /// <summary>
        /// Data efetivação 
        /// </summary>
        public DateTime Data_Efetivacao { get; set; }

        #endregion

        #region Construtores

        public RelVendasProdutosCancelados()
        {
            // Data_Efetivacao is not set here, so it stays DateTime.MinValue.
            this.Data_Cancelamento = Tool.getDefaultDateTime();
            this.Produto = new Produto();
            this.Filial = new Filial();
            this.Funcionario = new Funcionario();
            this.Motivo = new MotivoCancelamento();
            this.Caixa = new Caixa();
            this.Movimento = new Movimento();
            this.Qtde = 0;
            this.Valor_Unit = 0;
            this.Valor_Total = 0;
            this.Operador_Caixa = new Funcionario();
            this.Movimento_Produto__Tipo = String.Empty;
        }
        #endregion

        #region Funcoes auxiliares

        public string getFuncionario_Completo { get { return String.Format("{0} - {1}", Funcionario.Codigo, Funcionario.Apelido); } }
        /// <summary>
        /// Falls back to an empty string when the reason has no name.
        /// </summary>
        public string getMotivo { get { return Motivo.Nome ?? ""; } }
        public string getCaixa_Completo { get { return String.Format("{0} - {1}", Caixa.Codigo, Caixa.Nome); } }
        /// <summary>
        /// Formats the quantity with the product's mask.
        /// </summary>
        public string getQtde_Format { get { return Qtde.ToString(Produto.getMaskQtde); } }
        #endregion
    }
}
