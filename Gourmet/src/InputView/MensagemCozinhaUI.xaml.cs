/*
 * Sends a free-text message for one table number to a print area the user picks. The constructor
 * loads the print areas from Gourmet_ConfigBLL, keeping one entry per area id, and binds them to
 * the combo box. Confirming checks that an area is chosen and prints the message to it by name,
 * then switches to the Mesa theme and returns to the layout; the back button does the same without
 * printing. Errors show only their message text through principal.setResult.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using BLL.Configs;
using Entity.Enumerators;
using Util.Exceptions;
using Entity.Configs;
using Util.Extensions;
using System.Windows.Threading;
using Util;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using Theme = Entity.Enumerators.Theme;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for MensagemCozinhaUI.xaml
    /// </summary>
    public partial class MensagemCozinhaUI : UserControl
    {
        private Principal principal;

        // DEFAULT:
        private bool buttonResized = false;

        // PROPERTIES:
        private int numeroMesa = 0;
        private List<AreaImpressaoSaidaConfig> areas = new List<AreaImpressaoSaidaConfig>();

        public MensagemCozinhaUI(Venda_RapidaUI vendaRapidaUI, int numeroMesa)
        {
            InitializeComponent();
            this.principal = vendaRapidaUI.principal;

            changeTheme(Theme.Padrao);
            principal.configInputView(this);

            this.numeroMesa = numeroMesa;

            // distinctBy on AreaImpressao__Ide keeps the first entry for each area, so an area
            // listed under several config entries appears once in the combo box.
            this.areas = Gourmet_ConfigBLL.get(false).AreasImpressao.distinctBy(area => area.AreaImpressao__Ide).ToList();
            this.cbeArea.ItemsSource = this.areas;
            this.cbeArea.RefreshData();
        }

        private void changeTheme(Theme theme)
        {
            ResourceDictionary dicTema = new ResourceDictionary();

            string temaDefualtStr = @"pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            dicTema.Source = new Uri(temaDefualtStr, UriKind.RelativeOrAbsolute);

            string temaStr = @"pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary dic = new ResourceDictionary() { Source = new Uri(temaStr, UriKind.RelativeOrAbsolute) };

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(dicTema);
            this.Resources.MergedDictionaries.Add(dic);

            principal.changeTheme(theme);
        }

        private void closeAndSetTheme()
        {
            // The constructor applied Padrao; leaving restores Mesa before the layout is shown, on
            // both the confirm and the back path.
            this.changeTheme(Theme.Mesa);
            principal.showLayoutTelas();
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            closeAndSetTheme();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {                
                // Emptiness is judged on the combo box text, and the selected item is then cast
                // directly to AreaImpressaoSaidaConfig.
                if (cbeArea.Text.isEmpty())
                    throw new ExceptionFP("Selecione uma área de impressão");

                AreaImpressaoSaidaConfig area = (AreaImpressaoSaidaConfig)cbeArea.SelectedItem;
                // The area is sent by name, not id, together with the table number given to the
                // constructor.
                Area_ImpressaoBLL.imprimiMensagemAreaImpressao(txtMensagem.Text, numeroMesa, area.AreaImpressao__Nome, false);
                closeAndSetTheme();
            }
            catch (Exception ex)
            {
                // Unlike the other input views, only the extracted message string is passed, and
                // the view stays open so the user can retry.
                principal.setResult(ex.getExceptionMessage());
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }
    }
}

#pragma warning restore 1591
