/*
 * Dialog for applying a discount, or else a surcharge or interest, to one of three targets, chosen
 * by the TipoDescontoAcrescimo passed in: a whole sale movement, a single product line, or a list
 * of financial accounts. The constructor stores the target, and configTela fills the base total
 * and seeds valorFinal. Each edit in the value, percent or final-value box recomputes the other
 * two into the lblValor, lblPerc and lblValor_Final labels. On confirm, confirmForm reads those
 * labels back, validates them against the employee's discount limit, and passes them to the
 * business layer for the chosen target. It then closes the control with true; cancel or Escape
 * closes it with false.
 */
using BLL;
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MibeVio.Interfaces;
using Util.Exceptions;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class Desconto_PDV : UserControl, IDisposable, IBuildable
    {
        /// <summary>
        /// Window settings exposed as properties; the backing fields below hold the defaults.
        /// </summary>
        public WindowStartupLocation WindowStartupLocation
        {
            get
            {
                return windowStartupLocation;
            }
            set
            {
                windowStartupLocation = value;
            }
        }

        public WindowStyle WindowStyle
        {
            get
            {
                return windowStyle;
            }
            set
            {
                windowStyle = value;
            }
        }

        public bool ShowIcon
        {
            get
            {
                return showIcon;
            }
            set
            {
                showIcon = value;
            }
        }

        public ResizeMode ResizeMode
        {
            get
            {
                return resizeMode;
            }
            set
            {
                resizeMode = value;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// Width and height can only be changed from inside the class; configTelMovimento and
        /// configTelaContas lower the height field to 340.
        /// </summary>
        public double WindowWidth
        {
            get
            {
                return windowWidth;
            }
            private set
            {
                windowWidth = value;
            }
        }

        public double WindowHeight
        {
            get
            {
                return windowHeight;
            }
            private set
            {
                windowHeight = value;
            }
        }

        /// <summary>
        /// True while the discount option is selected; false means surcharge, or interest in
        /// accounts mode. Every calculation adds or subtracts the entered amount based on this
        /// flag.
        /// </summary>
        public bool desconto = true;
        Entity.Movimento selMov;
        Movimento_Produto selMovProd;
        /// <summary>
        /// Running final value. configTela seeds it with the starting total, and the KeyUp handlers
        /// and calcValorFinal overwrite it. validForm then compares the final label against it.
        /// </summary>
        decimal valorFinal;
        public decimal valorPerc;
        public bool podeAlterarPreco;
        WindowStartupLocation windowStartupLocation = WindowStartupLocation.CenterScreen;
        WindowStyle windowStyle = WindowStyle.None;
        bool showIcon = false;
        ResizeMode resizeMode = ResizeMode.NoResize;
        string title = "Desconto";
        double windowWidth = 380d;
        double windowHeight = 400d;
        Entity.Enumerators.TipoDescontoAcrescimo comportamento;
        List<Entity.Financeiro_Conta> selContas;
        Entity.Funcionario func;

        private delegate void SimpleDelegate();

        public Desconto_PDV(Entity.Movimento mov, Entity.Movimento_Produto movimentoProd, bool alterapreco, List<Entity.Financeiro_Conta> selContas,
                                Entity.Enumerators.TipoDescontoAcrescimo comportamento, Entity.Funcionario func)
        {
            InitializeComponent();
            this.comportamento = comportamento;
            this.func = func;
            rdoDesconto.IsChecked = true;
            // A null movement is replaced by an empty one, so the selMov checks in validForm and
            // confirmForm do not dereference null.
            this.selMov = mov ?? new Entity.Movimento();
            this.selMovProd = movimentoProd;
            this.selContas = selContas;
            this.podeAlterarPreco = alterapreco;
            configTela();
            // The final box starts at the seeded total, so calcValorFinal shows a zero discount
            // and 0% at first.
            txtValor_Final.EditValue = valorFinal;
            calcValorFinal();

            // para todos os textEdit selecionar o texto todo quando receber focus.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var tb = (DevExpress.Xpf.Editors.TextEdit)s;
                tb.Dispatcher.BeginInvoke(new SimpleDelegate(tb.SelectAll));
            }));
            PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }

        #region Métodos
        /// <summary>
        /// Picks the setup routine for the target type; any other enum value leaves the screen and
        /// valorFinal unset.
        /// </summary>
        void configTela()
        {
            try
            {
                switch (this.comportamento)
                {
                    case Entity.Enumerators.TipoDescontoAcrescimo.Movimento:
                        configTelMovimento();
                        break;

                    case Entity.Enumerators.TipoDescontoAcrescimo.ProdutoMovimento:
                        configTelaMovProd();
                        break;
                    case Entity.Enumerators.TipoDescontoAcrescimo.Contas:
                        configTelaContas();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        void configTelMovimento()
        {
            try
            {
                // Movement mode starts from the movement total with its overall discount and
                // surcharge already applied. The base total shown comes from a different getter.
                this.valorFinal = selMov.getTotalProdutoComDescontoTotalAndAcrescimoTotal;
                this.windowHeight = 340;

                this.layValorUnit.Visibility = Visibility.Collapsed;
                this.txtValor_Total.EditValue = this.selMov.getTotalProdutoMenosPromocaoAndComissaoQueSomar;
                this.txtDesconto_Valor.Focus();
            }
            catch (Exception)
            {
                throw;
            }
        }

        void configTelaMovProd()
        {
            // The product line starts from its total minus its current discount.
            this.valorFinal = selMovProd.getValorTotalMenosDesconto;


            try
            {
                //Não exibe PROMOÇÃO quando for menor ou igual a 0
                if (selMovProd.Valor_Promocao > 0)
                    this.lyiPromo.Visibility = Visibility.Visible;
                else
                    this.lyiPromo.Visibility = Visibility.Collapsed;

                this.layValorUnit.Visibility = Visibility.Visible;
                // The unit price is rounded to the product's configured price decimals. The mask
                // uses the same count, so for Preco_Decimal 3 the mask is "n3".
                this.txtValor_Unit.EditValue = decimal.Round(selMovProd.Valor_Unit, (Int16)selMovProd.Produto.Preco_Decimal, MidpointRounding.AwayFromZero);
                this.txtValor_Unit.IsEnabled = this.podeAlterarPreco;
                this.txtValor_Unit.Mask = "n" + selMovProd.Produto.Preco_Decimal;

                this.txtValor_Promocao.EditValue = decimal.Round(selMovProd.Valor_Promocao, 2, MidpointRounding.AwayFromZero);

                this.txtQtde.EditValue = selMovProd.Qtde;
                this.txtQtde.Mask = "n" + selMovProd.Produto.Qtde_Decimal;

                this.txtValor_Total.EditValue = selMovProd.getValorTotalMenosDescontoPromocao;

                // desconto com acrescimo                
                this.rdoAcres.Visibility = Visibility.Visible;


                // The focus goes to the unit price only when the user may change prices; otherwise
                // it goes to the discount amount.
                if (this.podeAlterarPreco)
                    this.txtValor_Unit.Focus();
                else
                    this.txtDesconto_Valor.Focus();
            }
            catch (Exception)
            {
                throw;
            }
        }

        void configTelaContas()
        {
            try
            {
                // In accounts mode, the base and the starting final value are the sum of the
                // selected accounts' values. The interest option starts checked.
                this.valorFinal = selContas.Sum(i => i.Valor);
                this.Title = "Aplicar desconto / juros";
                this.rdoAcres.Content = "Juros (F2)";
                this.rdoAcres.IsChecked = true;
                this.windowHeight = 340;

                this.layValorUnit.Visibility = Visibility.Collapsed;
                this.txtValor_Total.EditValue = valorFinal;
                this.txtDesconto_Valor.Focus();
            }
            catch (Exception)
            {
                throw;
            }
        }

        void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape closes the control only when it sits directly in a Window; e.Handled
                // stops the key from reaching other handlers.
                if (e.Key == Key.Escape && this.Parent is Window)
                {
                    e.Handled = true;
                    this.Close(false);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Throws ExceptionFP on the first failed rule; the vl_final argument is not read. The unit
        /// and total price checks run only for a product line, and they also confirm the item is
        /// not cancelled.
        /// </summary>
        private void validForm(decimal vl_final, decimal perc)
        {
            if (this.selMovProd != null)
            {
                if (App.getDecimalTextBox(txtValor_Unit.DisplayText) <= 0)
                    throw new ExceptionFP("Valor unitário deve ser superior a zero");
                if (App.getDecimalTextBox(txtValor_Total.DisplayText) <= 0)
                    throw new ExceptionFP("Valor total deve ser superior a zero");

                Movimento_ProdutoBLL.validItemCancelado(this.selMovProd);
            }

            if (lblValor_Final.getDecimalValue() <= 0)
                throw new ExceptionFP("Valor final deve ser superior a zero");

            if (lblPerc.getDecimalValue() < 0)
                throw new ExceptionFP("Valor calculado não pode ser negativo");

            if (lblValor_Final.getDecimalValue() > valorFinal)
                throw new ExceptionFP("Total final não pode ser negativo");

            if (selMov.isNotEditable)
                throw new ExceptionFP("Movimento já efetivado.");

            //permissão de desconto
            if (perc > func.DescontoMaximo && this.desconto)
            {
                if (selMov?.Liberou_Saida ?? false)
                {
                    if (perc > selMov.Liberou_User.DescontoMaximo && !selMov.Liberou_User.Permissao_Grupo.Superusuario)
                        throw new ExceptionFP("Desconto superior ao permitido. Máximo autorizado " + func.DescontoMaximo.ToString("n"));
                }
                else
                    throw new ExceptionFP("Desconto superior ao permitido. Máximo autorizado " + func.DescontoMaximo.ToString("n"));
            }

        }

        /// <summary>
        /// Any exception from confirmForm is shown in a message box, and the control stays open.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                confirmForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        public void confirmForm()
        {
            try
            {
                bStatus.Content = string.Empty;

                // A movement-level surcharge needs the surcharge permission unless the movement
                // was released. For a discount of any target, the movement must first accept a
                // discount.
                if (!this.desconto && comportamento.Equals(Entity.Enumerators.TipoDescontoAcrescimo.Movimento) && !selMov.Liberou_Saida)
                    CommonBLL.valPermissao(Entity.Tela.Permite_Aplicar_Acrescimo_Na_Venda, Tipo.Modificar);
                else if (this.desconto)
                    this.selMov.validPossibilidadeDesconto(0);

                bool calculaDesconto = true;

                // Values are read from the labels filled by the KeyUp handlers and calcValorFinal,
                // not from the input boxes.
                decimal vl_final = lblValor_Final.getDecimalValue();
                decimal perc = lblPerc.getDecimalValue();
                decimal desc_valor = lblValor.getDecimalValue();
                // The movement total minus valorFinal gives the change in the movement total. It
                // is used only in the Movimento case.
                decimal nVlTotal = selMov.getTotalProdutoMenosPromocaoAndComissaoQueSomar - valorFinal;

                validForm(vl_final, perc);

                switch (comportamento)
                {
                    case Entity.Enumerators.TipoDescontoAcrescimo.Movimento:
                        MovimentoBLL.aplicaDescontoVenda(selMov, nVlTotal, vl_final, perc, desconto);
                        break;

                    case Entity.Enumerators.TipoDescontoAcrescimo.ProdutoMovimento:
                        // The possibly edited unit price is written to the line, and the line
                        // total is rebuilt before the discount is applied. For example, 2.5 units
                        // at 3.99 round to 9.98, minus the promotion.
                        decimal valorUnit = App.getDecimalTextBox(txtValor_Unit.DisplayText);
                        selMovProd.Valor_Unit = valorUnit;
                        decimal valorPromocao = txtValor_Promocao.getDecimalValue();
                        selMovProd.Valor_Total = decimal.Round(selMovProd.Valor_Unit * selMovProd.Qtde, 2, MidpointRounding.AwayFromZero) - valorPromocao;

                        aplicaDescontoProduto(desc_valor);
                        break;

                    case Entity.Enumerators.TipoDescontoAcrescimo.Contas:
                        aplicaDescJurosContas(vl_final, perc, desconto);
                        break;

                    default:
                        // Unknown target types skip the commission reset.
                        calculaDesconto = false;
                        break;
                }

                //se calcularam aplicar descontos ou acrescimo, calculam a comissão que incide sobre esse valor total.
                if (calculaDesconto)
                    selMov.resetComissao();

                // The dialog closes with true only when validation and the applying steps raise
                // nothing; otherwise the exception goes back to the caller.
                this.Close(true);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// A discount goes through the business-layer discount routine, with its flag set when the
        /// movement was not released. A surcharge is stored in Valor_Outro instead. The line totals
        /// are then recalculated in both cases.
        /// </summary>
        void aplicaDescontoProduto(decimal desc)
        {
            if (this.desconto)
                Movimento_ProdutoBLL.aplicarDesconto(selMov, selMovProd, desc, !(selMov?.Liberou_Saida ?? false), false);
            else
                selMovProd.Valor_Outro = desc;

            new Movimento_ProdutoBLL().calcularTotais(selMov, selMovProd, true, false, false);
        }

        void aplicaDescJurosContas(decimal valorFinal, decimal valorPerc, bool eDesconto)
        {
            // diff is positive for a discount and negative for interest. For example, accounts of
            // 100 and 50 with a final of 135 give 15, and a final of 165 gives -15. Validation
            // gets the signed diff and the spreading step gets its absolute value.
            decimal diff = selContas.Sum(i => i.Valor) - valorFinal;

            Financeiro_ContaBLL.validDiluirDesconto(selContas, valorPerc, diff, eDesconto);
            Financeiro_ContaBLL.diluirDesconto(selContas, valorPerc, Math.Abs(diff), eDesconto);
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close(false);
        }

        public void Dispose()
        {

        }

        private void txtDesconto_Valor_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab, the Shift keys and F13 leave the inputs untouched, so moving between fields
            // does not clear them.
            if (!new List<Object>() { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13 }.Contains(e.Key))
            {
                // The percent and final boxes are cleared because the amount box now drives the
                // calculation.
                txtDesconto_Perc.EditValue = null;
                txtValor_Final.EditValue = null;

                decimal valorUnit = App.getDecimalTextBox(txtValor_Unit.DisplayText);
                decimal valorPromocao = txtValor_Promocao.getDecimalValue();

                decimal nVlTotal = 0;
                // The base total is rebuilt from the target on every keystroke. valorFinal is
                // reset to it, so an empty box shows the base total as the final value.
                switch (this.comportamento)
                {
                    case Entity.Enumerators.TipoDescontoAcrescimo.Movimento:
                        this.valorFinal = nVlTotal = selMov.getTotalProdutoMenosPromocaoAndComissaoQueSomar;
                        break;
                    case Entity.Enumerators.TipoDescontoAcrescimo.ProdutoMovimento:
                        this.valorFinal = nVlTotal = decimal.Round((selMovProd.Qtde * valorUnit), 2, MidpointRounding.AwayFromZero) - valorPromocao;
                        break;
                    case Entity.Enumerators.TipoDescontoAcrescimo.Contas:
                        this.valorFinal = nVlTotal = selContas.Sum(i => i.Valor);
                        break;
                    default:
                        break;
                }

                txtValor_Total.EditValue = valorFinal;

                decimal perc = 0;
                decimal desc_valor = App.getDecimalTextBox(txtDesconto_Valor.DisplayText);

                // For example, a base of 200 and an amount of 30 give a final of 170 for a
                // discount or 230 for a surcharge, and 15% either way. The calculation is skipped
                // when the base is zero or negative, which avoids division by zero.
                if (!string.IsNullOrEmpty(txtDesconto_Valor.DisplayText) && nVlTotal > 0)
                {
                    if (desconto)
                    {
                        // Formatting with "n" and parsing back rounds the result to the current
                        // culture's number decimal digits.
                        this.valorFinal = decimal.Parse((nVlTotal - desc_valor).ToString("n"));
                    }
                    else
                    {
                        this.valorFinal = decimal.Parse((nVlTotal + desc_valor).ToString("n"));
                    }

                    perc = (desc_valor / nVlTotal * 100);
                }

                lblValor_Final.Content = this.valorFinal.ToString("n");
                lblPerc.Content = perc.ToString("n");
                lblValor.Content = desc_valor.ToString("n");
            }
        }

        private void txtDesconto_Perc_KeyUp(object sender, KeyEventArgs e)
        {
            if (!new List<Object>() { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13 }.Contains(e.Key))
            {
                // The amount and final boxes are cleared because the percent box now drives the
                // calculation.
                txtDesconto_Valor.EditValue = null;
                txtValor_Final.EditValue = null;

                decimal valorUnit = App.getDecimalTextBox(txtValor_Unit.DisplayText);
                decimal valorPromocao = txtValor_Promocao.getDecimalValue();

                decimal nVlTotal = 0;
                switch (this.comportamento)
                {
                    case Entity.Enumerators.TipoDescontoAcrescimo.Movimento:
                        this.valorFinal = nVlTotal = selMov.getTotalProdutoMenosPromocaoAndComissaoQueSomar;
                        break;
                    case Entity.Enumerators.TipoDescontoAcrescimo.ProdutoMovimento:
                        this.valorFinal = nVlTotal = decimal.Round((selMovProd.Qtde * valorUnit), 2, MidpointRounding.AwayFromZero) - valorPromocao;
                        break;
                    case Entity.Enumerators.TipoDescontoAcrescimo.Contas:
                        this.valorFinal = nVlTotal = selContas.Sum(i => i.Valor);
                        break;
                    default:
                        break;
                }

                txtValor_Total.EditValue = valorFinal;

                decimal perc = App.getDecimalTextBox(txtDesconto_Perc.DisplayText);
                decimal desc_valor = 0;

                if (!string.IsNullOrEmpty(txtDesconto_Perc.DisplayText) && nVlTotal > 0)
                {
                    // For example, 10% of a base of 250 gives 25, so the final is 225 for a
                    // discount or 275 for a surcharge.
                    desc_valor = perc / 100 * nVlTotal;
                    if (desconto)
                    {
                        this.valorFinal = decimal.Parse((nVlTotal - desc_valor).ToString("n"));
                    }
                    else
                    {
                        this.valorFinal = decimal.Parse((nVlTotal + desc_valor).ToString("n"));
                    }
                }

                lblValor_Final.Content = this.valorFinal.ToString("n");
                lblPerc.Content = perc.ToString("n");
                lblValor.Content = desc_valor.ToString("n");
            }
        }

        private void txtValor_Final_KeyUp(object sender, KeyEventArgs e)
        {
            if (!new List<Object>() { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13 }.Contains(e.Key))
            {
                // An empty final box leaves the labels as they were.
                if (!string.IsNullOrEmpty(txtValor_Final.DisplayText))
                {
                    calcValorFinal();
                }
            }
        }

        /// <summary>
        /// Works backwards from the final box to the amount and percent. The base is read from the
        /// displayed total rather than from the target.
        /// </summary>
        void calcValorFinal()
        {
            txtDesconto_Valor.EditValue = null;
            txtDesconto_Perc.EditValue = null;

            decimal perc = 0;
            decimal desc_valor = 0;

            decimal nVlTotal = App.getDecimalTextBox(txtValor_Total.DisplayText);
            if (nVlTotal > 0)
            {
                decimal vlFinal = txtValor_Final.getDecimalValue();
                // For example, a total of 100 and a final of 90 give 10 and 10%. For a surcharge,
                // a final of 110 gives -10, which is negated to 10, so the amount stays positive.
                desc_valor = nVlTotal - vlFinal;
                if (!desconto)
                    desc_valor *= -1;

                perc = (desc_valor / nVlTotal * 100);
                // When the total is not positive, the amount and percent stay 0 and valorFinal
                // keeps its previous value.
                this.valorFinal = vlFinal;
            }

            lblValor_Final.Content = this.valorFinal.ToString("n");
            lblPerc.Content = perc.ToString("n");
            lblValor.Content = desc_valor.ToString("n");
        }
        #endregion
        /// <summary>
        /// Switching to discount relabels the inputs and recomputes from the final box, so the
        /// amount and percent are shown with the new sign rule.
        /// </summary>
        private void rdoDesconto_Checked(object sender, RoutedEventArgs e)
        {
            this.desconto = true;
            liDescPerc.Label = "Desconto %";
            liDescValor.Label = "Desconto $";
            calcValorFinal();
        }

        /// <summary>
        /// Surcharge labels are used for movements and product lines, and interest labels for
        /// accounts; then everything is recomputed from the final box.
        /// </summary>
        private void rdoAcres_Checked(object sender, RoutedEventArgs e)
        {
            this.desconto = false;
            switch (this.comportamento)
            {
                case Entity.Enumerators.TipoDescontoAcrescimo.Movimento:
                    case Entity.Enumerators.TipoDescontoAcrescimo.ProdutoMovimento:
                    this.liDescPerc.Label = "Acréscimo %";
                    this.liDescValor.Label = "Acréscimo $";
                    break;
                case Entity.Enumerators.TipoDescontoAcrescimo.Contas:
                    this.liDescPerc.Label = "Juros %";
                    this.liDescValor.Label = "Juros $";
                    break;
            }
            
            calcValorFinal();
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 sets the flag before checking the radio button, so the flag is already true when
            // the check takes effect.
            if (e.Key == Key.F1)
            {
                this.rdoDesconto.IsChecked = this.desconto = true;
                return;
            }

            // F2 works only while the surcharge option is visible.
            if (e.Key == Key.F2 && this.rdoAcres.Visibility.Equals(Visibility.Visible))
            {
                this.desconto = false;
                this.rdoAcres.IsChecked = true;
                return;
            }
        }
    }
}
