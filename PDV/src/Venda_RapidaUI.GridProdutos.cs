/*
 * Handles the product grid of the quick-sale control. Double-click or Enter validates that exactly
 * one product line is selected, then opens the extras dialog for that line, saves, checks extras
 * printing and resets the screen. New items can also open the extras dialog automatically when the
 * configuration allows it. Product import and tax recalculation each run their business call and
 * refresh the list or totals. Failures in these paths are caught and shown as messages; only
 * selectItemAdicionais passes its exception on.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using BLL;
using BLL.Toledo;
using DAL;
using Entity;
using Entity.Configs;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Financeiro;
using Util.Exceptions;
using Util.Extensions;

#endregion

namespace PDV {
    /// <summary>
    ///     Interaction logic for venda_rapidaUI.xaml
    /// </summary>
    public partial class Venda_RapidaUI : UserControl, IDisposable {

        #region Movimento_Produtos Grid

        #region Visualizacao

        /// <summary>
        /// Each shortcut keeps the key sequence that triggers it in its Description attribute.
        /// </summary>
        private enum ATALHO_PDV {
            [Description("--")]
            ATIVA_MODO_TROCA,
            [Description("-")]
            REMOVE_FINANCEIRO,
            [Description("*")]
            FOCO_QTDE,
            [Description("+")]
            BUSCA_COMANDA,
            [Description("/")]
            BuscaCodigoCancelamento,
        }

        #endregion

        #region Eventos TableView
        
        private void tableViewProdutos_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => editItemAdicionais();
        
        private void tableViewProdutos_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                editItemAdicionais();
        }

        /// <summary>
        /// The dialog opens only when extras are enabled, automatic selection is on and the product
        /// has at least one extra.
        /// </summary>
        void selectItemRallenormente(Movimento_Produto movProd) {
            if (Login.get.PDV.HabilitarAdicionais &&
                Login.get.PDV.SelecionaItemAuto &&
                AdicionalBLL.hasAnyAdicional(movProd.Produto)
               ) selectItemAdicionais(movProd);
        }

        /// <summary>
        /// Throws ExceptionFP when zero or several rows are selected, or when the row's PDV_Mode is
        /// not PRODUTO. A total or payment line, for example, fails here. Last, MovimentoBLL checks
        /// the current movement.
        /// </summary>
        private void isValidSelectItem() {
            if (tableViewProdutos.Grid.GetSelectedRowHandles().Length.isZero()) throw new ExceptionFP("Selecione um produto.");
            if (tableViewProdutos.Grid.GetSelectedRowHandles().Length > 1) throw new ExceptionFP("Selecione apenas um produto.");
            if (!gridProdutos.getIntValueFromSelectedItem("PDV_Mode").Equals(((int)Movimento_Linha_PDV.PDV_MODE.PRODUTO))) throw new ExceptionFP("Linha inválida");
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(selObject);
        }

        private void editItemAdicionais() {
            try {
                if (Login.get.PDV.HabilitarAdicionais) {
                    isValidSelectItem();
                    // The grid row is matched to its movement product by the Linha value, and the
                    // first match is used.
                    var selMovProd = selObject.ProdutosOnlyEntradaSaida.Where(i => i.Linha.Equals(gridProdutos.getIntValueFromSelectedItem("Linha")))
                                              .FirstOrDefault();
                    selectItemAdicionais(selMovProd);
                    // Order matters: the extras are saved before the print check, and the screen
                    // is reset last.
                    callGravar(false);
                    verificaImpressaoRallenor(selMovProd);
                    resetaTela();
                }
            } catch (Exception e) {
                // Any failure, including the selection messages above, is reported through the
                // main window and not rethrown.
                principal.setResult(e.getExceptionMessage());
            }
        }

        private void selectItemAdicionais(Movimento_Produto movProd)
        {
            try
            {
                // The barcode field is disabled while the modal dialog is open. The finally block
                // re-enables it even when the dialog throws, and the exception still reaches the
                // caller.
                txtEan.IsEnabled = false;
                new VendaRapidaUIAdicionais(this, movProd).ShowDialog();
                txtEan.IsEnabled = true;
            }
            catch 
            {
                throw;
            }
            finally
            {
                txtEan.IsEnabled = true;
            }

        }

        #endregion

        /// <summary>
        /// Validates that import is allowed, opens the import dialog, saves automatically and
        /// refills the product list. On error it shows a message and calls setTxtEan(true).
        /// </summary>
        public void callImportarProdutosMovimento() {
            try {
                MovimentoBLL.validImportProdutos(selObject);
                new SaidaUI_ImportProdutos(selObject, Entity.Keys.TIPO.MOVIMENTO).ShowDialog();
                MovimentoBLL.saveAutomatico(selObject);
                fillListProdutos();
            } catch (Exception e) {
                mensagemPdv(e.getExceptionMessage(), "", MessageBoxImage.Hand, true);
                setTxtEan(true);
            }
        }


        /// <summary>
        /// Taxes are recalculated first so the total uses the new values.
        /// </summary>
        public void callRecalcularImpostos() {
            try {
                MovimentoBLL.recalculoDeImposto(selObject);
                calcTotalNota();
            } catch (Exception e) {
                mensagemPdv(e.getExceptionMessage(), "", MessageBoxImage.Hand, true);
                setTxtEan(true);
            }
        }
        #endregion Movimento_Produtos Grid
    }
}
