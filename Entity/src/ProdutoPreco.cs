/*
 * Holds one product's price on one price table with its cost, tax and margin inputs, and derives
 * money values, suggested prices and profit on each read, caching none of them. The derived
 * properties chain into each other, so changing CustoBase, CustoReposicao or any rate moves
 * everything built on it. Some results depend on the logged-in branch read through
 * Login.get.Filial: OptanteSimples decides whether IcmsCompraValor is credited back, and
 * Calculo_Custo whether freight is taken out of the cost used for margin. PrecoNovo, MargemNovo
 * and calculeNovoPrecoAPartirCustoNovo stage a new price beside the current Preco for comparison.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Linq.Mapping;
using Util.Enumerators;
using Util.Extensions;
using Util.CustomClasses;
using Util;

namespace Entity
{
    [Serializable]
    public class ProdutoPreco : ICloneable
    {
        #region Campos e Propriedades

        public Guid Ide { get; set; }
        public string Produto__Codigo { get; set; }
        public Guid Produto__Ide { get; set; }
        /// <summary>
        /// The getter reads through TabelaPreco with no null check and relies on the table the
        /// constructor creates; the setter creates a table if it was cleared.
        /// </summary>
        public Guid TabelaPreco__Ide
        {
            get { return this.TabelaPreco.Ide; }
            set
            {
                if (this.TabelaPreco == null) this.TabelaPreco = new TabelaPreco();
                this.TabelaPreco.Ide = value;
            }
        }
        public TabelaPreco TabelaPreco { get; set; }
        public decimal Preco { get; set; }
        public decimal Margem { get; set; }
        public DateTime DataAlteracao { get; set; }
        public decimal CustoBase { get; set; }
        public decimal Icms { get; set; }
        public decimal IcmsSt { get; set; }
        public decimal Ipi { get; set; }
        public decimal Frete { get; set; }
        public decimal Seguro { get; set; }
        public decimal Outros { get; set; }
        public decimal Markup { get; set; }
        public decimal Desconto { get; set; }
        public decimal Comissao { get; set; }
        public decimal CustoOperacional { get; set; }
        public int Status { get; set; }
        public int Id { get; set; }
        public int IdMercos { get; set; }
        public decimal CustoReposicao { get; set; }
        public decimal IcmsCompraValor { get; set; }
        public Produto Produto { get; set; }
        
        public Guid AlteradoPor__Ide { get; set; }

        #endregion

        #region Construtores

        public ProdutoPreco()
        {
            this.Ide = Guid.Empty;
            this.Produto__Codigo = string.Empty;
            this.Produto__Ide = Guid.Empty;
            this.TabelaPreco = new TabelaPreco();
            this.Preco = decimal.Zero;
            this.Margem = decimal.Zero;
            this.DataAlteracao = new DateTime(1900, 1, 1);
            this.CustoBase = decimal.Zero;
            this.Icms = decimal.Zero;
            this.IcmsSt = decimal.Zero;
            this.Ipi = decimal.Zero;
            this.Frete = decimal.Zero;
            this.Seguro = decimal.Zero;
            this.Outros = decimal.Zero;
            this.Markup = decimal.Zero;
            this.Desconto = decimal.Zero;
            this.Comissao = decimal.Zero;
            this.CustoOperacional = decimal.Zero;
            this.CustoReposicao = decimal.Zero;
            this.IcmsCompraValor = decimal.Zero;
            this.Status = Registro.Status.Ativo.toInt();
            // PrecoAlterado is a plain flag, separate from isPrecoAlterado, which compares
            // PrecoNovo with Preco.
            this.PrecoAlterado = true;
            this.IdMercos = 0;
            this.AlteradoPor__Ide = System.Guid.Empty;
            // Every instance starts with an empty ProdutoPromocao rather than null.
            this.ProdutoPromocao = new ProdutoPromocao();
        }

        #endregion

        #region Metodos

        public Object Clone()
        {
            // The copy comes from Converter.Clone and is cast back to ProdutoPreco.
            ProdutoPreco clone = (ProdutoPreco)Converter.Clone(this);
            return clone;
        }
        /// <summary>
        /// True for any Status other than Apagado, including values outside the enum.
        /// </summary>
        public bool isNotApagado() { return !this.Status.Equals(Util.Enumerators.Registro.Status.Apagado.toInt()); }

        #endregion

        #region Tipo valor

        public enum TIPOVALOR
        {
            VALOR = 1,
            PERCENTUAL = 2,
        }

        #endregion

        #region Valores dos produtos

        public bool PrecoAlterado { get; set; }

        /// <summary>
        /// DescontoValor is negative, so adding it lowers the cost. DescontoValor itself is based
        /// on the plain CustoBase, which keeps the two from calling each other.
        /// </summary>
        public decimal CustoBaseOffDesc()
        {
            return this.CustoBase + this.DescontoValor;
        }

        /// <summary>
        /// Applies the Icms rate to the discounted cost and passes the result through getRound(2).
        /// IcmsSt, Ipi, Frete, Seguro and Outros below use the same shape with their own rates.
        /// </summary>
        public decimal IcmsValor
        {
            get { return Common.calcSomaPercValor(this.CustoBaseOffDesc(), this.Icms).getRound(2); }
        }

        public decimal IcmsValorVenda
        {
            // Returns 0 when Icms is zero or negative. Otherwise the rate is applied to the
            // discounted selling price, not to the cost.
            get { return this.Icms > 0 ? Common.calcSomaPercValor(this.PrecoPraticadoOffDesc, this.Icms).getRound(2) : 0; }
        }

        public decimal IcmsStValor
        {
            get { return Common.calcSomaPercValor(this.CustoBaseOffDesc(), this.IcmsSt).getRound(2); }
        }

        public decimal IpiValor
        {
            get { return Common.calcSomaPercValor(this.CustoBaseOffDesc(), this.Ipi).getRound(2); }
        }

        public decimal FreteValor
        {
            get { return Common.calcSomaPercValor(this.CustoBaseOffDesc(), this.Frete).getRound(2); }
        }

        public decimal SeguroValor
        {
            get { return Common.calcSomaPercValor(this.CustoBaseOffDesc(), this.Seguro).getRound(2); }
        }

        public decimal OutrosValor
        {
            get { return Common.calcSomaPercValor(this.CustoBaseOffDesc(), this.Outros).getRound(2); }
        }

        /// <summary>
        /// Negated so that it can be added to CustoBase as a reduction.
        /// </summary>
        public decimal DescontoValor
        {
            get { return (Common.calcSomaPercValor(this.CustoBase, this.Desconto)*-1).getRound(2); }
        }

        /// <summary>
        /// Also negative, but based on Preco and, unlike DescontoValor, not rounded.
        /// </summary>
        public decimal DescontoValorVenda
        {
            get { return (Common.calcSomaPercValor(this.Preco,this.Desconto) *-1); }
        }

        public decimal PrecoPraticadoOffDesc
        {
            get { return this.Preco + this.DescontoValorVenda; }
        }

        public decimal ComissaoValorVenda
        {
            get { return Common.calcSomaPercValor(this.PrecoPraticadoOffDesc, this.Comissao); }
        }

        /// <summary>
        /// Example: CustoReposicao 100 and IcmsCompraValor 12 give 88 for a branch outside the
        /// Simples regime, and 100 for an OptanteSimples branch, where the purchase ICMS is not
        /// credited.
        /// </summary>
        public decimal CustoReposicaoComCredIcms
        {
            get
            {
                decimal icmsCompraValor = decimal.Zero;
                if (!Login.get.Filial.OptanteSimples) { icmsCompraValor = this.IcmsCompraValor; }

                return this.CustoReposicao - icmsCompraValor;
            }
        }

        /// <summary>
        /// In the Calculo_Custo 0 branch, CustoReposicao + (markup − CustoReposicao) reduces to
        /// calcPrecoFinalByMarkup(CustoReposicaoComCredIcms, CustoOperacionalIcms). In the other
        /// branch the same cancelling leaves calcPrecoFinalByMarkup(CustoReposicaoComCredIcms −
        /// FreteValor, CustoOperacionalIcms). Margem is then applied to that amount.
        /// </summary>
        public decimal MargemValor
        {
            get
            {
                decimal valCalculado, custoReposicaoCalc;
                if (Login.get.Filial.Calculo_Custo == 0)
                {
                    valCalculado = Common.calcPrecoFinalByMarkup(this.CustoReposicaoComCredIcms, this.CustoOperacionalIcms) - this.CustoReposicao;
                    custoReposicaoCalc = this.CustoReposicao + valCalculado;
                }
                else
                {
                    valCalculado = Common.calcPrecoFinalByMarkup(this.CustoReposicaoComCredIcms - this.FreteValor, this.CustoOperacionalIcms) - (this.CustoReposicao - this.FreteValor);
                    custoReposicaoCalc = this.CustoReposicao - this.FreteValor + valCalculado;
                }

                return Common.calcSomaPercValor(custoReposicaoCalc, this.Margem);
            }
        }

        /// <summary>
        /// Relates the money profit to the credited cost. LucroVenda below relates the same profit
        /// to Preco instead.
        /// </summary>
        public decimal LucroCusto
        {
            get { return Common.calcPercByValor(this.CustoReposicaoComCredIcms, this.LucroCustoValor); }
        }

        /// <summary>
        /// Computes Preco less selling ICMS, operating cost, CustoReposicao and commission.
        /// DescontoValorVenda is negative, so adding it subtracts the discount, and non-Simples
        /// branches add back the purchase ICMS credit. Example: Preco 100, CustoReposicao 70 and
        /// IcmsCompraValor 5 on a non-Simples branch, with ICMS, operating-cost, commission and
        /// discount values all zero, give 100 − 70 + 5 = 35.
        /// </summary>
        public decimal LucroCustoValor
        {
            get
            {
                decimal icmsCompraValor = decimal.Zero;
                if (!Login.get.Filial.OptanteSimples) { icmsCompraValor = this.IcmsCompraValor; }

                return (this.Preco - this.IcmsValorVenda - this.CustoOperacionalValor - this.CustoReposicao - this.ComissaoValorVenda + this.DescontoValorVenda + icmsCompraValor);
            }
        }

        public decimal LucroVenda
        {
            get { return Common.calcPercByValor(this.Preco, this.LucroCustoValor); }
        }

        /// <summary>
        /// Sums CustoBase with the IcmsSt, Ipi, freight, insurance and other charges. The negative
        /// DescontoValor reduces the total. Plain Icms is not part of this sum.
        /// </summary>
        public decimal CustoCalculado
        {
            get { return (this.CustoBase + this.IcmsStValor + this.IpiValor + this.FreteValor + this.SeguroValor + this.OutrosValor + this.DescontoValor); }
        }

        /// <summary>
        /// By the same cancelling as in MargemValor, this equals
        /// calcPrecoFinalByMarkup(CustoReposicaoComCredIcms, CustoOperacionalIcms), the cost
        /// MargemValor uses when Calculo_Custo is 0.
        /// </summary>
        public decimal CustoFinal
        {
            get
            {
                decimal calc = Common.calcPrecoFinalByMarkup(this.CustoReposicaoComCredIcms, this.CustoOperacionalIcms) - this.CustoReposicao;
                return this.CustoReposicao + calc;
            }
        }

        public decimal PrecoSugerido
        {
            get { return this.CustoFinal + this.MargemValor; }
        }

        /// <summary>
        /// Gives zero while Margem is zero, so a price with no margin shows no suggestion.
        /// </summary>
        public decimal PrecoSugeridoFinal { get { return this.Margem.isNotZero() ? this.PrecoSugerido : decimal.Zero; } }

        /// <summary>
        /// Uses the Margem current at the time of the call, through MargemValor.
        /// </summary>
        public void calcCustoBase() { this.CustoBase = (this.CustoReposicao + this.MargemValor); }

        /// <summary>
        /// Order matters here. calcCustoBase runs first with the old Margem, and the new CustoBase
        /// feeds FreteValor through CustoBaseOffDesc, which the second branch below reads. Margem
        /// is overwritten last, from the price the markup produced.
        /// </summary>
        public void calcMargemByMarkup()
        {
            this.calcCustoBase();
            this.Preco = Common.calcPrecoFinalByMarkup(this.CustoReposicao, this.Markup);
            // The second branch subtracts the freight value, FreteValor.
            this.Margem = Login.get.Filial.Calculo_Custo.Equals(0) ? Common.calcPercByValor(this.CustoReposicao, this.Preco - this.CustoReposicao) : Common.calcPercByValor((this.CustoReposicao - this.FreteValor), (this.Preco - this.CustoReposicao));
        }

        /// <summary>
        /// Relates MargemValor to PrecoSugerido through calcPercByValor. It reads the current
        /// Margem, so set Margem before calling it.
        /// </summary>
        public void calcMarkupByMargem() { this.Markup = Common.calcPercByValor(this.PrecoSugerido, this.MargemValor); }


        public decimal CustoOperacionalValor
        {
            // Zero unless CustoOperacional is positive. The rate is applied to the discounted
            // selling price.
            get { return this.CustoOperacional > 0 ? Common.calcSomaPercValor(this.PrecoPraticadoOffDesc, this.CustoOperacional) : 0; }
        }

        public decimal CustoOperacionalIcms
        {
            // The operating-cost and ICMS rates are added into one rate, which CustoFinal and
            // MargemValor pass as the markup.
            get { return this.CustoOperacional + this.Icms; }
        }

        public decimal PrecoCustoAtual { get; set; }

        public decimal PrecoNovo { get; set; }

        /// <summary>
        /// Setting it stores the typed price and back-solves Margem against CustoFinal, so
        /// PrecoNovo and Margem stay in step. Reading returns PrecoNovo unchanged.
        /// </summary>
        public decimal PrecoNovoCalc { get { return this.PrecoNovo; } set { this.PrecoNovo = value; this.Margem = Common.calcPercByValor(this.CustoFinal, value - this.CustoFinal); } }

        /// <summary>
        /// Reads zero while no new price is staged. Writing stores Margem first and then recomputes
        /// PrecoNovo from PrecoSugerido, so the new price reflects the new margin.
        /// </summary>
        public decimal MargemNovo
        {
            get
            {
                if (this.PrecoNovo.isZero()) { return 0; } else { return this.Margem; }
            }
            set
            {
                this.Margem = value;
                this.PrecoNovo = this.PrecoSugerido;
            }
        }

        /// <summary>
        /// The cost must be assigned before Margem is passed back through MargemNovo: the setter
        /// then recomputes PrecoNovo from the new cost while keeping the existing margin.
        /// </summary>
        public void calculeNovoPrecoAPartirCustoNovo(decimal novoCustoReposicao)
        {
            this.CustoReposicao = novoCustoReposicao;
            this.MargemNovo = this.Margem;
        }

        public decimal MargemAnterior { get; set; }

        /// <summary>
        /// The percentage comes from Common.calcMargem of the new price against the current one.
        /// DifValor is the plain difference and is positive when the new price is higher.
        /// </summary>
        public decimal DifPerc { get { return (Common.calcMargem(this.PrecoNovo, this.Preco)); } }

        public decimal DifValor { get { return (this.PrecoNovo - this.Preco); } }

        public bool isPrecoAlterado() { return (!this.PrecoNovo.Equals(this.Preco)); }

        public decimal MargemAtual
        {
            get
            {
                // Zero unless CustoReposicao is positive and Preco is nonzero. When Preco equals
                // PrecoSugerido and a Margem is set, the stored Margem is reported. Otherwise the
                // margin is measured between CustoReposicao and Preco.
                return this.CustoReposicao > 0 && this.Preco.isNotZero() ? (this.MargemAtualDifValor.isZero() && this.Margem.isNotZero() ? this.Margem : Util.Extensions.DecimalExtensions.calcPercBetweenValues(this.CustoReposicao, this.Preco)) : 0.00M;
            }
        }

        public decimal MargemAtualDifValor
        {
            get { return (this.CustoReposicao.isGreaterThanZero() && this.Preco.isNotZero() ? this.Preco - this.PrecoSugerido : 0.00M); }
        }

        /// <summary>
        /// Delegates to the assigned TabelaPreco, so it follows whichever table object is attached.
        /// </summary>
        public bool isCustoMedio() { return (this.TabelaPreco.CustoMedio); }

        #endregion

        public ProdutoPromocao ProdutoPromocao { get; set; }

        #region Tipos
        public enum TIPOVARIACAOPRECO
        {
            AUMENTAR = 1,
            DIMINUIR = 2,
            MANTER = 3,
            CustomizadoValor = 4
        }

        /// <summary>
        /// The Descriptions are the displayed rounding steps, written with a decimal comma; the
        /// stored values run from 0 to 5.
        /// </summary>
        public enum VALOR_ARREDONDAMENTO
        {
            [Description("0,05")]
            Centavos05 = 0,
            [Description("0,10")]
            Centavos10 = 1,
            [Description("0,50")]
            Centavos50 = 2,
            [Description("0,90")]
            Centavos90 = 3,
            [Description("0,99")]
            Centavos99 = 4,
            [Description("1,00")]
            UmReal = 5
        }


        /// <summary>
        /// CUSTO_EM_REAIS and CUSTO_MEDIO are aliases sharing the values of PADRAO and MEDIO.
        /// </summary>
        public enum TIPO_CUSTO
        {
            PADRAO = 1,
            MEDIO = 2,
            CUSTO_EM_REAIS = PADRAO,
            CUSTO_MEDIO = MEDIO
        }
        #endregion
    }
}
