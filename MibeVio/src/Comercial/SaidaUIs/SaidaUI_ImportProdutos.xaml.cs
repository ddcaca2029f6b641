/*
 * A ribbon window that lets the user find outbound ("S") movements and copy their products into
 * the movement given to the constructor. The search can be narrowed by date range, branch,
 * customer, operation and sequence number. The operation, customer and branch lookups each keep
 * their choice in a sel* field. The matching fill* method copies that choice into a code box and a
 * name label, and updateLinq reads the sel* fields to run the search. Importing walks the grid's
 * selected rows, loads each movement by its Ide, merges its products into the target movement and
 * then closes the window.
 */
using BLL;
using DAL;
using DevExpress.Xpf.Grid;
using Entity;
using static Entity.Keys;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.FilialUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.CRM;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Util.Exceptions;
using static BLL.CommonBLL;
using static Entity.Tela;
using static Util.Exceptions.ExceptionFP;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUI_ImportProdutos : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// Target movement that receives the imported products; it also supplies the starting
        /// customer filter.
        /// </summary>
        private  Entity.Movimento selMovimento { get; set; }
        private Entity.Cli_For selCliente { get; set; }
        private Entity.Filial selFilial { get; set; }
        private Entity.Operacao selOperacao { get; set; }
        /// <summary>
        /// Holds the last search result and is bound to the grid as its ItemsSource.
        /// </summary>
        List<Entity.Movimento> movs { get; set; } = new List<Entity.Movimento>();
        DateTime dataIN { get; set; }
        DateTime dataFN { get; set; }
        int sequencia { get; set; }
        /// <summary>
        /// Passed to App.valCurrentUserActive when the window opens; defaults to INSERIR.
        /// </summary>
        Entity.Keys.TIPO tipoTela = TIPO.INSERIR;
        public SaidaUI_ImportProdutos(Entity.Movimento movimento, Entity.Keys.TIPO tipo = TIPO.INSERIR)
        {
            selMovimento = movimento;
            selCliente = movimento.Cli_For;
            // A new Operacao stands for "no operation chosen"; its Codigo is what the search
            // sends.
            selOperacao = new Entity.Operacao();
            tipoTela = tipo;
            // Runs last because the fill methods it calls read selCliente and selOperacao set
            // above.
            initializeWindow();
        }
        #region Windows
        private void initializeWindow()
        {
            InitializeComponent();

            // Access checks and the opening log run before any field is filled.
            App.valCurrentUserActive(tipoTela);
            CommonBLL.valPermissao(Tela.ImportarProdutosMovimento, Tipo.SLAVE);
            LogBLL.save(Tipo.ABERTURA, Tela.ImportarProdutosMovimento.logAcessou(), Tela.ImportarProdutosMovimento);

            // Branch defaults to the logged-in branch; fillFilial(true) only displays it and skips
            // the lookup from the still-empty text box.
            selFilial =Login.get.Filial;
            fillOperacao();
            fillCliente();
            fillFilial(true);

            // Default range is the last 30 days ending today, e.g. a window opened on the 31st
            // starts on the 1st of the same month.
            txtSearch_DataIN.EditValue = DateTime.Now.Date.AddDays(-30);
            txtSearch_DataFN.EditValue = DateTime.Now.Date;

        }
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape hides the window rather than closing it, so the instance and its state
            // survive.
            if (e.Key == Key.Escape)
                Hide();
        }

        #endregion
        #region Datagrid
        public void updateLinq()
        {
            // "S" limits the search to outbound movements.
            string status = "S";
                Entity.Movimento.TIPO_BUSCA_MOVIMENTO tipoBusca_Mov = new Entity.Movimento.TIPO_BUSCA_MOVIMENTO();
               dataIN = txtSearch_DataIN.getDateTimeValue();
                dataFN =    txtSearch_DataFN.getDateTimeValue();
                 sequencia = txtSearch_Seq.getIntValue();
                movs = MovimentoBLL.listMovimentosComProdutos(dataIN ,dataFN,status,tipoBusca_Mov, selFilial.Codigo,selCliente.Ide,selOperacao.Codigo,true,sequencia,false);
                grid.ItemsSource = movs;
                grid.RefreshData();
                // Clears any selection so row handles from an earlier result are not imported.
                tableView1.DataControl.UnselectAll();
        }
        void validForm()
        {
            // Dates are checked only when no sequence is typed; with a sequence, empty dates pass.
            if (txtSearch_Seq.getIntValue() == 0)
            {
                // 1900-01-01 is treated as an empty date here.
                if (txtSearch_DataIN.getDateTimeValue() == new DateTime(1900, 1, 1))
                    throw new ExceptionFP("Data inicial é obrigatória");
                if (txtSearch_DataFN.getDateTimeValue() == new DateTime(1900, 1, 1))
                    throw new ExceptionFP("Data final é obrigatória");
                // Equal start and end dates pass; only a start after the end is rejected.
                if (txtSearch_DataIN.getDateTimeValue() > txtSearch_DataFN.getDateTimeValue())
                    throw new ExceptionFP("Data inicial deve ser menor do que a final!");

            }
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();
                updateLinq();

            }
            catch (ExceptionFP ex)
            {
                // Validation messages go to the status bar; unexpected errors open a message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());

            }
        }
        #endregion
        #region Manutenção
        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Throws when no row is selected, and that message lands in the status bar.
                validSelectedRowManutencao();
                Entity.Movimento mp = null;
                // Movements are imported one at a time. If one fails, the loop stops and the
                // window stays open with the error, and imports already done are not undone here.
                foreach (int row in tableView1.Grid.GetSelectedRowHandles())
                {
                    mp = MovimentoBLL.get(grid.getValueFromRow<Guid>(tableView1,this.colIde.FieldName, row));
                    MovimentoBLL.importProdutosMovimentoAgrupado(mp, selMovimento);
                }
                // Closes, unlike Escape, which only hides.
                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        void validSelectedRowManutencao()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length == 0)
                throw new Exception("Selecione ao menos um registro");
        }
        #endregion

        #region Operacao

        private void fillOperacao()
        {
            txtOperacao.Text = selOperacao.Codigo.ToString();
            lblOperacao__Nome.Label = selOperacao.Nome;

            // A code of 0 means nothing is chosen, so the box shows empty text instead of "0".
            if (selOperacao.Codigo == 0)
                txtOperacao.Text = string.Empty;
        }

        private void callSearchOperacao(string start_filtro)
        {
            // entrada_saida "S" restricts the search dialog to outbound operations.
            using (OperacaoSearchUI ui = new OperacaoSearchUI(filtro: start_filtro, entrada_saida: "S"))
            {
                ui.ShowDialog();
                // Whatever the dialog returns replaces the selection directly, and the form is
                // refilled from it.
                selOperacao = ui.selectedObject;
                fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.Text);
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchOperacao(txtOperacao.Text);
        }

        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtOperacao.Text))
                {
                    int codigo;
                    // Non-numeric text clears the operation instead of searching by name.
                    if (int.TryParse(txtOperacao.Text, out codigo))
                    {
                            // The user's right to the operation is checked before it is loaded; a
                            // refusal throws and the catch blocks clear the field.
                            FuncionarioBLL.validOperacao(Login.get.User, txtOperacao.getIntValue());
                        selOperacao = OperacaoBLL.get(txtOperacao.getIntValue(),Entity.Operacao.ENTRADA_SAIDA.SAIDA);
                    }
                    else
                        selOperacao = new Entity.Operacao();
                }
                else
                    selOperacao = new Entity.Operacao();
                fillOperacao();

            }
            catch (ExceptionFP ex)
            {
                // On any failure the operation is cleared so a rejected code does not stay as a
                // search filter.
                selOperacao = new Entity.Operacao();
                fillOperacao();
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                selOperacao = new Entity.Operacao();
                fillOperacao();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion
        #region Cliente

        private void fillCliente()
        {
            // Same display rule as fillOperacao: code 0 shows an empty box.
            txtCliente.Text = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;
            if (selCliente.Codigo == 0)
                txtCliente.Text = string.Empty;
        }

        private void callSearchCliente(string start_filtro)
        {
            // Opens the customer search filtered to customers, using the PDV window layout.
            using (Cliente_SearchUI ui = new Cliente_SearchUI(start_filtro,Entity.Cli_For.TIPO.CLIENTE, winType: Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PDV))
            {
                ui.ShowDialog();
                selCliente = ui.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchCliente(txtCliente.Text);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtCliente.Text))
                {
                    long codigo;
                    if (long.TryParse(txtCliente.Text, out codigo))
                    {
                        // Loads the customer whose code was typed.
                        selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
                    }
                    else selCliente = new Entity.Cli_For();
                }
                else
                    selCliente = new Entity.Cli_For(); 
                    // Runs after either branch. If the lookup throws, selCliente keeps its
                    // previous value and the box is not refilled.
                    fillCliente();

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchCliente(txtCliente.Text);
                
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion
        #region Filial
        private void callFilialSearch(string start_filtro)
        {
            using (FilialUI_Search ui = new FilialUI_Search(start_filtro))
            {
                ui.ShowDialog();
                // The dialog's filialSelected replaces the branch, and fillFilial(true) then shows
                // it without another lookup.
                selFilial = ui.filialSelected;
                fillFilial(true);
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callFilialSearch(txtFilial_Codigo.Text);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // false makes fillFilial read the branch code back from the text box.
                fillFilial(false);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
          callFilialSearch(txtFilial_Codigo.Text);
        }

        private void fillFilial(bool search)
        {
            if (!search)
            {
                int cod;
                // The parse uses DisplayText, while the lookup uses getIntValue; non-numeric text
                // resets to an empty Filial.
                if (int.TryParse(txtFilial_Codigo.DisplayText, out cod))
                    selFilial = FilialBLL.get(txtFilial_Codigo.getIntValue());
                else selFilial = new Filial();
            }

            // Code 0 is shown as an empty box, matching the other lookups.
            txtFilial_Codigo.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;



            if (selFilial.Codigo == 0)
                txtFilial_Codigo.Text = string.Empty;
        }
        #endregion


    }
}
