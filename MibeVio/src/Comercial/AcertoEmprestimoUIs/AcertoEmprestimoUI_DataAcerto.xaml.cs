/*
 * Collects the settlement date for a loan movement and writes it into that movement in place. The
 * constructor runs the bridge validation and stores the movement. InitializeWindow rejects
 * non-loan operations, and fillForm shows any date already set. Confirm validates the date and
 * copies it to selObject and to each item of ProdutosOnlyEntradaSaida before closing, so the
 * caller sees the result through the object it passed in.
 */
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using Util.Extensions;

namespace MibeVio.Comercial.AcertoEmprestimoUIs
{
    public partial class AcertoEmprestimoUI_DataAcerto : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        public Entity.Movimento selObject;

        public AcertoEmprestimoUI_DataAcerto(Entity.Movimento mov)
        {
            // This runs before the window is built, so an exception here stops construction before
            // any UI exists.
            BLL.MovimentoBLL.isValidOperacoesBridge(mov, false);
            selObject = mov;
            InitializeWindow();
        }

        private void InitializeWindow()
        {
            InitializeComponent();
            // A movement that is not a loan aborts construction with the user-facing exception
            // type.
            if (!selObject.Operacao.isEmprestimo()) throw new Util.Exceptions.ExceptionFP("Só é necessário preencher a data de acerto para movimentos do tipo empréstimo");
            fillForm();
        }

        private void fillForm()
        {
            // An unset (default) date leaves the editor empty instead of showing a placeholder
            // value.
            if (selObject.DataAcerto.isNotDefaultDate()) txtDataAcerto.EditValue = selObject.DataAcerto;
            if (selObject.isNotEditable) stkButtons.Visibility = Visibility.Collapsed;
            txtDataAcerto.Focus();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var _DataAcerto = txtDataAcerto.getDateTimeValue();
                if (_DataAcerto.isDefaultDate()) throw new Util.Exceptions.ExceptionFP("Insira uma data válida.");
                // Only the date parts are compared, so today passes whatever the time is, and
                // yesterday fails.
                if (DateTime.Now.Date > _DataAcerto.Date) throw new Util.Exceptions.ExceptionFP("A data não pode ser menor que a data atual.");
                selObject.DataAcerto = _DataAcerto;
                // The products carry the same date as the movement, so both stay consistent.
                foreach (var p in selObject.ProdutosOnlyEntradaSaida) p.DataAcerto = _DataAcerto;
                this.Close();
            }
            catch (Exception ex)
            {
                // Errors are shown in the status bar, and the window stays open for another try.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnDataAcerto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is a shortcut that fills in today's date with the time set to midnight.
                txtDataAcerto.EditValue = DateTime.Now.Date;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) { this.Close(); }
    }

}
