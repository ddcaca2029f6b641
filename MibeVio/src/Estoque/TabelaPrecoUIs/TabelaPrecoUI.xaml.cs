/*
 * Edits one price table (TabelaPreco) held in obj. Each constructor runs initializeWindow, which
 * checks the active user, loads the XAML, checks view permission, logs the access, resets the form
 * and makes every TextEdit select its text on focus. saveForm copies the controls into obj and
 * passes it to TabelaPrecoBLL.saveTransaction, while fillForm copies a stored record back into the
 * controls. The cost checkboxes are kept consistent: average cost implies cost, and cost zeroes
 * and locks the margin. Closing asks the parent list, if one was given, to refresh its grid.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using BLL;
using Util.Exceptions;

namespace MibeVio.Estoque.TabelaPrecoUIs
{
    /// <summary>
    /// Interaction logic for TabelaPrecoUI.xaml
    /// </summary>
    public partial class TabelaPrecoUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Parent list window, refreshed on close; the bool constructor leaves it null, so no grid
        /// is refreshed then.
        /// </summary>
        private TabelaPrecoView formPai;
        /// <summary>
        /// When true, every successful save closes the window, including save-and-continue.
        /// </summary>
        private bool closeOnSave = false;

        public void Dispose() { }

        /// <summary>
        /// Record being edited; clearForm replaces it with a fresh instance, so the next save works
        /// on a new object.
        /// </summary>
        public TabelaPreco obj = new TabelaPreco();

        public TabelaPrecoUI(TabelaPrecoView pai)
        {
            this.formPai = pai;
            initializeWindow();
        }

        /// <summary>
        /// initializeWindow must run before obj is assigned, because it calls clearForm, which
        /// would overwrite obj and the controls filled here.
        /// </summary>
        public TabelaPrecoUI(TabelaPreco o, TabelaPrecoView pai)
        {
            initializeWindow();
            obj = o;
            fillForm();
            this.formPai = pai;
        }

        public TabelaPrecoUI(bool close)
        {
            this.obj = new TabelaPreco();
            closeOnSave = close;
            initializeWindow();
        }

        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Tabela_Preco, Tipo.Consulta);
            LogBLL.save(Tipo.Consulta, Tela.Tabela_Preco.logAcessou(), Tela.Tabela_Preco);
            clearForm();
            // A class handler applies to every TextEdit in the application, not only this window;
            // BeginInvoke defers SelectAll until focus handling finishes, so the selection is not
            // undone.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) => (s as TextEdit).Dispatcher.BeginInvoke(new SimpleDelegate((s as TextEdit).SelectAll))));
        }

        private delegate void SimpleDelegate();

        private void clearForm()
        {
            txtNome.EditValue = string.Empty;
            chkCusto.IsChecked = false;
            chkCustoMedio.IsChecked = false;
            txtMargem.EditValue = 0.0M;
            obj = new TabelaPreco();
            bStatus.Content = string.Empty;
            txtNome.Focus();
        }

		/// <summary>
		/// close picks save-and-close over save-and-continue; ExceptionFP messages go to the status
		/// bar, other errors to a message box, and obj is not reset after saving.
		/// </summary>
		private void saveForm(bool close)
		{
			try
			{
				obj.Nome = txtNome.DisplayText;
				obj.Custo = chkCusto.IsChecked.Value;
				obj.Inativo = chkInativo.IsChecked.Value;
                obj.MargemPadrao = txtMargem.getDecimalValue();
                obj.CustoMedio = chkCustoMedio.IsChecked.Value;
				TabelaPrecoBLL.saveTransaction(obj);
				bStatus.Content = "Gravado";
				if (closeOnSave || close) Close();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) => saveForm(true);

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => saveForm(false);

        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();

        private void fillForm()
        {
            // An empty Ide marks an unsaved record, so the cleared defaults stay.
            if (!obj.Ide.Equals(Guid.Empty))
            {
                txtNome.EditValue = obj.Nome;
                chkCusto.IsChecked = obj.Custo;
                chkCustoMedio.IsChecked = obj.CustoMedio;
                chkInativo.IsChecked = obj.Inativo;
                txtMargem.EditValue = obj.MargemPadrao;
                // Runs after txtMargem is set, so a cost table shows margin 0 and a locked field
                // whatever margin was stored.
                fillMargemFieldByCusto();
            }
        }

        /// <summary>
        /// F2, F3 and F5 mirror the Gravar, Salvar e continuar and Limpar buttons.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2) saveForm(true);
            else if (e.Key == Key.F3) saveForm(false);
            else if (e.Key == Key.F5) clearForm();
        }

        private void Tabela_Preco_UI_Closing(object sender, CancelEventArgs e) { if (formPai != null) formPai.updateGrid(); }
        #region chkCusto
        /// <summary>
        /// Example: cost checked gives margin 0 and a disabled field; unchecked enables it and
        /// keeps its value.
        /// </summary>
        private void fillMargemFieldByCusto()
        {
            if (chkCusto.IsChecked.Value) txtMargem.EditValue = 0;
            txtMargem.IsEnabled = !chkCusto.IsChecked.Value;
        }

        /// <summary>
        /// Setting chkCusto raises chkCusto_EditValueChanged, which then locks the margin.
        /// </summary>
        private void chkCustoMedio_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (chkCustoMedio.IsChecked.Value)
            {
                chkCusto.IsChecked = true;
            }
        }

        private void chkCusto_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            fillMargemFieldByCusto();
            // Reverse rule; unchecking chkCustoMedio here causes no loop, because its handler acts
            // only when checked.
            if (!chkCusto.IsChecked.Value) chkCustoMedio.IsChecked = false;
        }
        #endregion
    }
}
