/*
 * Lets the user pick printers, scale serial settings and the cash drawer port, loading and saving
 * them through Impressoras. The constructor checks the user and permission and logs access. It
 * then calls checkArquivo, builds one printer list shared by every printer combo, and selects the
 * saved values. callSalvar reads every control and passes the values to Impressoras.savePrints;
 * the save button and the scale test both call it. A drawer port containing "COM" or equal to
 * "USB" is a listed choice; any other value is treated as TCP and lives in txtTCP.
 */
using BLL;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using Util.CustomClasses;

namespace MibeVio.Configuracoes.ImpressaoUIs
{
    /// <summary>
    /// Interaction logic for ImpressoraUI.xaml
    /// </summary>
    public partial class ImpressoraUI : DXRibbonWindow
    {
        /// <summary>
        /// Shared ItemsSource for all seven printer combos, so a combo's index matches a position
        /// here. Index 0 is a blank entry whose Value is empty.
        /// </summary>
        private List<ItemCombobox> listPrints = new List<ItemCombobox>();
        private string pesoBalanca = string.Empty;

        public ImpressoraUI()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            Extensions.fillFrom_BALANCA_MARCA(cbxBalancaMarca);
            CommonBLL.valPermissao(Tela.Configurar_Impressora, Tipo.Schema_New_DB);
            LogBLL.save(Tipo.Schema_New_DB, Tela.Configurar_Impressora.logAcessou(), Tela.Configurar_Impressora);

            // checkArquivo runs before any Impressoras value is read. fillImpressoras must fill
            // listPrints before the ItemsSource assignments and getIndexCombo calls below.
            Impressoras.checkArquivo();
            fillImpressoras();

            cbPrint_NFCe.ItemsSource = listPrints;
            cbPrint_Cfe.ItemsSource = listPrints;
            cbPrint_Ticket.ItemsSource = listPrints;
            cbPrint_Label.ItemsSource = listPrints;
            cbPrintFechamentoCaixa.ItemsSource = listPrints;
            cbPrintCarne.ItemsSource = listPrints;
            cbxGavetaPrint.ItemsSource = listPrints;

            // A saved printer that is no longer installed gives -1, leaving the combo with no
            // selection rather than a wrong printer. A saved empty name matches the blank item at
            // index 0.
            cbPrint_Ticket.SelectedIndex = getIndexCombo(Impressoras.printTicket);
            cbPrint_NFCe.SelectedIndex = getIndexCombo(Impressoras.printNFCe);
            cbPrint_Cfe.SelectedIndex = getIndexCombo(Impressoras.printCfe);
            cbPrint_Label.SelectedIndex = getIndexCombo(Impressoras.printLabel);
            cbPrintFechamentoCaixa.SelectedIndex = getIndexCombo(Impressoras.printFechamentoCaixa);
            cbPrintCarne.SelectedIndex = getIndexCombo(Impressoras.printCarne);



            txtLarguraTicket.EditValue = Impressoras.widthTicket;

            cbxBalancaMarca.selectIndexFromStringValue(Impressoras.balancaMarca.ToString());
            cbxBalancaPorta.selectIndexFromStringValue(Impressoras.balancaPorta.ToString());
            cbxBalancaBaundRate.selectIndexFromStringValue(Impressoras.balancaBaundRate.ToString());
            cbxBalancaDataBits.selectIndexFromStringValue(Impressoras.balancaDataBits.ToString());
            cbxBalancaParidade.selectIndexFromStringValue(Impressoras.balancaParidade.ToString());

            cbxGavetaPrint.SelectedIndex = getIndexCombo(Impressoras.gavetaPrint);

            string gaveta = Impressoras.gavetaPorta;
            // A saved value such as "COM3" or "USB" is selected directly. Any other value, for
            // example "LPT1", goes into txtTCP, and the port combo is set to index 1.
            if (gaveta.Contains("COM") || gaveta.Equals("USB"))
                cbxGavetaPorta.selectIndexFromStringValue(Impressoras.gavetaPorta.ToString());
            else
            {
                txtTCP.EditValue = gaveta;
                cbxGavetaPorta.SelectedIndex = 1;
            }

