/*
 * A WPF user control for choosing an operation (Operacao). The user can type its code, open a
 * search dialog or create one in a dialog. Each path stores the chosen Operacao and then calls
 * fillOperacao to show its code and name. On Loaded, the control captures the owning window, which
 * later receives error text through callWithParameter("setStatus", ...), and checks that
 * tipoEntradaSaida is Entrada or Saida. tipoEntradaSaida is passed both to the search dialog and
 * to OperacaoBLL.get, so it shapes every lookup. The Operacao setter refreshes the display itself,
 * while the search and lost-focus paths write the field directly and call fillOperacao afterwards.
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
using MibeVio.Configuracoes.OperacaoUIs;

namespace MibeVio.Configuracoes.Components
{
    public partial class OperacaoComponent : UserControl
	{
		#region [Variaveis]
		/// <summary>
		/// Current selection. fillOperacao reads its members without a null check, so the
		/// constructor gives it an empty Operacao.
		/// </summary>
		Operacao operacao;
		/// <summary>
		/// Window hosting the control, assigned on Loaded. Every error handler sends its message to
		/// it, so those handlers rely on Loaded having run.
		/// </summary>
		Window owner;

        /// <summary>
        /// Width for the code editor, exposed as a dependency property so XAML can bind or style
        /// it. The default is 0.
        /// </summary>
        public static readonly DependencyProperty buttonEditWidthProperty =
          DependencyProperty.Register("buttonEditWidth",
              typeof(double),
              typeof(OperacaoComponent),
              new FrameworkPropertyMetadata((double)0.0));

        /// <summary>
        /// Defaults to Collapsed, so the add button stays hidden unless a host sets this.
        /// </summary>
        public static readonly DependencyProperty addButtonVisibilityProperty =
            DependencyProperty.Register("addButtonVisibility",
                typeof(Visibility),
                typeof(OperacaoComponent),
                new PropertyMetadata(Visibility.Collapsed));
        #endregion
        #region [GET-SET]
        public Operacao Operacao
		{
			get { return operacao; }
			// Goes through fillOperacao so the text box and label follow the new value.
			set
			{
				operacao = value;
				fillOperacao();
			}
		}
        /// <summary>
        /// Plain CLR property, not a dependency property. Unless it holds Entrada or Saida when
        /// Loaded fires, validRequiredProperties reports an error.
        /// </summary>
        public Operacao.ENTRADA_SAIDA tipoEntradaSaida { get; set; }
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
        #endregion
        #region [Métodos]
        public OperacaoComponent()
        {
            InitializeComponent();
            // Uses the setter, so the display starts from an empty Operacao, whose zero code shows
            // as blank text.
            Operacao = new Operacao();
        }
        /// <summary>
        /// Opens OperacaoSearchUI modally, using the typed text as the starting filter and the
        /// description of tipoEntradaSaida. It then takes the dialog's selectedObject whatever
        /// ShowDialog returned.
        /// </summary>
        void callSearchOperacao(string start_filtro)
        {
            try
            {
                // The dialog is disposed when the using block ends, after its selection has been
                // read.
                using (var frmSearch = new OperacaoSearchUI(start_filtro, tipoEntradaSaida.toStringDescription(), "", false))
                {
                    var ok = frmSearch.ShowDialog();
                    operacao = frmSearch.selectedObject;
                    fillOperacao();
                }
            }
            catch (Exception erro)
            {
                // Any failure from the dialog is shown as status text on the owner window rather
                // than propagating.
                owner.callWithParameter("setStatus", erro.getExceptionMessage());
            }
        }
        void callAddOperacao()
        {
            try
            {
                using (var frmAdd = new OperacaoUI())
                {
                    // ShowDialog returns a nullable bool, and only true replaces the selection.
                    // The assignment goes through the setter, so the display refreshes.
                    if (frmAdd.ShowDialog().Value)
                        Operacao = frmAdd.selObject;
                }
            }
            catch (Exception erro)
            {
                owner.callWithParameter("setStatus", erro.getExceptionMessage());
            }
        }

        public void fillOperacao()
        {
            // A zero code shows as empty text: a new Operacao leaves the box blank, while code 12
            // shows "12".
            txtOperacao.Text = operacao.Codigo.isZero() ? string.Empty : operacao.Codigo.ToString();
            lblOperacao__Nome.Label = operacao.Nome;
        }
        #endregion
        #region [Eventos]
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			owner = Window.GetWindow(this);
            // Runs after owner is captured so that a validation failure can be reported to it.
            validRequiredProperties(sender, e);
        }
        private void validRequiredProperties(object sender, RoutedEventArgs e)
        {
            try
            {
                // Skipped in the designer, so the control renders at design time without
                // tipoEntradaSaida.
                if (DesignerProperties.GetIsInDesignMode(this) == false)
                {
                    if (tipoEntradaSaida.Equals(Operacao.ENTRADA_SAIDA.Entrada) == false &&
                        tipoEntradaSaida.Equals(Operacao.ENTRADA_SAIDA.Saida) == false)
                        throw new ExceptionFP("A propriedade tipoEntradaSaida é obrigatória!");
                }
            }
            catch (Exception erro)
            {
                // Marks the Loaded event as handled when validation fails.
                e.Handled = true;
                owner.callWithParameter("setStatus", erro.getExceptionMessage());
            }
        }
        private void BtnSearch_Click(object sender, RoutedEventArgs e) => callSearchOperacao(txtOperacao.Text);
        private void BtnAdd_Click(object sender, RoutedEventArgs e) => callAddOperacao();
        private void TxtOperacao_KeyUp(object sender, KeyEventArgs e)
		{
			// The Down arrow in the code box opens the search, using the typed text as the filter.
			if (e.Key.Equals(Key.Down))
				callSearchOperacao(txtOperacao.Text);
		}
		private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				// Looks up the integer typed in the box, restricted by tipoEntradaSaida. The
				// result replaces the selection and is shown.
				operacao = OperacaoBLL.get(((DevExpress.Xpf.Editors.TextEdit)txtOperacao).getIntValue(), tipoEntradaSaida);
				fillOperacao();
			}
			catch (Exception erro)
			{
				owner.callWithParameter("setStatus", erro.getExceptionMessage());
			}
		}

        #endregion
    }
}
