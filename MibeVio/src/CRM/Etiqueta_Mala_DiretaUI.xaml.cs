/*
 * Collects the filters for printing mail-list labels (type, month, group, city and order) and
 * opens an Etiqueta_Mala_DiretaUI_Print window with them. The constructor checks the active user
 * and the screen permission, logs the access, then loads the groups and the order choices. The
 * city is kept in selCidade. The search dialog or a typed id replaces it, fillCidade copies it
 * back into the city box and labels, and btnImprimir reads it when clicked.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data.Linq;
using DevExpress.Xpf.Grid;
using Util.Exceptions;
using BLL;
using DevExpress.Xpf.Printing;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.WindowsUI;
using Util;
using DevExpress.Xpf.Editors;
using DevExpress.XtraReports.UI;
using System.Windows.Input;
using MibeVio.CRM.CidadesUIs;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;

namespace MibeVio.CRM
{
    public partial class Etiqueta_Mala_DiretaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        private List<Entity.Grupo_Mala_Direta> selGrupos = new List<Entity.Grupo_Mala_Direta>();        
        /// <summary>
        /// Starts as an empty Cidades, so the print window gets an empty city until one is chosen.
        /// </summary>
        private Entity.Cidades selCidade = new Entity.Cidades();

        public Etiqueta_Mala_DiretaUI()
        {
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.CRM);
            InitializeComponent();

            CommonBLL.valPermissao(Tela.Print_Etiquetas_MalaDireta, Tipo.AUDIT);
            LogBLL.save(Tipo.AUDIT, Tela.Print_Etiquetas_MalaDireta.logAcessou(), Tela.Print_Etiquetas_MalaDireta);

            selGrupos = Grupo_Mala_DiretaBLL.listAll();
            // The blank entry with Codigo 0 heads the list so the group box can be left without a
            // real group.
            selGrupos.Insert(0, new Grupo_Mala_Direta() { Codigo = 0, Nome = string.Empty});

            cbGrupo.ItemsSource = selGrupos;            
            cbGrupo.RefreshData();
            cbOrdem.Items.AddRange(Util.Enum<ClienteRelatorioParameter.ORDEM>.toItemCombobox.ToArray());
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                // With no month picked (value 0) the fixed date 1900-01-01 is passed; choosing 3
                // gives the first of March of the current year.
                DateTime selMes = new DateTime(1900, 1, 1);
                if (cbMes.getIntValue() > 0)
                    selMes = new DateTime(DateTime.Now.Year, cbMes.getIntValue(), 1);

                // The last two arguments always receive that same 1900-01-01 date.
                Etiqueta_Mala_DiretaUI_Print w = new Etiqueta_Mala_DiretaUI_Print((Cli_For.TIPO)cbTipo.getCharValue(), selMes, (Grupo_Mala_Direta)cbGrupo.SelectedItem, selCidade, (Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)cbOrdem.getIntValue(), new DateTime(1900, 1, 1), new DateTime(1900, 1, 1));
                w.Show();
            }
            catch (Exception ex)
            {
                // The status text was cleared at the start of the click, so it only shows the
                // error from this attempt.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void txtCidade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Down arrow opens the search, seeded with whatever is typed in the city box.
            if (e.Key == Key.Down)
            {
                callSearchCidade(txtCidade.Text);
            }
        }
        private void callSearchCidade(string start_filtro)
        {
            using (CidadesSearch win = new CidadesSearch(start_filtro))
            {
                win.ShowDialog();
                // Whatever the dialog returns replaces the current city, then the box and labels
                // are refreshed from it.
                this.selCidade = win.selObj;
                fillCidade();
            }
        }
        private void fillCidade()
        {
            // Writes the id back, so after a search the box holds the chosen city's id rather than
            // the typed filter.
            txtCidade.Text = this.selCidade.Id.ToString();
            lblCidade__Nome.Label = this.selCidade.Cidade;
            lblUF__Nome.Label = this.selCidade.UF;
        }

        private void txtCidade_LostFocus(object sender, RoutedEventArgs e)
        {
            int cid_id;
            // A numeric entry loads that city; anything else resets to an empty Cidades, which
            // also clears the labels.
            if (int.TryParse(txtCidade.Text, out cid_id))
            {
                this.selCidade = CidadesBLL.get(int.Parse(txtCidade.Text));
                fillCidade();
            }
            else
            {
                this.selCidade = new Cidades();
                fillCidade();
            }
        }

        private void searchCidade_Click(object sender, RoutedEventArgs e)
        {
            callSearchCidade(txtCidade.Text);
        }
    }
}
