using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using BLL;
using Entity;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Lógica interna para SaidaUIGerenciarSituacao.xaml
    /// </summary>
    public partial class SaidaUIGerenciarSituacao : ThemedWindow
    {
        private Movimento selObject;

        public SaidaUIGerenciarSituacao(Movimento movimento)
        {
            InitializeComponent();
            // TODOS is the searches' "any situation", not a situation a sale is given.
            cbSituacao.Items.AddRange(Util.Enum<Movimento.SITUACAO_MOVIMENTO>.toItemCombobox.Where(i => i.Value != ((int)Movimento.SITUACAO_MOVIMENTO.TODOS).ToString()).ToArray());

            selObject = movimento;

            cbSituacao.selectIndexFromIntValue(selObject.SituacaoMovimento);
        }

        private void callConfirmar()
        {
            try
            {
                // Assigned before the update call, so if that call throws, the movement already
                // holds the new value while the error shows in the status bar.
                selObject.SituacaoMovimento = cbSituacao.getIntValue();

                MovimentoBLL.updateSituacaomovimento(selObject);

                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                callConfirmar();

            else if (e.Key.Equals(Key.Escape))
                this.Close();
        }

        private void biConfirmar_ItemClick(object sender, ItemClickEventArgs e)
        {
            callConfirmar();
        }
    }
}
