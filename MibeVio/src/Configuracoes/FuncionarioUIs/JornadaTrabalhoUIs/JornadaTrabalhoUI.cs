/*
 * Edits one work-schedule record in a WPF window of DevExpress editors. For each of the seven days
 * the form holds entry, exit, break start, break end, break total and hour total fields. Both
 * constructors run initializeWindow, which does the user, bridge-mode and permission checks, logs
 * the access and resets the form. The editing constructor then swaps in the given record, and
 * fillForm copies it into the controls. The interval-type combo decides through fillTipoIntervalo
 * which columns show and whether totals are typed or computed. Time edits call
 * fillCamposHoraTotal, and saveForm copies every control back into the shared jornadaTrabalho
 * field before handing it to JornadaTrabalhoBLL.save.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Entity;
using Util.Extensions;
using BLL;
using Entity.Enumerators;
using ConfiguracaoEnumerators = Entity.Enumerators.ConfiguracaoEnumerators;

namespace MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs {
    public partial class JornadaTrabalhoUI : IDisposable {

        public void Dispose() {

        }

        /// <summary>
        /// Record shared by every method here. initializeWindow replaces this initial instance via
        /// clearForm, and the editing constructor and searchJornadaTrabalho replace it again, so no
        /// method should hold on to an earlier reference.
        /// </summary>
        JornadaTrabalho jornadaTrabalho = new JornadaTrabalho();
        /// <summary>
        /// Set only by the editing constructor; the parameterless constructor leaves it null.
        /// </summary>
        public JornadaTrabalhoView formPai;

        /// <summary>
        /// Opens the window on an existing record. initializeWindow must run first because it calls
        /// clearForm, which creates a fresh entity; the passed record then overwrites that field.
        /// </summary>
        public JornadaTrabalhoUI(JornadaTrabalho selectedJornadaTrabalho, JornadaTrabalhoView paiJornadaTrabalho) {
            initializeWindow();

            jornadaTrabalho = selectedJornadaTrabalho;
            formPai = paiJornadaTrabalho;
            // The record carries only the type id in JornadaTipo__Ide, so the type object is
            // loaded here. fillForm and fillTipoJornada read its Codigo and Descricao.
            jornadaTrabalho.objTipoJornadaTrabalho = TipoJornadaTrabalhoBLL.get(jornadaTrabalho.JornadaTipo__Ide);
            fillForm();

            // clearForm left the code box empty, and fillForm fills it only when Codigo is
            // non-zero. So a record that already has a code gets a locked code box, while a zero
            // code keeps it editable. This overrides the IsEnabled value that fillForm set.
            txtCodigo.IsEnabled = txtCodigo.getStringValue().isEmpty();
        }

        public JornadaTrabalhoUI() {
            initializeWindow();
        }

        /// <summary>
        /// InitializeComponent has to come first, since every later step touches named controls.
        /// The user, bridge-mode and permission checks run before the access is logged.
        /// </summary>
        private void initializeWindow() {
            InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.JornadaTrabalho);
            LogBLL.save(Tipo.Acesso, Tela.JornadaTrabalho.logAcessou(), Tela.JornadaTrabalho);
            clearForm();
            // Called explicitly after clearForm so the column layout matches the combo even if
            // resetting it raised no change event.
            fillTipoIntervalo();
        }



        /// <summary>
        /// Reads the interval type from cbxIntervalo, clears all seven hour totals and chooses the
        /// visible columns. TempoTotal shows entry, break start, break end and exit with computed
        /// totals. EntradaSaida swaps the break start/end columns for a break total column. Outros
        /// hides every time column and leaves only typed totals plus the replicate button.
        /// </summary>
        private void fillTipoIntervalo() {
            // Totals start editable and the TempoTotal and EntradaSaida branches lock them again.
            // A value matching none of the three branches keeps the totals editable, leaves the
            // column visibility unchanged and keeps btnHoraTotal hidden.
            llyHoraTotal.IsEnabled = true;
            txtHoraTotalSegunda.Clear();
            txtHoraTotalTerca.Clear();
            txtHoraTotalQuarta.Clear();
            txtHoraTotalQuinta.Clear();
            txtHoraTotalSexta.Clear();
            txtHoraTotalSabado.Clear();
            txtHoraTotalDomingo.Clear();
            // Stores the raw combo value first, so TipoIntervalo is set even when no branch
            // matches.
            jornadaTrabalho.TipoIntervalo = cbxIntervalo.getIntValue();
            btnHoraTotal.Visibility = Visibility.Collapsed;

            if (cbxIntervalo.getIntValue().Equals((ConfiguracaoEnumerators.JornadaTrabalhoEnumerators.IntervaloTipo.TempoTotal).toInt())) {
                jornadaTrabalho.TipoIntervalo = (ConfiguracaoEnumerators.JornadaTrabalhoEnumerators.IntervaloTipo.TempoTotal).toInt();
                llyEntrada.Visibility = Visibility.Visible;
                llyIntervaloInicio.Visibility = Visibility.Visible;
                llyIntervaloFim.Visibility = Visibility.Visible;
                llySaida.Visibility = Visibility.Visible;
                llyHoraTotal.Visibility = Visibility.Visible;
                llyIntervaloTotal.Visibility = Visibility.Collapsed;
                // Totals here come from fillCamposHoraTotal, so typing into them is blocked.
                llyHoraTotal.IsEnabled = false;
            } else if (cbxIntervalo.getIntValue().Equals((ConfiguracaoEnumerators.JornadaTrabalhoEnumerators.IntervaloTipo.EntradaSaida).toInt())) {
                jornadaTrabalho.TipoIntervalo = (ConfiguracaoEnumerators.JornadaTrabalhoEnumerators.IntervaloTipo.EntradaSaida).toInt();
                llyEntrada.Visibility = Visibility.Visible;
                llyIntervaloInicio.Visibility = Visibility.Collapsed;
                llyIntervaloFim.Visibility = Visibility.Collapsed;
                llySaida.Visibility = Visibility.Visible;
                llyHoraTotal.Visibility = Visibility.Visible;
                llyIntervaloTotal.Visibility = Visibility.Visible;
                llyHoraTotal.IsEnabled = false;
            } else if (cbxIntervalo.getIntValue().Equals((ConfiguracaoEnumerators.JornadaTrabalhoEnumerators.IntervaloTipo.Outros).toInt())) {
                jornadaTrabalho.TipoIntervalo = (ConfiguracaoEnumerators.JornadaTrabalhoEnumerators.IntervaloTipo.Outros).toInt();
                llyEntrada.Visibility = Visibility.Collapsed;
                llyIntervaloInicio.Visibility = Visibility.Collapsed;
                llyIntervaloFim.Visibility = Visibility.Collapsed;
                llySaida.Visibility = Visibility.Collapsed;
                // Only the total column remains; it stays enabled from the line above the branches
                // so totals can be typed by hand.
                llyHoraTotal.Visibility = Visibility.Visible;
                llyIntervaloTotal.Visibility = Visibility.Collapsed;
                // Shows the button that copies Monday's typed total to the other weekdays via
                // replicaHoraTotal.
                btnHoraTotal.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Resets to a brand-new entity and blanks every field for all seven days. cbxIntervalo and
        /// cbxPeriodicidade are selected by integer value 0, not by list position.
        /// </summary>
        private void clearForm() {
            jornadaTrabalho = new JornadaTrabalho();
            txtCodigo.EditValue = string.Empty;
            txtTipoJornadaTrabalho.EditValue = string.Empty;
            lblNomeTipoJornadaTrabalho.Label = string.Empty;
            txtDescricao.EditValue = string.Empty;
            cbxIntervalo.selectIndexFromIntValue(0);
            cbxPeriodicidade.selectIndexFromIntValue(0);

            txtEntradaDomingo.EditValue = string.Empty;
            txtSaidaDomingo.EditValue = string.Empty;
            txtIntervaloInicioDomingo.EditValue = string.Empty;
            txtIntervaloFimDomingo.EditValue = string.Empty;
            txtHoraTotalDomingo.EditValue = string.Empty;
            txtTotalIntervaloDomingo.EditValue = string.Empty;

            txtEntradaSegunda.EditValue = string.Empty;
            txtSaidaSegunda.EditValue = string.Empty;
            txtIntervaloInicioSegunda.EditValue = string.Empty;
            txtIntervaloFimSegunda.EditValue = string.Empty;
            txtHoraTotalSegunda.EditValue = string.Empty;
            txtTotalIntervaloSegunda.EditValue = string.Empty;

            txtEntradaTerca.EditValue = string.Empty;
            txtSaidaTerca.EditValue = string.Empty;
            txtIntervaloInicioTerca.EditValue = string.Empty;
            txtIntervaloFimTerca.EditValue = string.Empty;
            txtHoraTotalTerca.EditValue = string.Empty;
            txtTotalIntervaloTerca.EditValue = string.Empty;

            txtEntradaQuarta.EditValue = string.Empty;
            txtSaidaQuarta.EditValue = string.Empty;
            txtIntervaloInicioQuarta.EditValue = string.Empty;
            txtIntervaloFimQuarta.EditValue = string.Empty;
            txtHoraTotalQuarta.EditValue = string.Empty;
            txtTotalIntervaloQuarta.EditValue = string.Empty;

            txtEntradaQuinta.EditValue = string.Empty;
            txtSaidaQuinta.EditValue = string.Empty;
            txtIntervaloInicioQuinta.EditValue = string.Empty;
            txtIntervaloFimQuinta.EditValue = string.Empty;
            txtHoraTotalQuinta.EditValue = string.Empty;
            txtTotalIntervaloQuinta.EditValue = string.Empty;

            txtEntradaSexta.EditValue = string.Empty;
            txtSaidaSexta.EditValue = string.Empty;
            txtIntervaloInicioSexta.EditValue = string.Empty;
            txtIntervaloFimSexta.EditValue = string.Empty;
            txtHoraTotalSexta.EditValue = string.Empty;
            txtTotalIntervaloSexta.EditValue = string.Empty;

            txtEntradaSabado.EditValue = string.Empty;
            txtSaidaSabado.EditValue = string.Empty;
            txtIntervaloInicioSabado.EditValue = string.Empty;
            txtIntervaloFimSabado.EditValue = string.Empty;
            txtHoraTotalSabado.EditValue = string.Empty;
            txtTotalIntervaloSabado.EditValue = string.Empty;
            // Gives the new entity an empty type object, so fillTipoJornada and fillForm can read
            // objTipoJornadaTrabalho.Codigo after a reset.
            jornadaTrabalho.objTipoJornadaTrabalho = new TipoJornadaTrabalho();

            // A cleared form is treated as a new record, so its code can be typed or generated.
            txtCodigo.IsEnabled = true;
        }

        /// <summary>
        /// Copies the current entity into the controls. A zero Codigo counts as "no record", and
        /// then the form is left exactly as it is.
        /// </summary>
        private void fillForm() {
            if (jornadaTrabalho.Codigo.isZero()) return;
            txtCodigo.EditValue = jornadaTrabalho.Codigo;
            // The code box is enabled here only while the loaded type's Codigo is zero.
            txtCodigo.IsEnabled = jornadaTrabalho.objTipoJornadaTrabalho.Codigo.isZero();
            txtTipoJornadaTrabalho.EditValue = jornadaTrabalho.objTipoJornadaTrabalho.Codigo;
            lblNomeTipoJornadaTrabalho.Label = jornadaTrabalho.objTipoJornadaTrabalho.Descricao;
            txtDescricao.EditValue = jornadaTrabalho.Descricao;
            // The combos are matched by the string form of the stored integers. For example,
            // TipoIntervalo 2 selects the item whose value reads "2".
            cbxIntervalo.selectIndexFromStringValue(jornadaTrabalho.TipoIntervalo.ToString());
            cbxPeriodicidade.selectIndexFromStringValue(jornadaTrabalho.Periodicidade.ToString());

            txtEntradaDomingo.EditValue = jornadaTrabalho.EntradaDomingo;
            txtSaidaDomingo.EditValue = jornadaTrabalho.SaidaDomingo;
            txtIntervaloInicioDomingo.EditValue = jornadaTrabalho.IntervaloInicioDomingo;
            txtIntervaloFimDomingo.EditValue = jornadaTrabalho.IntervaloFimDomingo;
            txtTotalIntervaloDomingo.EditValue = jornadaTrabalho.TotalIntervaloDomingo;

            txtEntradaSegunda.EditValue = jornadaTrabalho.EntradaSegunda;
            txtSaidaSegunda.EditValue = jornadaTrabalho.SaidaSegunda;
            txtIntervaloInicioSegunda.EditValue = jornadaTrabalho.IntervaloInicioSegunda;
            txtIntervaloFimSegunda.EditValue = jornadaTrabalho.IntervaloFimSegunda;
            txtTotalIntervaloSegunda.EditValue = jornadaTrabalho.TotalIntervaloSegunda;

            txtEntradaTerca.EditValue = jornadaTrabalho.EntradaTerca;
            txtSaidaTerca.EditValue = jornadaTrabalho.SaidaTerca;
            txtIntervaloInicioTerca.EditValue = jornadaTrabalho.IntervaloInicioTerca;
            txtIntervaloFimTerca.EditValue = jornadaTrabalho.IntervaloFimTerca;
            txtTotalIntervaloTerca.EditValue = jornadaTrabalho.TotalIntervaloTerca;

            txtEntradaQuarta.EditValue = jornadaTrabalho.EntradaQuarta;
            txtSaidaQuarta.EditValue = jornadaTrabalho.SaidaQuarta;
            txtIntervaloInicioQuarta.EditValue = jornadaTrabalho.IntervaloInicioQuarta;
            txtIntervaloFimQuarta.EditValue = jornadaTrabalho.IntervaloFimQuarta;
            txtTotalIntervaloQuarta.EditValue = jornadaTrabalho.TotalIntervaloQuarta;

            txtEntradaQuinta.EditValue = jornadaTrabalho.EntradaQuinta;
            txtSaidaQuinta.EditValue = jornadaTrabalho.SaidaQuinta;
            txtIntervaloInicioQuinta.EditValue = jornadaTrabalho.IntervaloInicioQuinta;
            txtIntervaloFimQuinta.EditValue = jornadaTrabalho.IntervaloFimQuinta;
            txtTotalIntervaloQuinta.EditValue = jornadaTrabalho.TotalIntervaloQuinta;

            txtEntradaSexta.EditValue = jornadaTrabalho.EntradaSexta;
            txtSaidaSexta.EditValue = jornadaTrabalho.SaidaSexta;
            txtIntervaloInicioSexta.EditValue = jornadaTrabalho.IntervaloInicioSexta;
            txtIntervaloFimSexta.EditValue = jornadaTrabalho.IntervaloFimSexta;
            txtTotalIntervaloSexta.EditValue = jornadaTrabalho.TotalIntervaloSexta;

            txtEntradaSabado.EditValue = jornadaTrabalho.EntradaSabado;
            txtIntervaloInicioSabado.EditValue = jornadaTrabalho.IntervaloInicioSabado;
            txtIntervaloFimSabado.EditValue = jornadaTrabalho.IntervaloFimSabado;
            txtSaidaSabado.EditValue = jornadaTrabalho.SaidaSabado;
            txtTotalIntervaloSabado.EditValue = jornadaTrabalho.TotalIntervaloSabado;

            // The hour totals are written after the interval combo is set. If that selection
            // raises cbxIntervalo_EditValueChanged, fillTipoIntervalo blanks the totals, and
            // writing them last keeps the stored values on screen.
            fillTipoJornada();

            txtHoraTotalSegunda.EditValue = jornadaTrabalho.TotalHorasSegunda;
            txtHoraTotalTerca.EditValue = jornadaTrabalho.TotalHorasTerca;
            txtHoraTotalQuarta.EditValue = jornadaTrabalho.TotalHorasQuarta;
            txtHoraTotalQuinta.EditValue = jornadaTrabalho.TotalHorasQuinta;
            txtHoraTotalSexta.EditValue = jornadaTrabalho.TotalHorasSexta;
            txtHoraTotalSabado.EditValue = jornadaTrabalho.TotalHorasSabado;
            txtHoraTotalDomingo.EditValue = jornadaTrabalho.TotalHorasDomingo;
        }

        /// <summary>
        /// Recomputes all seven hour totals from the on-screen times. Only TimeOfDay of each
        /// editor's DateTime is passed, so any date part is ignored. calcTotais takes its arguments
        /// in the order break start, entry, exit, break end, break total, which is not the
        /// on-screen column order.
        /// </summary>
        private void fillCamposHoraTotal() {
            // The entity is passed in, so TipoIntervalo is copied from the combo first.
            jornadaTrabalho.TipoIntervalo = cbxIntervalo.getIntValue();
            txtHoraTotalSegunda.EditValue = JornadaTrabalhoBLL.calcTotais(jornadaTrabalho, txtIntervaloInicioSegunda.getDateTimeValue().TimeOfDay, txtEntradaSegunda.getDateTimeValue().TimeOfDay, txtSaidaSegunda.getDateTimeValue().TimeOfDay, txtIntervaloFimSegunda.getDateTimeValue().TimeOfDay, txtTotalIntervaloSegunda.getDecimalValue());
            txtHoraTotalTerca.EditValue = JornadaTrabalhoBLL.calcTotais(jornadaTrabalho, txtIntervaloInicioTerca.getDateTimeValue().TimeOfDay, txtEntradaTerca.getDateTimeValue().TimeOfDay, txtSaidaTerca.getDateTimeValue().TimeOfDay, txtIntervaloFimTerca.getDateTimeValue().TimeOfDay, txtTotalIntervaloTerca.getDecimalValue());
            txtHoraTotalQuarta.EditValue = JornadaTrabalhoBLL.calcTotais(jornadaTrabalho, txtIntervaloInicioQuarta.getDateTimeValue().TimeOfDay, txtEntradaQuarta.getDateTimeValue().TimeOfDay, txtSaidaQuarta.getDateTimeValue().TimeOfDay, txtIntervaloFimQuarta.getDateTimeValue().TimeOfDay, txtTotalIntervaloQuarta.getDecimalValue());
            txtHoraTotalQuinta.EditValue = JornadaTrabalhoBLL.calcTotais(jornadaTrabalho, txtIntervaloInicioQuinta.getDateTimeValue().TimeOfDay, txtEntradaQuinta.getDateTimeValue().TimeOfDay, txtSaidaQuinta.getDateTimeValue().TimeOfDay, txtIntervaloFimQuinta.getDateTimeValue().TimeOfDay, txtTotalIntervaloQuinta.getDecimalValue());
            txtHoraTotalSexta.EditValue = JornadaTrabalhoBLL.calcTotais(jornadaTrabalho, txtIntervaloInicioSexta.getDateTimeValue().TimeOfDay, txtEntradaSexta.getDateTimeValue().TimeOfDay, txtSaidaSexta.getDateTimeValue().TimeOfDay, txtIntervaloFimSexta.getDateTimeValue().TimeOfDay, txtTotalIntervaloSexta.getDecimalValue());
            txtHoraTotalSabado.EditValue = JornadaTrabalhoBLL.calcTotais(jornadaTrabalho, txtIntervaloInicioSabado.getDateTimeValue().TimeOfDay, txtEntradaSabado.getDateTimeValue().TimeOfDay, txtSaidaSabado.getDateTimeValue().TimeOfDay, txtIntervaloFimSabado.getDateTimeValue().TimeOfDay, txtTotalIntervaloSabado.getDecimalValue());
            txtHoraTotalDomingo.EditValue = JornadaTrabalhoBLL.calcTotais(jornadaTrabalho, txtIntervaloInicioDomingo.getDateTimeValue().TimeOfDay, txtEntradaDomingo.getDateTimeValue().TimeOfDay, txtSaidaDomingo.getDateTimeValue().TimeOfDay, txtIntervaloFimDomingo.getDateTimeValue().TimeOfDay, txtTotalIntervaloDomingo.getDecimalValue());
        }

        /// <summary>
        /// Copies every control into jornadaTrabalho, saves it and reports the result in the status
        /// bar. close selects between "save and close" and "save and keep editing".
        /// </summary>
        private void saveForm(bool close) {
            try {
                jornadaTrabalho.Codigo = txtCodigo.getIntValue();
                jornadaTrabalho.Descricao = txtDescricao.getStringValue();
                // TipoIntervalo is read from the combo, since the entity may have been replaced.
                jornadaTrabalho.TipoIntervalo = cbxIntervalo.getIntValue();
                jornadaTrabalho.Periodicidade = cbxPeriodicidade.getIntValue();

                jornadaTrabalho.EntradaDomingo = txtEntradaDomingo.getDateTimeValue();
                jornadaTrabalho.SaidaDomingo = txtSaidaDomingo.getDateTimeValue();
                jornadaTrabalho.IntervaloInicioDomingo = txtIntervaloInicioDomingo.getDateTimeValue();
                jornadaTrabalho.IntervaloFimDomingo = txtIntervaloFimDomingo.getDateTimeValue();
                // Totals are read from DisplayText, the text the editor shows, and converted with
                // toDecimal, rather than from EditValue.
                jornadaTrabalho.TotalHorasDomingo = (txtHoraTotalDomingo.DisplayText).toDecimal();
                jornadaTrabalho.TotalIntervaloDomingo = (txtTotalIntervaloDomingo.DisplayText).toDecimal();

                jornadaTrabalho.EntradaSegunda = txtEntradaSegunda.getDateTimeValue();
                jornadaTrabalho.SaidaSegunda = txtSaidaSegunda.getDateTimeValue();
                jornadaTrabalho.IntervaloInicioSegunda = txtIntervaloInicioSegunda.getDateTimeValue();
                jornadaTrabalho.IntervaloFimSegunda = txtIntervaloFimSegunda.getDateTimeValue();
                jornadaTrabalho.TotalHorasSegunda = (txtHoraTotalSegunda.DisplayText).toDecimal();
                jornadaTrabalho.TotalIntervaloSegunda = (txtTotalIntervaloSegunda.DisplayText).toDecimal();

                jornadaTrabalho.EntradaTerca = txtEntradaTerca.getDateTimeValue();
                jornadaTrabalho.SaidaTerca = txtSaidaTerca.getDateTimeValue();
                jornadaTrabalho.IntervaloInicioTerca = txtIntervaloInicioTerca.getDateTimeValue();
                jornadaTrabalho.IntervaloFimTerca = txtIntervaloFimTerca.getDateTimeValue();
                jornadaTrabalho.TotalHorasTerca = (txtHoraTotalTerca.DisplayText).toDecimal();
                jornadaTrabalho.TotalIntervaloTerca = (txtTotalIntervaloTerca.DisplayText).toDecimal();

                jornadaTrabalho.EntradaQuarta = txtEntradaQuarta.getDateTimeValue();
                jornadaTrabalho.SaidaQuarta = txtSaidaQuarta.getDateTimeValue();
                jornadaTrabalho.IntervaloInicioQuarta = txtIntervaloInicioQuarta.getDateTimeValue();
                jornadaTrabalho.IntervaloFimQuarta = txtIntervaloFimQuarta.getDateTimeValue();
                jornadaTrabalho.TotalHorasQuarta = (txtHoraTotalQuarta.DisplayText).toDecimal();
                jornadaTrabalho.TotalIntervaloQuarta = (txtTotalIntervaloQuarta.DisplayText).toDecimal();

                jornadaTrabalho.EntradaQuinta = txtEntradaQuinta.getDateTimeValue();
                jornadaTrabalho.SaidaQuinta = txtSaidaQuinta.getDateTimeValue();
                jornadaTrabalho.IntervaloInicioQuinta = txtIntervaloInicioQuinta.getDateTimeValue();
                jornadaTrabalho.IntervaloFimQuinta = txtIntervaloFimQuinta.getDateTimeValue();
                jornadaTrabalho.TotalHorasQuinta = (txtHoraTotalQuinta.DisplayText).toDecimal();
                jornadaTrabalho.TotalIntervaloQuinta = (txtTotalIntervaloQuinta.DisplayText).toDecimal();

                jornadaTrabalho.EntradaSexta = txtEntradaSexta.getDateTimeValue();
                jornadaTrabalho.SaidaSexta = txtSaidaSexta.getDateTimeValue();
                jornadaTrabalho.IntervaloInicioSexta = txtIntervaloInicioSexta.getDateTimeValue();
                jornadaTrabalho.IntervaloFimSexta = txtIntervaloFimSexta.getDateTimeValue();
                jornadaTrabalho.TotalHorasSexta = (txtHoraTotalSexta.DisplayText).toDecimal();
                jornadaTrabalho.TotalIntervaloSexta = (txtTotalIntervaloSexta.DisplayText).toDecimal();

                jornadaTrabalho.EntradaSabado = txtEntradaSabado.getDateTimeValue();
                jornadaTrabalho.SaidaSabado = txtSaidaSabado.getDateTimeValue();
                jornadaTrabalho.IntervaloInicioSabado = txtIntervaloInicioSabado.getDateTimeValue();
                jornadaTrabalho.IntervaloFimSabado = txtIntervaloFimSabado.getDateTimeValue();
                jornadaTrabalho.TotalHorasSabado = (txtHoraTotalSabado.DisplayText).toDecimal();
                jornadaTrabalho.TotalIntervaloSabado = (txtTotalIntervaloSabado.DisplayText).toDecimal();

                JornadaTrabalhoBLL.save(jornadaTrabalho);
                // Once saved, the code is locked so that a later "save and continue" writes the
                // same record under the same code.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado com sucesso!";
                if (close) Close();
            } catch (Exception error) {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) {
            saveForm(close: true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) {
            saveForm(close: false);
        }

        private void btnLimpar_Click(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            clearForm();
        }

        /// <summary>
        /// Keyboard shortcuts mirror the buttons: F2 saves and closes, F3 saves and stays open, F5
        /// clears the form.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.F2)) saveForm(close: true);
            else if (e.Key.Equals(Key.F3)) saveForm(close: false);
            else if (e.Key.Equals(Key.F5)) clearForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e) {
            fillNewCodigo();
        }

        /// <summary>
        /// Generates a code only while the code box is editable, so a loaded record's code cannot
        /// be replaced. Setting EditValue does not fire txtCodigo_LostFocus; the lookup runs only
        /// when the box later loses focus.
        /// </summary>
        private void fillNewCodigo() {
            if (txtCodigo.IsEnabled) {
                jornadaTrabalho.Codigo = JornadaTrabalhoBLL.getLastCodigo();
                txtCodigo.EditValue = jornadaTrabalho.Codigo;
            }
        }

        /// <summary>
        /// Replaces the whole entity with the one loaded for the typed code. fillForm then shows
        /// it, or leaves the form untouched if its Codigo is zero.
        /// </summary>
        private void searchJornadaTrabalho() {
            jornadaTrabalho = JornadaTrabalhoBLL.get(txtCodigo.getIntValue());
            fillForm();
        }

        /// <summary>
        /// Looks up the type by the code typed into its box and refreshes the code and name shown.
        /// </summary>
        private void txtCodigoTipoJornadaTrabalho_LostFocus(object sender, RoutedEventArgs e) {
            jornadaTrabalho.objTipoJornadaTrabalho = TipoJornadaTrabalhoBLL.get(txtTipoJornadaTrabalho.getIntValue());
            fillTipoJornada();
        }

        private void fillTipoJornada() {
            // A type code of zero is shown as an empty box rather than "0".
            txtTipoJornadaTrabalho.EditValue = jornadaTrabalho.objTipoJornadaTrabalho.Codigo.emptyIfZero();
            lblNomeTipoJornadaTrabalho.Label = jornadaTrabalho.objTipoJornadaTrabalho.Descricao;
        }

        private void searchTipoJornadaTrabalho_Click(object sender, RoutedEventArgs e) {
            callSearchTipoJornadaTrabalho(txtTipoJornadaTrabalho.getStringValue());
        }

        /// <summary>
        /// Opens the type search as a modal dialog, pre-filtered with the current text. After it
        /// closes, selTipoJornadaTrabalho becomes the record's type whatever way the dialog was
        /// closed. The using block disposes the dialog, and errors go to the status bar.
        /// </summary>
        private void callSearchTipoJornadaTrabalho(string startFiltro) {
            try {
                using (TipoJornadaTrabalhoUISearch selectTipoJornadaTrabalho = new TipoJornadaTrabalhoUISearch(startFiltro)) {
                    selectTipoJornadaTrabalho.ShowDialog();
                    jornadaTrabalho.objTipoJornadaTrabalho = selectTipoJornadaTrabalho.selTipoJornadaTrabalho;
                    fillTipoJornada();
                }
            } catch (Exception error) {
                bStatus.Content = error.getExceptionMessage();
            }
        }

        private void searchTipoJornadaTrabalho_KeyUp(object sender, KeyEventArgs e) {
            // The Down arrow in the type code box opens the same search as the button.
            if (e.Key.Equals(Key.Down)) callSearchTipoJornadaTrabalho(txtTipoJornadaTrabalho.getStringValue());
        }

        /// <summary>
        /// Changing the interval type re-runs the layout, which also clears every hour total.
        /// </summary>
        private void cbxIntervalo_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            fillTipoIntervalo();
        }

        /// <summary>
        /// Leaving the code box loads the record with that code, replacing any unsaved edits in the
        /// entity.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) {
            searchJornadaTrabalho();
        }

        /// <summary>
        /// Copies Monday's entry time text to Tuesday through Friday; Saturday and Sunday keep
        /// their own values. The chained assignment gives all four boxes the same string. Totals
        /// are then recomputed for every day.
        /// </summary>
        private void replicaEntrada() {
            txtEntradaTerca.EditValue = txtEntradaQuarta.EditValue = txtEntradaQuinta.EditValue = txtEntradaSexta.EditValue = txtEntradaSegunda.getStringValue();
            fillCamposHoraTotal();
        }

        private void replicaSaida() {
            txtSaidaTerca.EditValue = txtSaidaQuarta.EditValue = txtSaidaQuinta.EditValue = txtSaidaSexta.EditValue = txtSaidaSegunda.getStringValue();
            fillCamposHoraTotal();
        }

        private void replicaIntervaloInicio() {
            txtIntervaloInicioTerca.EditValue = txtIntervaloInicioQuarta.EditValue = txtIntervaloInicioQuinta.EditValue = txtIntervaloInicioSexta.EditValue = txtIntervaloInicioSegunda.getStringValue();
            fillCamposHoraTotal();
        }

        private void replicaIntervaloFim() {
            txtIntervaloFimTerca.EditValue = txtIntervaloFimQuarta.EditValue = txtIntervaloFimQuinta.EditValue = txtIntervaloFimSexta.EditValue = txtIntervaloFimSegunda.getStringValue();
            fillCamposHoraTotal();
        }

        /// <summary>
        /// Copies Monday's typed total to Tuesday through Friday without recomputing. A call to
        /// fillCamposHoraTotal here would overwrite the copied totals with calcTotais results.
        /// </summary>
        private void replicaHoraTotal() {
            txtHoraTotalTerca.EditValue = txtHoraTotalQuarta.EditValue = txtHoraTotalQuinta.EditValue = txtHoraTotalSexta.EditValue = txtHoraTotalSegunda.getStringValue();
        }

        /// <summary>
        /// Copies Monday's break total to Tuesday through Friday, then recomputes all totals, since
        /// the break total feeds calcTotais.
        /// </summary>
        private void replicaIntervaloTotal() {
            txtTotalIntervaloTerca.EditValue = txtTotalIntervaloQuarta.EditValue = txtTotalIntervaloQuinta.EditValue = txtTotalIntervaloSexta.EditValue = txtTotalIntervaloSegunda.getStringValue();
            fillCamposHoraTotal();
        }

        private void entrada_Click(object sender, RoutedEventArgs e) {
            replicaEntrada();
        }

        private void intervaloInicio_Click(object sender, RoutedEventArgs e) {
            replicaIntervaloInicio();
        }

        private void intervaloFim_Click(object sender, RoutedEventArgs e) {
            replicaIntervaloFim();
        }

        private void saida_Click(object sender, RoutedEventArgs e) {
            replicaSaida();
        }

        private void horaTotal_Click(object sender, RoutedEventArgs e) {
            replicaHoraTotal();
        }

        private void totalIntervalo_Click(object sender, RoutedEventArgs e) {
            replicaIntervaloTotal();
        }

        /// <summary>
        /// Shared handler for the time editors: any change recomputes the hour totals of all seven
        /// days, not just the edited one.
        /// </summary>
        private void jornada_EditValueChanged(object sender, EditValueChangedEventArgs e) {
            fillCamposHoraTotal();
        }
    }
}
