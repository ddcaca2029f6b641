/*
 * Drives a commercial dashboard of three widgets: a daily sales chart with today, yesterday, week
 * and month totals, a top-six pie chart by market classification, and a per-employee sales chart.
 * fillView decides whether to show the widgets and starts a BackgroundWorker. Its DoWork handler
 * queries all three data sets into fields, and RunWorkerCompleted copies those fields into labels
 * and chart sources on the UI thread. The month buttons and the grouping combo reload a single
 * chart directly on the UI thread. Mouse handlers on the pie chart toggle a slice's explosion on a
 * short click and rotate the pie on a drag.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Docking;
using Entity;
using Entity.Reports;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using Util.Extensions;

namespace MibeVio.Configuracoes.MenuUIs
{
    /// <summary>
    /// Interaction logic for Comercial_View.xaml
    /// </summary>
    public partial class Comercial_View
    {
        private Principal principal;

        public Comercial_View(Principal p)
        {
            InitializeComponent();
            principal = p;
            // The widgets start collapsed and only become visible through showHideWidget.
            lcVendasDiaria.Visibility = Visibility.Collapsed;
            lcVendasSetor.Visibility = Visibility.Collapsed;
            lcVendasFuncionario.Visibility = Visibility.Collapsed;

            // The grouping starts from the combo's current value rather than the field default, so
            // the first sector query matches what the combo shows.
            agruparClassificacaoMercadologica = (RelLucratividade.AGRUPAMENTO)cbAgrupar.getIntValue();

            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Cleared only after a load while the branch's chart-initialization flag is set. With the
        /// flag off it stays true, so every fillView call shows the widgets and reloads.
        /// </summary>
        public bool firstTime = true;
        private readonly BackgroundWorker worker = new BackgroundWorker();
        private string strStatus = string.Empty;

        private RelLucratividade.AGRUPAMENTO agruparClassificacaoMercadologica = RelLucratividade.AGRUPAMENTO.GRUPO;
        /// <summary>
        /// Month shown by the daily chart and used by the employee query. It starts at today and is
        /// moved by the navigation buttons.
        /// </summary>
        private DateTime periodoVenda = DateTime.Now.Date;

        private decimal totalHoje = 0;
        private decimal totalOntem = 0;
        private decimal totalSemana = 0;
        private decimal totalMes = 0;
        private System.Collections.Generic.List<RelVendas> listVendas = new System.Collections.Generic.List<RelVendas>();
        private System.Collections.Generic.List<RelComissoes> listVendasFuncionario = new System.Collections.Generic.List<RelComissoes>();
        private System.Collections.Generic.List<RelLucratividade> listVendasSetor = new System.Collections.Generic.List<RelLucratividade>();

        public void fillView(bool forceUpdate = false)
        {
            try
            {
                // With forceUpdate or firstTime the widgets are shown unconditionally (permission
                // still applies). Otherwise the branch flag decides.
                showHideWidget(!forceUpdate && !firstTime ? Login.get.Filial.isInicializarGraficoComercial() : true);
                // The IsBusy check prevents a second RunWorkerAsync while a load is running.
                // Loading happens only for the INTEGRADO serial type.
                if ((Login.get.Filial.isInicializarGraficoComercial() || forceUpdate || firstTime) && !worker.IsBusy && Login.get.TipoSerial == Keys.TIPO_SERIAL.INTEGRADO)
                    worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
        }

        public void showHideWidget(bool forceUpdate = false)
        {
            // When this returns false, all three widgets are collapsed whatever forceUpdate says.
            if (!BLL.CommonBLL.valPermissaoNegativaBoolean(Tela.Widget_Comercial))
            {
                lcVendasDiaria.Visibility = Visibility.Collapsed;
                lcVendasSetor.Visibility = Visibility.Collapsed;
                lcVendasFuncionario.Visibility = Visibility.Collapsed;
            }
            else if(Login.get.Filial.isInicializarGraficoComercial() || forceUpdate)
            {
                lcVendasDiaria.Visibility = Visibility.Visible;
                lcVendasSetor.Visibility = Visibility.Visible;
                lcVendasFuncionario.Visibility = Visibility.Visible;
            }
        }

        #region BackGroundWorker

        /// <summary>
        /// Runs off the UI thread, so it only fills fields. Any exception, including the one
        /// rethrown by updateGraficoFuncionario, surfaces as e.Error in the completed handler.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            fillVenda();
            updateGraficoSetor();
            updateGraficoFuncionario();
            if (Login.get.Filial.isInicializarGraficoComercial())
            {
                firstTime = false;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On error the labels and charts keep their previous values.
            if (e.Error != null)
            {
                principal.setResult(e.Error.getExceptionMessage());
                return;
            }
            // For example, 1234.5 renders as "$ 1,234.50", with separators taken from the current
            // culture.
            lblHojeWidget.Text = totalHoje.ToString("$ #,##0.00");
            lblOntemWidget.Text = totalOntem.ToString("$ #,##0.00");
            lblSemanaWidget.Text = totalSemana.ToString("$ #,##0.00");
            lblMesWidget.Text = totalMes.ToString("$ #,##0.00");

            chartVendasDiario.DataSource = listVendas;
            chartVendasSetor.DataSource = listVendasSetor;
            chartVendasFuncionario.DataSource = listVendasFuncionario;
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e) { }

        #endregion

        #region Venda

        private void fillVenda()
        {
            DateTime hoje = DateTime.Now.Date;

            // The totals below are computed from the freshly loaded month in listVendas.
            updateGraficoVenda();

            // Only the day of the month is compared, so rows are matched by day number within
            // whatever month listVendas holds. On the 1st, totalOntem sums the rows whose day
            // equals the previous month's last day, such as 31.
            this.totalHoje = this.listVendas.Where(i => i.Data.Day.Equals(hoje.Day)).Sum(i => i.Total);
            this.totalOntem = this.listVendas.Where(i => i.Data.Day.Equals(hoje.AddDays(-1).Day)).Sum(i => i.Total);
            // From Monday of the current week through today, inclusive of both dates.
            this.totalSemana = this.listVendas.Where(i => i.Data.Date >= hoje.Date.startOfWeek(DayOfWeek.Monday) && i.Data.Date <= hoje.Date).Sum(i => i.Total);
            // The sum of every row in the loaded month.
            this.totalMes = this.listVendas.Sum(i => i.Total);
        }

        private void updateGraficoVenda() => listVendas = BLL.Reports.RelVendasBLL.widgetVendasDiaria(periodoVenda.startOfMonth(), periodoVenda.endOfMonth());

        private void btnVendaVoltar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Login.get.TipoSerial != Keys.TIPO_SERIAL.INTEGRADO)
                    throw new Util.Exceptions.ExceptionFP("Essa funcionalidade não está disponível para o seu módulo. Entre em contato com o setor comercial");

                // Only the daily chart is refreshed here. The total labels and the employee chart
                // keep their values until the worker runs again.
                periodoVenda = periodoVenda.AddMonths(-1);
                updateGraficoVenda();
                chartVendasDiario.DataSource = listVendas;
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
        }

        private void btnVendaAvancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Login.get.TipoSerial != Keys.TIPO_SERIAL.INTEGRADO)
                    throw new Util.Exceptions.ExceptionFP("Essa funcionalidade não está disponível para o seu módulo. Entre em contato com o setor comercial");

                periodoVenda = periodoVenda.AddMonths(1);
                updateGraficoVenda();
                chartVendasDiario.DataSource = listVendas;
            }
            catch (Exception ex)
            {
                principal.setResult(ex.getExceptionMessage());
            }
        }

        private void updateGraficoFuncionario()
        {
            try
            {
                this.listVendasFuncionario = BLL.Reports.RelComissoesBLL.widgetVendasPorFuncionario(periodoVenda.startOfMonth(), periodoVenda.endOfMonth());
            }
            catch { throw; }
        }

        #endregion

        #region Setor
        /// <summary>
        /// Always covers the first of the current month through today, independent of periodoVenda,
        /// grouped by the combo's choice and ordered by value.
        /// </summary>
        private void updateGraficoSetor()
        {
            DateTime hoje = DateTime.Now.Date;
            this.listVendasSetor = BLL.Reports.RelLucratividadeBLL.linqAgrupadoTop6(
                new Entity.Parameters.Reports.Financeiro.RelLucratividadeAgrupadaParameter(Login.get.Filial, 
                new Util.Collections.DateRange(new DateTime(hoje.Year, hoje.Month, 1), hoje.Date))
                {
                    agrupamento = this.agruparClassificacaoMercadologica,
                    orderBy = Entity.Parameters.Reports.Financeiro.RelLucratividadeParameter.ORDER_BY.VALOR
                });
        }

        #region EventHandlers
        private void chart_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ChartHitInfo hitInfo = chartVendasSetor.CalcHitInfo(e.GetPosition(chartVendasSetor));
            // A mouse-up always ends any drag rotation.
            this.rotate = false;

            // Only a press shorter than clickDelta that lands on a slice counts as a click.
            if (hitInfo != null && hitInfo.SeriesPoint != null && IsClick(DateTime.Now))
            {
                double explodedDistance = PieSeries.GetExplodedDistance(hitInfo.SeriesPoint);
                Storyboard story = new Storyboard();
                DoubleAnimation sma = new DoubleAnimation();
                sma.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 300));
                // Toggles the slice: an exploded slice (distance > 0) animates back to 0, and a
                // closed one animates out to 0.3 over 300 ms.
                sma.To = explodedDistance > 0 ? 0 : 0.3;
                story.Children.Add(sma);
                Storyboard.SetTarget(sma, hitInfo.SeriesPoint);
                Storyboard.SetTargetProperty(sma, new PropertyPath(PieSeries.ExplodedDistanceProperty));
                story.Begin();
            }
        }

        private void chart_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Recorded so IsClick can measure the press length for both MouseUp and MouseMove.
            this.mouseDownTime = DateTime.Now;

            Point mousePoint = e.GetPosition(chartVendasSetor);
            ChartHitInfo hitInfo = chartVendasSetor.CalcHitInfo(mousePoint);
            if (hitInfo != null && hitInfo.SeriesPoint != null)
            {
                // A drag can only start on a slice. startPosition is the reference for the next
                // angle delta.
                this.rotate = true;
                this.startPosition = mousePoint;
            }
        }

        private void chart_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Point mousePoint = e.GetPosition(chartVendasSetor);
            ChartHitInfo hitInfo = chartVendasSetor.CalcHitInfo(mousePoint);
            if (hitInfo == null) return;
            if (this.rotate)
            {
                // Movement during the first 200 ms after the press is ignored, so a click does not
                // also rotate the pie.
                if (IsClick(DateTime.Now))
                    return;
                PieSeries2D pieSeries = chartVendasSetor.Diagram.Series[0] as PieSeries2D;
                double deltaAngle = CalcAngle(this.startPosition, mousePoint);
                // The rotation stays within -360 to 360. For example, 350 plus 15 gives 365, which
                // is set to -360, while a sum at or below -360 (or exactly 360) becomes 360.
                if (Math.Abs(this.rotation + deltaAngle) < 360)
                    this.rotation = this.rotation + deltaAngle;
                else if (this.rotation + deltaAngle > 360)
                    this.rotation = -360;
                else this.rotation = 360;

                SeriesSetor.Rotation = this.rotation;
                // Each move measures its delta from the previous mouse position, not from where
                // the drag began.
                this.startPosition = mousePoint;
            }
        }

        /// <summary>
        /// Accumulated pie rotation in the units produced by CalcAngle.
        /// </summary>
        public double rotation = 0;

        private void cbAgrupar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.agruparClassificacaoMercadologica = (RelLucratividade.AGRUPAMENTO)cbAgrupar.getIntValue();
            updateGraficoSetor();
            // Reloads only the sector chart, synchronously on the UI thread.
            chartVendasSetor.DataSource = listVendasSetor;
        }
        #endregion

        #region Utils
        // Calcuate angle between two points
        double CalcAngle(Point p1, Point p2)
        {
            // The centre is taken as half the diagram's width and half the chart's height.
            Point center = new Point(this.chartVendasSetor.Diagram.ActualWidth / 2, chartVendasSetor.ActualHeight / 2);
            Point v1 = new Point(p1.X - center.X, p1.Y - center.Y);
            Point v2 = new Point(p2.X - center.X, p2.Y - center.Y);
            // Atan2 is given (X, Y), so angles are measured from the Y axis.
            double theta1 = Math.Atan2(v1.X, v1.Y);
            double theta2 = Math.Atan2(v2.X, v2.Y);
            // The radian difference is multiplied by 180 / (2π). For example, a difference of π/2
            // yields 45.
            double deltaAngle = (theta2 - theta1) * 180 / (2 * Math.PI);

            // Large jumps from crossing the Atan2 branch cut are folded back. For example, 100
            // becomes 80, and -100 becomes 80.
            if (deltaAngle > 90)
                deltaAngle = 180 - deltaAngle;
            else if (deltaAngle < -90)
                deltaAngle = 180 + deltaAngle;

            return deltaAngle;
        }

        // Determines whether it is a single click from the elapsed time from MouseDown to MouseUp
        private bool IsClick(DateTime mouseUpTime)
        {
            // Elapsed time is measured from the last MouseDown. Before any press, mouseDownTime is
            // DateTime's default value, so the result is false.
            return ((mouseUpTime - this.mouseDownTime).TotalMilliseconds < clickDelta);
        }
        const int clickDelta = 200;
        DateTime mouseDownTime;
        bool rotate;
        Point startPosition;

        #endregion
        #endregion
    }
}
