/*
 * A window that creates or edits a currency exchange quote: a date, a from and a to currency, and
 * a rate. Both constructors run initializeWindow, which handles user type, bridge-mode block,
 * Incluir permission, access log and blank fields, and then fillForm, which loads the currency
 * list and an existing quote's values. Saving copies the fields into selectedObject and persists
 * it in a transaction. Closing the window refreshes the parent MoedaCotacaoView grid.
 */
using DevExpress.Xpf.Ribbon;
using System;
using System.Windows;
using System.Windows.Input;
using Keys = Entity.Keys;
using System.Collections.Generic;
using BLL;
using Util.Exceptions;
using Entity;
using DevExpress.Xpf.Editors;
using Util.Extensions;

namespace MibeVio.Financeiro.MoedaUIs
{
    public partial class MoedaCotacaoUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Holds the quote being edited; saveForm replaces it when it has no Ide yet.
        /// </summary>
        public MoedaCotacao selectedObject;
        private MoedaCotacaoView formPai;
        public void Dispose() { }

        private List<Moeda> selMoeda = new List<Moeda>();
        public MoedaCotacaoUI(MoedaCotacaoView pai)
        {
            initializeWindow();
            selectedObject = new MoedaCotacao();
            formPai = pai;

            fillForm(selectedObject);
        }

        public MoedaCotacaoUI(MoedaCotacao obj, MoedaCotacaoView pai)
        {
            initializeWindow();
            selectedObject = obj;
            formPai = pai;

            fillForm(selectedObject);
        }

        private void initializeWindow()
        {
            InitializeComponent();

            // These run after InitializeComponent, and any check that throws aborts the
            // constructor, so the window is never shown.
            App.valCurrentUserActive(Keys.TIPO_SERIAL.MASTER);

            CommonBLL.verifBlockedByModoBridge();
            // Incluir is checked for both new and existing quotes, because both constructors pass
            // through here.
            CommonBLL.valPermissao(Entity.Tela.MoedaCotacao, BLL.Tipo.Incluir);
            LogBLL.save(Tipo.Incluir, Entity.Tela.MoedaCotacao.logAcessou(), Entity.Tela.MoedaCotacao);

            clearForm();
        }

        private void clearForm()
        {
            // An empty string as EditValue blanks each editor.
            txtData.EditValue = String.Empty;
            txtCotacao.EditValue = String.Empty;
            cbMoedaDe.EditValue = String.Empty;
            cbMoedaPara.EditValue = String.Empty;

            bStatus.Content = String.Empty;
            txtData.Focus();
        }

        private void saveForm(Boolean close)
        {
            try
            {
                // An empty Ide means a quote not yet saved. The quote is looked up by the chosen
                // codes and date, and the fields below then overwrite whatever object came back,
                // so a new entry is saved through that lookup's object.
                if (selectedObject.Ide.isEmpty())
                {
                    selectedObject = MoedaCotacaoBLL.get(cbMoedaDe.DisplayText, cbMoedaPara.DisplayText, txtData.getDateTimeValue());
                }

                selectedObject.Data = txtData.getDateTimeValue();
                selectedObject.MoedaFrom__Code = cbMoedaDe.DisplayText;
                selectedObject.MoedaTo__Code = cbMoedaPara.DisplayText;
                selectedObject.Rate = txtCotacao.getDecimalValue();
                
                MoedaCotacaoBLL.saveTransaction(selectedObject);
                
                bStatus.Content = "Gravado.";

                // Hide keeps the window object alive. Closed, and with it the parent refresh in
                // win_Closed, fires only when the window really closes.
                if (close)
                    this.Hide();
            }
            catch (System.Exception ex)
            {
                // Every error, including validation, appears in this window's status bar, and the
                // window stays open.
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void btnGravar_Click(object sender, RoutedEventArgs e) => saveForm(true);
        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => saveForm(false);
        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();

        private void fillForm(MoedaCotacao obj)
        {
            // Both combos share the same list instance.
            selMoeda = MoedaBLL.listAll();

            cbMoedaDe.ItemsSource = selMoeda;
            cbMoedaDe.RefreshData();

            cbMoedaPara.ItemsSource = selMoeda;
            cbMoedaPara.RefreshData();

            // Both combos default to BRL, and an existing quote's codes replace this below.
            cbMoedaDe.selectIndexFromStringValue("BRL");
            cbMoedaPara.selectIndexFromStringValue("BRL");

            // A non-zero rate is taken as an existing quote; a rate of 0 keeps the BRL defaults
            // and a blank date and rate.
            if (obj.Rate.isNotZero())
            {
                txtData.EditValue = obj.Data;
                cbMoedaDe.EditValue = selectedObject.MoedaFrom__Code;
                cbMoedaPara.EditValue = selectedObject.MoedaTo__Code;
                txtCotacao.EditValue = selectedObject.Rate;

                txtData.Focus();
            }

        }

        private void DXRibbonWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays open, F5 clears, matching the three buttons.
            if (e.Key.Equals(Key.F2))
                saveForm(true);
            else if (e.Key.Equals(Key.F3))
                saveForm(false);
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }

        private void win_Closed(object sender, EventArgs e)
        {
            // formPai may be null, in which case there is no parent grid to refresh.
            if (formPai != null) formPai.updateLinq();
        }
    }
}
