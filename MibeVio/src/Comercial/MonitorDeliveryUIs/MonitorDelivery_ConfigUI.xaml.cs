/*
 * Loads the delivery monitor settings through MonitorDeliveryConfigBLL.get when the window opens,
 * shows the four values in editors, and on save copies them back into that same config object and
 * passes it to MonitorDeliveryConfigBLL.save. F2 and Escape do the same as the save and close
 * buttons. DialogResult tells the caller whether the save went through.
 */
namespace MibeVio.Comercial.MonitorDeliveryUIs {
  using System;
  using System.Windows;
  using System.Windows.Input;
  using BLL.Configs;
  using DevExpress.Xpf.Core;
  using Entity;
  using Entity.Configs;

  public partial class MonitorDelivery_ConfigUI: DXWindow, IDisposable {
    /// <summary>
    /// Replaced by the loaded settings in fillConfigs, so callers reading it after the dialog
    /// closes see the saved values.
    /// </summary>
    public MonitorDeliveryConfig config = new MonitorDeliveryConfig();

    public MonitorDelivery_ConfigUI() => this.initializeWindow();

    public void Dispose() {
    }

    private void initializeWindow() {
      this.InitializeComponent();
      ThemeManager.SetThemeName(this, Login.get.User.getTheme());
      // Must run after InitializeComponent, because it writes into the editors that call creates.
      this.fillConfigs();
    }

    private void fillConfigs() {
      this.config = MonitorDeliveryConfigBLL.get();
      this.txtIntervaloSegundos.EditValue = this.config.IntervaloSegundos;
      this.chkOcultarRecebiveis.IsChecked = this.config.OcultarRecebiveis;
      this.chkDesabilitarAvisoSonoro.IsChecked = this.config.DesabilitarAvisoSonoro;
      this.chkConfirmarIntegracaoAutomatico.IsChecked = this.config.ConfirmarIntegracaoAutomatico;
    }

    private void DXWindow_KeyUp(object sender, KeyEventArgs e) {
      if (e.Key == Key.F2) this.callSalvar();
      else if (e.Key == Key.Escape) this.callFechar();
    }

    private void btnSalvar_Click(object sender, RoutedEventArgs e) => this.callSalvar();
    private void callSalvar() {
      try {
        // Fields are overwritten one by one, so a failure partway through leaves config partly
        // updated even though nothing is saved.
        this.config.IntervaloSegundos = this.txtIntervaloSegundos.getIntValue();
        this.config.OcultarRecebiveis = this.chkOcultarRecebiveis.IsChecked.Value;
        this.config.DesabilitarAvisoSonoro = this.chkDesabilitarAvisoSonoro.IsChecked.Value;
        this.config.ConfirmarIntegracaoAutomatico = this.chkConfirmarIntegracaoAutomatico.IsChecked.Value;

        MonitorDeliveryConfigBLL.save(this.config);
        MessageBox.Show("Reinicie o Monitor Delivery para que as alterações tenham efeito.");
        this.DialogResult = true;
        this.Close();
      } catch (Exception ex) {
        // Any failure, including from save, keeps the window open with the message in the status
        // bar.
        this.bStatus.Content = ex.getExceptionMessage();
      }
    }
    private void btnFechar_Click(object sender, RoutedEventArgs e) => this.callFechar();
    private void callFechar() {
      // Escape and the close button both land here, reporting false without saving.
      this.DialogResult = false;
      this.Close();
    }
  }
}
