namespace MibeVio.Comercial.MonitorDeliveryUIs {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Media;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Threading;
  using BLL;
  using BLL.Configs;
  using DevExpress.Xpf.Core;
  using Entity;
  using Entity.Configs;
  using Util.Exceptions;

  /// <summary>
  /// The branch's delivery orders in progress, opened by the sale programs' Principal with their
  /// window as owner. The monitor's settings (MonitorDelivery_ConfigUI) are read once when it
  /// opens: the list is reloaded every IntervaloSegundos (0 reloads only on F5), received values
  /// are hidden with OcultarRecebiveis, integration orders are confirmed by the listing with
  /// ConfirmarIntegracaoAutomatico, and a new order awaiting confirmation beeps unless
  /// DesabilitarAvisoSonoro. SuperBuscaMonitorDeliveryUI narrows the list by operation,
  /// salesperson and sequence.
  /// </summary>
  public partial class MonitorDeliveryUI: DXWindow, IDisposable {
    private readonly MonitorDeliveryConfig config;
    private readonly DispatcherTimer timer = new DispatcherTimer();
    private List<Movimento> listPedidos = new List<Movimento>();
    private readonly HashSet<Guid> pedidosAvisados = new HashSet<Guid>();
    private Operacao selOperacao = new Operacao();
    private Funcionario selVendedor = new Funcionario();
    private int sequencia = 0;
    private bool carregando = false;

    public MonitorDeliveryUI(Window owner) {
      this.InitializeComponent();
      this.Owner = owner;
      ThemeManager.SetThemeName(this, Login.get.User.getTheme());
      this.config = MonitorDeliveryConfigBLL.get();
      this.colRecebido.Visible = !this.config.OcultarRecebiveis;
      this.timer.Tick += (s, e) => this.atualizar();
      if (this.config.IntervaloSegundos > 0) {
        this.timer.Interval = TimeSpan.FromSeconds(this.config.IntervaloSegundos);
        this.timer.Start();
      }
      this.Closed += (s, e) => this.timer.Stop();
      this.atualizar();
    }

    /// <summary>
    /// Principal disposes the monitor right after Show, so this leaves the window and its timer
    /// running; closing the window stops the timer.
    /// </summary>
    public void Dispose() {
    }

    private async void atualizar() {
      // A reload that is still running makes the next tick wait for the following one.
      if (this.carregando) return;
      try {
        this.carregando = true;
        List<Movimento> lista = await MovimentoBLL.listPedidosEmEsperaAsync(this.config.OcultarRecebiveis, this.config.ConfirmarIntegracaoAutomatico, Movimento_Delivery_Status.FILTRO_QUERY.TODOS);
        this.listPedidos = lista.Where(i => Movimento_Delivery_StatusBLL.ListStatusDefault.Contains(i.Delivery_Status)).ToList();

        List<Guid> novos = this.listPedidos.Where(i => i.isAguardandoConfirmacao() && !this.pedidosAvisados.Contains(i.Ide)).Select(i => i.Ide).ToList();
        novos.ForEach(i => this.pedidosAvisados.Add(i));
        if (novos.Any() && !this.config.DesabilitarAvisoSonoro)
          SystemSounds.Exclamation.Play();

        this.filtrar();
        this.bStatus.Content = "Atualizado às " + DateTime.Now.ToString("HH:mm:ss");
      } catch (Exception ex) {
        this.bStatus.Content = ex.getExceptionMessage();
      } finally {
        this.carregando = false;
      }
    }

    /// <summary>
    /// Orders awaiting confirmation or cancellation come first, then by sequence; an empty
    /// operation, salesperson or sequence filters nothing.
    /// </summary>
    private void filtrar() {
      IEnumerable<Movimento> filtrados = this.listPedidos;
      if (this.selOperacao.Codigo != 0)
        filtrados = filtrados.Where(i => i.Operacao__Codigo.Equals(this.selOperacao.Codigo));
      if (this.selVendedor.Ide != Guid.Empty)
        filtrados = filtrados.Where(i => i.Vendedor__Ide.Equals(this.selVendedor.Ide));
      if (this.sequencia > 0)
        filtrados = filtrados.Where(i => i.Sequencia.Equals(this.sequencia));
      this.gridControl.ItemsSource = filtrados
        .OrderByDescending(i => i.isAguardandoCancelamento() || i.isAguardandoConfirmacao() || i.isSolicitandoCancelamento())
        .ThenBy(i => i.Sequencia).ToList();
    }

    private void callBuscar() {
      using (SuperBuscaMonitorDeliveryUI busca = new SuperBuscaMonitorDeliveryUI(this.selOperacao, this.selVendedor, this.sequencia) { Owner = this }) {
        busca.ShowDialog();
        // The salesperson search may hand back nothing when closed without a choice.
        this.selOperacao = busca.selOperacao ?? new Operacao();
        this.selVendedor = busca.selVendedor ?? new Funcionario();
        this.sequencia = busca.codigoSequencia;
      }
      this.filtrar();
    }

    private void callCancelar() {
      try {
        Movimento pedido = this.gridControl.CurrentItem as Movimento;
        if (pedido == null)
          throw new ExceptionFP("Selecione um pedido.");
        if (MessageBox.Show("Cancelar o pedido " + pedido.Sequencia + "?", this.Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
          return;
        DeliveryBLL.cancelDeliveryFromMonitorDeliveryTransaction(pedido);
        this.bStatus.Content = "Pedido " + pedido.Sequencia + " cancelado.";
        this.atualizar();
      } catch (Exception ex) {
        this.bStatus.Content = ex.getExceptionMessage();
      }
    }

    private void callConfig() {
      using (MonitorDelivery_ConfigUI configUI = new MonitorDelivery_ConfigUI { Owner = this })
        configUI.ShowDialog();
    }

    private void DXWindow_KeyUp(object sender, KeyEventArgs e) {
      if (e.Key == Key.F5) this.atualizar();
      else if (e.Key == Key.F3) this.callBuscar();
      else if (e.Key == Key.F8) this.callCancelar();
      else if (e.Key == Key.Escape) this.Close();
    }

    private void btnAtualizar_Click(object sender, RoutedEventArgs e) => this.atualizar();
    private void btnBuscar_Click(object sender, RoutedEventArgs e) => this.callBuscar();
    private void btnCancelar_Click(object sender, RoutedEventArgs e) => this.callCancelar();
    private void btnConfig_Click(object sender, RoutedEventArgs e) => this.callConfig();
    private void btnFechar_Click(object sender, RoutedEventArgs e) => this.Close();
  }
}