            // Runs after the port combo is set, so the TCP panel's visibility matches the loaded
            // value.
            fillTCPGaveta();

            txtQtdeLinhas.EditValue = Impressoras.linhasPorPagina;
        }
        /// <summary>
        /// Linear scan of listPrints using Equals on Value. The first match wins. It returns -1
        /// when nothing matches, including when value is null.
        /// </summary>
        private int getIndexCombo(string value)
        {
            int index = 0;
            foreach (ItemCombobox item in listPrints)
            {
                if (item.Value.Equals(value))
                    return index;
                index++;
            }
            return -1;
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            // The window closes even when saving fails, because callSalvar shows the error in a
            // message box instead of rethrowing it.
            callSalvar(sender, e);
            Close();
        }

        private void callSalvar(object sender, RoutedEventArgs e)
        {
            try
            {
                string ticket = cbPrint_Ticket.getStringValue();
                string nfce = cbPrint_NFCe.getStringValue();
                string cfe = cbPrint_Cfe.getStringValue();
                string label = cbPrint_Label.getStringValue();

                string fechamentocaixa = cbPrintFechamentoCaixa.getStringValue();

                string carne = cbPrintCarne.getStringValue();

                string width = txtLarguraTicket.getIntValue().ToString();

                string bMarca = cbxBalancaMarca.getStringValue();
                string bPorta = cbxBalancaPorta.getStringValue();
                string bBaund = cbxBalancaBaundRate.getStringValue();
                string bData = cbxBalancaDataBits.getStringValue();
                string bParidade = cbxBalancaParidade.getStringValue();

                string gPrint = cbxGavetaPrint.getStringValue();
                string gPorta = cbxGavetaPorta.getStringValue();
                // Same rule as the constructor: a port that is neither COM nor USB is replaced by
                // the text typed in txtTCP.
                if (!gPorta.Contains("COM") && !gPorta.Equals("USB"))
                    gPorta = txtTCP.DisplayText;

                string l = txtQtdeLinhas.DisplayText;
                // Argument order differs from the order the values were read: cfe, fechamentocaixa
                // and carne come last.
                Impressoras.savePrints(ticket, nfce, label, width, bMarca, bPorta, bBaund, bData, bParidade, gPrint, gPorta, l, cfe, fechamentocaixa, carne);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();

        private void fillTCPGaveta()
        {
            // Called from the constructor and on every port selection change. It shows the TCP
            // field only when the port is neither COM nor USB.
            string gPorta = cbxGavetaPorta.getStringValue();

            if (gPorta.Contains("COM") || gPorta.Equals("USB"))
                llyTCP.Visibility = Visibility.Collapsed;
            else
                llyTCP.Visibility = Visibility.Visible;
        }

        private void cbxGavetaPorta_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTCPGaveta();

        public void fillImpressoras()
        {
            ItemCombobox nullItem = new ItemCombobox { Text = " ", Value = string.Empty };
            listPrints.Add(nullItem);
            // After the blank entry, installed printers are listed in the order
            // PrinterSettings.InstalledPrinters reports them, each using its name as both Text and
            // Value.
            foreach (String PrinterName in PrinterSettings.InstalledPrinters)
            {
                ItemCombobox item = new ItemCombobox { Text = PrinterName, Value = PrinterName };
                listPrints.Add(item);
            }
        }

        private void btnVerificaBalanca_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The current scale settings are saved before the scale is read. Errors from
                // either step end up in the message box below.
                callSalvar(sender, e);
                BLL.Toledo.BalancaBLL balancaBLL = new BLL.Toledo.BalancaBLL(StopBits.None, Handshake.None, 1500, 1500, true, false);
                MessageBox.Show(string.Format("Peso Balança: {0:F3}kg", balancaBLL.Read().ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
