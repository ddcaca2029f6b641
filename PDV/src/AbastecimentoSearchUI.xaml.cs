using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Linq;
using System.Windows;
using Util.Exceptions;

namespace PDV {
    /// <summary>
    /// Lists today's fuelings of the branch that no sale has taken yet; the chosen one is left in
    /// selObject and the window closes with DialogResult true.
    /// </summary>
    public partial class AbastecimentoSearchUI : ThemedWindow, IDisposable {
        public Fuel_Abastecimento selObject = new Fuel_Abastecimento();

        public AbastecimentoSearchUI() {
            InitializeComponent();
            gridAbastecimentos.ItemsSource = Fuel_AbastecimentoBLL.list(string.Empty, true, true).ToList();
        }

        private void confirmar() {
            selObject = gridAbastecimentos.SelectedItem as Fuel_Abastecimento ?? throw new ExceptionFP("Selecione um abastecimento.");
            DialogResult = true;
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) {
            try {
                confirmar();
            }
            catch (ExceptionFP ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void tableViewAbastecimentos_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => btnConfirmar_Click(sender, e);

        public void Dispose() {
        }
    }
}
