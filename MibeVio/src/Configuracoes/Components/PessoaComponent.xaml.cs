/*
 * A WPF user control for choosing a person (Cli_For). The user can type a code, use a search
 * dialog, or create or edit a person in ClienteUI. Every path ends in fillCliente, which shows the
 * code and name and raises PessoaChanged so the host sees each new selection. The dependency
 * properties tipoPessoa and configWindowSearch are passed to Cliente_SearchUI to shape the search.
 * The owner window captured on Loaded receives error messages as status text. The constructor
 * leaves pessoa unassigned, and fillCliente and editCliente_Click read its members without a null
 * check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.CRM;
using Entity.Configs;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace MibeVio.Configuracoes.Components
{
    public partial class PessoaComponent : UserControl
    {
        #region [Variáveis]
        /// <summary>
        /// Current selection. It is null until the Pessoa setter, a search, a code lookup or the
        /// new-person dialog assigns it.
        /// </summary>
        Cli_For pessoa;
        /// <summary>
        /// Public, and assigned on Loaded. The error handlers report through it.
        /// </summary>
        public Window owner;

        public static readonly DependencyProperty buttonEditWidthProperty =
            DependencyProperty.Register("buttonEditWidth",
                typeof(double),
                typeof(PessoaComponent),
                new FrameworkPropertyMetadata((double)0.0));

        /// <summary>
        /// Defaults to Collapsed, so the add button stays hidden unless a host sets this.
        /// </summary>
        public static readonly DependencyProperty addButtonVisibilityProperty =
            DependencyProperty.Register("addButtonVisibility",
                typeof(Visibility),
                typeof(PessoaComponent),
                new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Defaults to Collapsed, so the edit button stays hidden unless a host sets this.
        /// </summary>
        public static readonly DependencyProperty editButtonVisibilityProperty =
            DependencyProperty.Register("editButtonVisibility",
                typeof(Visibility),
                typeof(PessoaComponent),
                new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Defaults to Ambos and is handed to Cliente_SearchUI to pick which kind of person the
        /// search lists.
        /// </summary>
        public static readonly DependencyProperty tipoPessoaProperty =
            DependencyProperty.Register("tipoPessoa",
                typeof(Cli_For.TIPO),
                typeof(PessoaComponent),
                new PropertyMetadata(Cli_For.TIPO.Ambos));

        /// <summary>
        /// Search window configuration handed to Cliente_SearchUI, with
        /// CLIENTE_ADD_ALTER_ATIVAR_DEVOLVOLUCAO as the default.
        /// </summary>
        public static readonly DependencyProperty configWindowSearchProperty =
            DependencyProperty.Register("configWindowSearch",
                typeof(Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH),
                typeof(PessoaComponent),
                new PropertyMetadata(Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CLIENTE_ADD_ALTER_ATIVAR_DEVOLVOLUCAO));
        public static readonly DependencyProperty obrigaCnpjProperty =
            DependencyProperty.Register("obrigaCnpj",
                typeof(bool),
                typeof(PessoaComponent),
                new PropertyMetadata(false));
        #endregion
        #region [GET-SET]
        public Cli_For Pessoa
        {
            get { return pessoa; }
            set
            {
                // Setting refreshes the display and raises PessoaChanged through fillCliente.
                pessoa = value;
                fillCliente();
            }
        }
        public double buttonEditWidth
        {
            get { return (double)GetValue(buttonEditWidthProperty); }
            set { SetValue(buttonEditWidthProperty, value); }
        }
        public Visibility addButtonVisibility
        {
            get { return (Visibility)GetValue(addButtonVisibilityProperty); }
            set { SetValue(addButtonVisibilityProperty, value); }
        }
        public Visibility editButtonVisibility
        {
            get { return (Visibility)GetValue(editButtonVisibilityProperty); }
            set { SetValue(editButtonVisibilityProperty, value); }
        }
        public Cli_For.TIPO tipoPessoa
        {
            get { return (Cli_For.TIPO)GetValue(tipoPessoaProperty); }
            set { SetValue(tipoPessoaProperty, value); }
        }
        public Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH configWindowSearch
        {
            get { return (Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH)GetValue(configWindowSearchProperty); }
            set { SetValue(configWindowSearchProperty, value); }
        }
        public bool obrigaCnpj
        {
            get { return (bool)GetValue(obrigaCnpjProperty); }
            set { SetValue(obrigaCnpjProperty, value); }
        }
        #endregion
        #region [Métodos]
        public PessoaComponent()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Opens Cliente_SearchUI modally with the typed text as the starting filter. It takes
        /// selectedObject whatever the dialog result.
        /// </summary>
        void callSearchCliente(string start_filtro)
        {
            using (Cliente_SearchUI frmSearch =
              new Cliente_SearchUI(start_filtro, tipoPessoa, configWindowSearch))
            {
                frmSearch.ShowDialog();
                pessoa = frmSearch.selectedObject;
                fillCliente();
            }
        }
        private void fillCliente()
        {
            // emptyIfZero leaves the box blank for a zero code.
            txtCliente.Text = pessoa.Codigo.emptyIfZero();
            lblCliente__Nome.Label = pessoa.Nome;
            // Raised on every refresh, including assignments through the setter. Handlers
            // therefore fire even when the same person is set again.
            OnPessoaChanged();
        }
        #endregion
        #region [Eventos]
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			owner = Window.GetWindow(this);
            validRequiredProperties(sender, e);
        }
        private void validRequiredProperties(object sender, RoutedEventArgs e)
        {
            try
            {
                // Skipped in the designer so the control can render there.
                if (DesignerProperties.GetIsInDesignMode(this) == false)
                {
                    if (tipoPessoaProperty == null) throw new ExceptionFP("Informe o tipo que deseja buscar.");
                    if (configWindowSearchProperty == null) throw new ExceptionFP("Configuração da tela de pesquisa não definida.");
                }
            }
            catch (Exception erro)
            {
                // Marks Loaded as handled and reports the message to the owner window.
                e.Handled = true;
                owner.callWithParameter("setStatus", erro.getExceptionMessage());
            }
        }

        public delegate void pessoaChangedEventHandler(Cli_For PessoaChanged);
        public event pessoaChangedEventHandler PessoaChanged;
        /// <summary>
        /// Passes the current pessoa to subscribers and does nothing when there are none.
        /// </summary>
        protected virtual void OnPessoaChanged()
        {
            if (PessoaChanged != null)
                PessoaChanged(pessoa);
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
		{
			callSearchCliente(txtCliente.Text);
		}
		private void newCliente_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Opens ClienteUI modally and takes its selectedObject as the new selection once
				// it closes.
				using (ClienteUI frmPessoa = new ClienteUI(true))
				{
					frmPessoa.ShowDialog();
					pessoa = frmPessoa.selectedObject;
					fillCliente();
				}
			}
			catch (Exception erro)
			{
				owner.callWithParameter("setStatus", erro.getExceptionMessage());
			}
		}
		private void txtCliente_KeyUp(object sender, KeyEventArgs e)
		{
			// The Down arrow in the code box opens the search, using the typed text as the filter.
			if (e.Key.Equals(Key.Down))
				callSearchCliente(txtCliente.Text);
		}
		private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				// Looks up the long code typed in the box through Cli_ForBLL.get, without the
				// tipoPessoa filter the search uses. Whatever it returns becomes the selection.
				pessoa = Cli_ForBLL.get(((DevExpress.Xpf.Editors.TextEdit)txtCliente).getLongValue());
				fillCliente();
			}
			catch (Exception erro)
			{
				owner.callWithParameter("setStatus", erro.getExceptionMessage());
			}
		}
		private void editCliente_Click(object sender, RoutedEventArgs e)
		{
			try
			{
                // An empty Ide on the current person stops the edit and reports "Selecione um
                // cliente" as status.
                if (pessoa.Ide.isEmpty()) throw new ExceptionFP("Selecione um cliente");
				// The editor receives a freshly loaded copy by Ide, not the displayed instance.
				ClienteUI frmPessoa = new ClienteUI(Cli_ForBLL.get(pessoa.Ide), false, true, false);
				frmPessoa.ShowDialog();
				// Reloads by the same Ide after the dialog closes, so changes saved in the editor
				// reach the display and PessoaChanged subscribers.
				pessoa = Cli_ForBLL.get(pessoa.Ide);
				fillCliente();
			}
			catch (Exception erro)
			{
				owner.callWithParameter("setStatus", erro.getExceptionMessage());
			}
		}

        #endregion
    }
}
