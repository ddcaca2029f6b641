/*
 * A WPF user control that lists the price tables (TabelaPreco) of one tipoTabela in a combo box.
 * On Loaded it records the owner window, runs the validation and then loads the list. The list
 * puts a blank TabelaPreco first, followed by TabelaPrecoBLL.listAll(tipoTabela). It then selects
 * the entry whose Ide matches the stored tabelaPreco. The TabelaPreco getter returns the combo's
 * selected item, not the stored field. Reads therefore follow the user's choice, while writes only
 * set the target that fillTabelaPreco matches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;
using System.Data;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using Util.Exceptions;
using Util.Extensions;
using System.Collections.Generic;

namespace MibeVio.Configuracoes.Components
{
    public partial class TabelaPrecoComponent : UserControl
    {
        #region [Variaveis]
        /// <summary>
        /// Target selection written by the setter. fillTabelaPreco, run by the setter and on
        /// Loaded, reads its Ide.
        /// </summary>
        TabelaPreco tabelaPreco;
        Window owner;
        /// <summary>
        /// Items of the combo. It starts empty, so a match attempted before Loaded finds nothing.
        /// </summary>
        private List<TabelaPreco> tabelasPreco = new List<TabelaPreco>();

        public static readonly DependencyProperty comboBoxEditWidthProperty =
          DependencyProperty.Register("comboBoxEditWidth",
              typeof(double),
              typeof(TabelaPrecoComponent),
              new FrameworkPropertyMetadata((double)0.0));

        /// <summary>
        /// Alignment for the combo, defaulting to Stretch.
        /// </summary>
        public static readonly DependencyProperty comboBoxEditHorizontalAlignmentProperty =
            DependencyProperty.Register("comboBoxEditHorizontalAlignment",
                typeof(HorizontalAlignment),
                typeof(TabelaPrecoComponent),
                new FrameworkPropertyMetadata(HorizontalAlignment.Stretch));
        #endregion
        #region [GET-SET]
        public TabelaPreco TabelaPreco
		{
			get { return ((TabelaPreco)cbxTabela.SelectedItem); }
			set
			{
				tabelaPreco = value;
				fillTabelaPreco();
			}
		}
		/// <summary>
		/// Filter passed to listAll when the list loads on Loaded, so it is read at that moment.
		/// </summary>
		public TabelaPreco.TipoTabela tipoTabela { get; set; }

        public double comboBoxEditWidth
        {
            get { return (double)GetValue(comboBoxEditWidthProperty); }
            set { SetValue(comboBoxEditWidthProperty, value); }
        }

        public HorizontalAlignment comboBoxEditHorizontalAlignment { get => (HorizontalAlignment)GetValue(comboBoxEditHorizontalAlignmentProperty); set => SetValue(comboBoxEditHorizontalAlignmentProperty, value); }
        #endregion
        #region [Métodos]
        public TabelaPrecoComponent()
        {
            InitializeComponent();
        }

        private void validRequiredProperties(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(this) == false)
                {
                    if (tipoTabela == null) throw new ExceptionFP("Informe o tipo que deseja buscar.");
                }
            }
            catch (Exception erro)
            {
                e.Handled = true;
                owner.callWithParameter("setStatus", erro.getExceptionMessage());
            }
        }

        private void fillListTipoTabela()
        {
            // The blank first entry gives the combo a "no table" item ahead of the loaded tables.
            tabelasPreco = new List<TabelaPreco>() { new TabelaPreco() };
            tabelasPreco.AddRange(TabelaPrecoBLL.listAll(tipoTabela));
            cbxTabela.ItemsSource = tabelasPreco;
            cbxTabela.RefreshData();
            fillTabelaPreco();
        }

        public void fillTabelaPreco()
        {
            // Matches the target by Ide against the loaded list. When nothing matches, such as
            // before the list loads, it falls back to a new TabelaPreco.
            cbxTabela.SelectedItem = tabelasPreco.Where(i => i.Ide.Equals(tabelaPreco.Ide)).FirstOrDefault()
                                                                    ?? new TabelaPreco();
        }
        #endregion
        #region [Eventos]
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			owner = Window.GetWindow(this);
            validRequiredProperties(sender, e);
            // Loads the list after validation, even when validation has just reported a failure.
            fillListTipoTabela();
        }
        #endregion
    }
}
