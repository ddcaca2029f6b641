/*
 * Edits the Valor_Outro amount of a Movimento and, on confirmation, recalculates it through
 * MovimentoBLL.calcFreteItens before closing. A movimento flagged isNotEditable can be viewed but
 * not confirmed, since the Confirm button is hidden.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using System.Data.SqlClient;
using Util.Exceptions;
using System.Windows.Controls;
using DevExpress.Xpf.Ribbon;
using Util;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Data.Linq.SqlClient;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Scheduling;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUI_DespesasAcessorias : DXRibbonWindow
    {
        #region "METODOS INIT"
        public Movimento selObj;
        public SaidaUI_DespesasAcessorias(Movimento mov)
        {
            MovimentoBLL.isValidOperacoesBridge(mov, false);
            this.InitializeComponent();
            this.selObj = mov;
            this.txValor.Focus();
            if (this.selObj.isNotEditable)
                this.btnConfirmar.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region "METODOS INTERFACE"
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Valor_Outro is assigned before calcFreteItens runs, so if the recalculation
                // throws, the new value stays on selObj while the window remains open with the
                // error in the status bar; a parse failure leaves selObj untouched.
                this.selObj.Valor_Outro = decimal.Parse(this.txValor.DisplayText);
                MovimentoBLL.calcFreteItens(this.selObj, false, false);
                this.Close();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => this.Close();

        #endregion
    }

}
