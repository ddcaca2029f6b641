using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using DevExpress.Xpf.Editors;
using BLL;
using Util.Exceptions;
using System.Windows;

namespace MibeVio.Estoque.EntradaUIs
{
    /// <summary>
    /// Interação lógica para EntradaUIGerenciarSituacao.xam
    /// </summary>
    public partial class EntradaUIGerenciarSituacao
    {
        private Movimento selObject;

        public EntradaUIGerenciarSituacao(Movimento movimento)
        {
            InitializeComponent();

            // Every situation a movement can be in; TODOS is only the searches' "no filter".
            cbSituacao.Items.AddRange(Util.Enum<Movimento.SITUACAO_MOVIMENTO>.toItemCombobox.Where(i => i.Value != ((int)Movimento.SITUACAO_MOVIMENTO.TODOS).ToString()).ToArray());

            selObject = movimento;
            // Starting on the stored situation means confirming without a change writes the same
            // value back.
            cbSituacao.selectIndexFromIntValue(selObject.SituacaoMovimento);
        }

        private void callConfirmar()
        {
            try
            {
                // The value is set on the movement before the update call, so it stays changed in
                // memory even if that call throws.
                selObject.SituacaoMovimento = cbSituacao.getIntValue();

                MovimentoBLL.updateSituacaomovimento(selObject);

                DialogResult = true;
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
                Close();
        }

        private void biConfirmar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callConfirmar();
    }
}
