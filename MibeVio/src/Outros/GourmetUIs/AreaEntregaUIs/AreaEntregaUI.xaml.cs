/*
 * Lets the user manage delivery areas that share one delivery value. Entering a value in txtValor
 * loads the matching AreaEntrega records through fillForm into selObjects, and the grid shows them
 * sorted by UF, city and neighbourhood. The UF, city and neighbourhood combos cascade through
 * filtraCidades and filtraBairros over the cidades and bairros lists, and the neighbourhood combo
 * also accepts typed names. Adding, deleting and changing the value each persist through
 * AreaEntregaBLL at once and then rebuild the grid and combos, while fillButtons switches the
 * visible controls between new, loaded and value-change modes.
 */
using BLL;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Outros.GourmetUIs.AreaEntregaUIs
{
    /// <summary>
    /// Interaction logic for AreaEntregaUI.xaml
    /// </summary>
    public partial class AreaEntregaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        #region atributos
        /// <summary>
        /// All cities from CidadesBLL, with names upper-cased in configCombos; filtraCidades
        /// narrows this list to the chosen UF.
        /// </summary>
        List<Cidades> cidades;
        /// <summary>
        /// Neighbourhood choices for the combo. configCombos always rebuilds it with a blank
        /// AreaEntrega first, and typed neighbourhoods are appended by criaNovoBairro.
        /// </summary>
        List<AreaEntrega> bairros = new List<AreaEntrega> { new AreaEntrega() };
        /// <summary>
        /// The areas that share the current value: the grid shows this list, saveForm persists all
        /// of it, and a value change rewrites every item. clearForm empties it, and fillForm or
        /// delAreaEntrega replace it from the store.
        /// </summary>
        List<AreaEntrega> selObjects;
        #endregion
        #region delegates
        /// <summary>
        /// Lets SelectAll be queued through Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion
        #region construtores
        /// <summary>
        /// Blank window for a new value: clearForm empties selObjects and shows only the enabled
        /// value box.
        /// </summary>
        public AreaEntregaUI()
        {
            initializeWindow();
            clearForm();
            txtValor.Focus();
        }

        /// <summary>
        /// Opens on an existing value, formatted with two decimals, so 5 becomes "5.00" or "5,00"
        /// depending on culture, and fillForm then loads the areas stored with it.
        /// </summary>
        public AreaEntregaUI(decimal valor)
        {
            initializeWindow();
            txtValor.EditValue = valor.ToString("n2");
            fillForm();
            fillButtons(COMPORTAMENTO_TELA.CARREGADO);
        }
        #endregion
        #region initializeWindow
        /// <summary>
        /// The theme is applied before InitializeComponent, so the controls are created under it.
        /// </summary>
        private void initializeWindow()
        {
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            CommonBLL.valPermissao(Tela.AreaEntrega, Tipo.Acesso);
            LogBLL.save(Tipo.Acesso, Tela.AreaEntrega.logAcessou(), Tela.AreaEntrega);
            // Registers a class-wide handler so that any TextEdit selects its text when it gets
            // focus. The dispatcher queues SelectAll to run after the focus handling has finished.
            EventManager.RegisterClassHandler(typeof(TextEdit), GotFocusEvent, new RoutedEventHandler((s, e) => { TextEdit tb = (TextEdit)s; tb.Dispatcher.BeginInvoke(new SimpleDelegate(tb.SelectAll)); }));
            configCombos();
            fillAreasEntrega();
            
        }
        /// <summary>
        /// Reloads cities and neighbourhoods from the BLL on every call, so entries changed by a
        /// save or delete show up. Typed neighbourhoods that were never added are dropped here. The
        /// neighbourhood combo is left with no selection once the default UF and city are picked.
        /// </summary>
        private void configCombos()
        {
            cidades = CidadesBLL.getAll();
            cidades.ForEach(i => i.Cidade = i.Cidade.ToUpper());
            bairros = new List<AreaEntrega> { new AreaEntrega() };
            bairros.AddRange(AreaEntregaBLL.listBairrosNaoRelacionados());
            cbBairro.ItemsSource = bairros;
            cbCidade.ItemsSource = cidades;
            selecaoCombos();
            cbBairro.SelectedIndex = -1;
        }
        #endregion
        #region buttons events
        /// <summary>
        /// Same reset as F5 in MetroWindow_KeyUp.
        /// </summary>
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
            txtValor.Focus();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addAreaEntrega();
        }
        #endregion
        #region delete area entrega
        /// <summary>
        /// Only the Delete key acts. Errors from delAreaEntrega land in the status bar instead of
        /// propagating.
        /// </summary>
        private void gridControl_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (e.Key.Equals(System.Windows.Input.Key.Delete)) delAreaEntrega();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
        #region atualiza valor
        /// <summary>
        /// Enters value-change mode, pre-filling the new-value box with the current displayed
        /// value.
        /// </summary>
        private void btnAlterarValor_Click(object sender, RoutedEventArgs e)
        {
            fillButtons(COMPORTAMENTO_TELA.ALTERAR_VALOR);
            txtAlterarValor.EditValue = txtValor.DisplayText;
        }

        /// <summary>
        /// Applies the new value to every loaded area, saves the whole list, then puts the new
        /// value in txtValor and reloads by it. Example: areas at 5.00 changed to 7.00 are saved as
        /// 7.00, and fillForm then lists every stored area at 7.00, which can include areas that
        /// were already there.
        /// </summary>
        private void btnConfinrmaAlterarValor_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                decimal novoValor = txtAlterarValor.getDecimalValue();
                selObjects.ForEach(i => i.Valor = novoValor);
                saveForm(false);
                txtValor.EditValue = txtAlterarValor.DisplayText;
                fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Returns to loaded mode without saving. txtValor stays locked because the loaded list
        /// belongs to that value.
        /// </summary>
        private void btnCancelaAlterarValor_Click(object sender, RoutedEventArgs e)
        {
            txtValor.IsEnabled = false;
            fillButtons(COMPORTAMENTO_TELA.CARREGADO);
        }
        #endregion
        #region valor
        /// <summary>
        /// Loading happens when the value box loses focus with text in it; errors here show the
        /// complete exception message.
        /// </summary>
        private void txtValor_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtValor.DisplayText.isNotEmpty())
                    fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        #endregion
        #region novo bairro
        /// <summary>
        /// Runs when the user types a neighbourhood that is not in the combo list.
        /// </summary>
        private void cbBairro_ProcessNewValue(DependencyObject sender, DevExpress.Xpf.Editors.ProcessNewValueEventArgs e)
        {
            try
            {
                criaNovoBairro(e);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Builds an entry from the current UF, city and value. It is rejected when bairros already
        /// holds that UF, city and name, or when AreaEntregaBLL.isAlreadyAdded reports it. The
        /// entry only joins bairros in memory; it is saved once OK adds it through addAreaEntrega,
        /// and the next configCombos drops it if it was not added.
        /// </summary>
        private void criaNovoBairro(DevExpress.Xpf.Editors.ProcessNewValueEventArgs e)
        {
            try
            {
                string novoBairro = e.DisplayText;
                if (!bairros.Any(i => i.UF.Equals(cbUF.getStringValue())
                && i.Cidade.Equals((cbCidade.SelectedItem as Cidades ?? new Cidades()).Cidade)
                && i.Bairro.Equals(novoBairro)))
                {
                    AreaEntrega ae = criaAreaEntrega(novoBairro);
                    if (AreaEntregaBLL.isAlreadyAdded(ae))
                        throw new ExceptionFP("Bairro já adicionado em outra área de entrega");
                    bairros.Add(ae);
                    filtraBairros();
                }
                else
                    throw new ExceptionFP("Bairro já adicionado em outra área de entrega");
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region combos events
        /// <summary>
        /// Changing the UF narrows the cities, and changing the city in turn narrows the
        /// neighbourhoods.
        /// </summary>
        private void cbUF_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            filtraCidades();
        }

        private void cbCidade_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            filtraBairros();
        }
        #endregion
        #region win Closed
        private void win_Closed(object sender, EventArgs e)
        {
        }
        #endregion
        #region combosMethods & original methods
        /// <summary>
        /// Defaults to the logged-in branch's UF and city. The city is compared after trimming and
        /// upper-casing, using equalsIgnoreCaseAccents, and falls back to a blank Cidades when
        /// nothing matches.
        /// </summary>
        private void selecaoCombos()
        {
            cbUF.SelectedIndex = -1;
            cbUF.selectIndexFromStringValue(Login.get.Filial.UF);
            cbCidade.SelectedIndex = -1;
            cbCidade.SelectedItem = cidades.Where(i => i.Cidade.Trim().ToUpper().equalsIgnoreCaseAccents(Login.get.Filial.Cidade.Trim().ToUpper())).FirstOrDefault() ?? new Cidades();
        }
        /// <summary>
        /// Saves the whole selObjects list, not just the newest item. DoEvents lets the waiting
        /// text paint before the save blocks. The window closes only when close is true, and every
        /// call here passes false.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();
                AreaEntregaBLL.saveList(selObjects);
                bStatus.Content = "Gravado.";
                if (close)
                    Close();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// F5 resets the form and returns focus to the value box.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.F5)
            {
                clearForm();
                txtValor.Focus();
            }
        }
        /// <summary>
        /// selObjects is emptied before fillAreasEntrega, so the grid clears. The combos are then
        /// reloaded and only the enabled value box is shown.
        /// </summary>
        private void clearForm()
        {
            txtValor.EditValue = null;            
            txtValor.IsEnabled = true;
            selObjects = new List<AreaEntrega>();
            fillAreasEntrega();
            configCombos();
            fillButtons(COMPORTAMENTO_TELA.NOVO);
        }
        /// <summary>
        /// What the window shows: a new area, a loaded one, or a loaded one whose value is being changed.
        /// </summary>
        private enum COMPORTAMENTO_TELA { NOVO, CARREGADO, ALTERAR_VALOR }

        /// <summary>
        /// Hides every mode control first, then shows the ones for the chosen mode. In
        /// ALTERAR_VALOR txtValor stays hidden, and ltiAlterarValor holds the edit.
        /// </summary>
        private void fillButtons(COMPORTAMENTO_TELA comportamento)
        {
            btnAlterarValor.Visibility = btnConfinrmaAlterarValor.Visibility = btnCancelaAlterarValor.Visibility = ltiAlterarValor.Visibility = txtValor.Visibility = Visibility.Collapsed;
            switch (comportamento)
            {
                case COMPORTAMENTO_TELA.NOVO:
                    txtValor.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_TELA.CARREGADO:
                    btnAlterarValor.Visibility = Visibility.Visible;
                    txtValor.Visibility = Visibility.Visible;
                    break;
                case COMPORTAMENTO_TELA.ALTERAR_VALOR:
                    ltiAlterarValor.Visibility = Visibility.Visible;
                    btnCancelaAlterarValor.Visibility = btnConfinrmaAlterarValor.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The null-conditional gives the grid no source when selObjects is null.
        /// </summary>
        private void fillAreasEntrega()
        {
            gridControl.ItemsSource = selObjects?.OrderBy(i => i.UF).ThenBy(i => i.Cidade).ThenBy(i => i.Bairro);
            gridControl.RefreshData();
        }
        /// <summary>
        /// Checks UF, then city, then neighbourhood, and throws on the first failure. A selected
        /// item whose Bairro is null or whitespace counts as no neighbourhood.
        /// </summary>
        private void validAddAreaEntrega()
        {
            try
            {
                if (cbUF.SelectedIndex.Equals(-1))
                    throw new ExceptionFP("Selecione a UF");
                if (cbCidade.SelectedIndex.Equals(-1))
                    throw new ExceptionFP("Selecione a cidade");
                if (cbBairro.SelectedIndex.Equals(-1) || string.IsNullOrWhiteSpace((cbBairro.SelectedItem as AreaEntrega ?? new AreaEntrega()).Bairro))
                    throw new ExceptionFP("Selecione o bairro");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The current list is checked before the store, so a repeat within this list gets the
        /// shorter message.
        /// </summary>
        private void validAreaEntregaExistente(AreaEntrega obj)
        {
            if (selObjects.Any(i => i.UF.Equals(obj.UF) && i.Cidade.Equals(obj.Cidade) && i.Bairro.Equals(obj.Bairro)))
                throw new ExceptionFP("Bairro já adicionado");
            if (AreaEntregaBLL.isAlreadyAdded(obj))
                throw new ExceptionFP("Bairro já adicionado em outra área de entrega");
        }

        /// <summary>
        /// Validates the input, builds the area, checks for duplicates, adds it and saves the whole
        /// list, then rebuilds the grid and combos. Once any area exists, the value box is locked
        /// so every later area shares the same value.
        /// </summary>
        private void addAreaEntrega()
        {
            bStatus.Content = string.Empty;
            try
            {
                validAddAreaEntrega();
                AreaEntrega ae = criaAreaEntrega((cbBairro.SelectedItem as AreaEntrega ?? new AreaEntrega()).Bairro);
                validAreaEntregaExistente(ae);
                selObjects.Add(ae);
                saveForm(false);
                fillAreasEntrega();
                configCombos();
                cbBairro.SelectedIndex = -1;
                fillButtons(COMPORTAMENTO_TELA.CARREGADO);
                if (selObjects.Any())
                    txtValor.IsEnabled = false;                
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Requires exactly one selected row. The Ide column's display text is parsed as a Guid and
        /// deleted, then the list is reloaded from the store by the current value. Exceptions reach
        /// gridControl_KeyUp.
        /// </summary>
        private void delAreaEntrega()
        {
            try
            {
                if (gridControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");
                string ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]).ToString();
                AreaEntregaBLL.del(Guid.Parse(ide));
                selObjects = AreaEntregaBLL.listByValor(txtValor.getDecimalValue());
                fillAreasEntrega();
                configCombos();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The value is parsed from txtValor's display text. The city comes from a blank Cidades
        /// when no city is selected.
        /// </summary>
        private AreaEntrega criaAreaEntrega(string bairro)
        {
            return new AreaEntrega
            {
                UF = cbUF.getStringValue(),
                Cidade = (cbCidade.SelectedItem as Cidades ?? new Cidades()).Cidade,
                Bairro = bairro,
                Valor = txtValor.DisplayText.toDecimal()
            };
        }
        /// <summary>
        /// A value of zero or more loads its areas, and a negative value resets the form. When
        /// nothing is stored at the value, selObjects becomes empty and the screen is left in new
        /// mode, so the first area can be added.
        /// </summary>
        private void fillForm()
        {
            try
            {
                decimal valor = txtValor.getDecimalValue();
                if (valor.isGreaterThanEqualToZero())
                {
                    selObjects = AreaEntregaBLL.listByValor(valor);
                    if (selObjects.Count > 0)
                        recarregaInfo();
                }
                else
                    clearForm();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Locks txtValor so the loaded list cannot drift from its value; changing the value goes
        /// through the value-change buttons.
        /// </summary>
        private void recarregaInfo()
        {            
            fillAreasEntrega();
            configCombos();
            fillButtons(COMPORTAMENTO_TELA.CARREGADO);
            txtValor.IsEnabled = false;
        }
        /// <summary>
        /// Does nothing until both a UF and a city are chosen. It keeps entries whose UF matches
        /// exactly and whose city matches ignoring case, plus entries with empty UF and city,
        /// sorted by neighbourhood name.
        /// </summary>
        private void filtraBairros()
        {
            if (cbUF.SelectedIndex >= 0 && cbCidade.SelectedIndex >= 0)
            {
                string uf = cbUF.getStringValue();
                string cidade = (cbCidade.SelectedItem as Cidades ?? new Cidades()).Cidade.ToUpper();
                cbBairro.ItemsSource = bairros.Where(i => (i.UF.Equals(uf) && i.Cidade.ToUpper().Equals(cidade)) || (i.UF.isEmpty() && i.Cidade.isEmpty())).OrderBy(i => i.Bairro);
            }
        }
        /// <summary>
        /// Cities must match the UF exactly and are sorted by name.
        /// </summary>
        private void filtraCidades()
        {
            string uf = cbUF.getStringValue();
            cbCidade.ItemsSource = cidades.Where(i => i.UF.Equals(uf)).OrderBy(i => i.Cidade);
        }
        #endregion
    }
}
