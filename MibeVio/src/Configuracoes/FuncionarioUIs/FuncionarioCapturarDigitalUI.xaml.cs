/*
 * Runs three fingerprint reads on a background worker, streams each prompt, error and captured
 * image to the window, then merges the three templates into the employee's TemplateDigital. The
 * worker thread writes the shared fields mensagem, status and imagem before every ReportProgress
 * call. OnProgressChanged then runs updateTela, which copies those fields into the label, status
 * bar and image editor through the Dispatcher. The close button is hidden once the window loads,
 * so the window is left through btnFechar or by pressing Escape, which hides it.
 */
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Ribbon;
using Util;
using Entity;
using System;
using System.ComponentModel;
using System.Windows.Input;
using static Entity.Extensions;
using static Util.Extensions.StringExtension;
using static BLL.LeitorBiometrico.LeitorBiometricoBLL;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core.Native;
using System.Windows.Controls;

namespace MibeVio.Configuracoes.FuncionarioUIs
{
    public partial class FuncionarioCapturarDigitalUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// The employee passed in by the caller, who reads the merged template back from it after a
        /// successful capture.
        /// </summary>
        public Entity.Funcionario selectedObject { get; private set; }

        /// <summary>
        /// Keeps the blocking reader calls off the UI thread; it has no cancellation support.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker();

        /// <summary>
        /// Written on the worker thread and read in updateTela; an empty status means no error.
        /// </summary>
        private string mensagem, status;
        /// <summary>
        /// The latest captured image, frozen so the UI thread can read it although it was created
        /// on the worker thread.
        /// </summary>
        private BitmapImage imagem;

        public FuncionarioCapturarDigitalUI(Entity.Funcionario funcionario)
        {
            InitializeComponent();
            selectedObject = funcionario;
            // An existing template shows the capture area and a hint that a new capture replaces
            // it.
            if (selectedObject.TemplateDigital.isNotEmpty())
            {
                llyCapturada.Visibility = Visibility.Visible;
                lblMensagem.Visibility = Visibility.Visible;
                lblMensagem.Text = "Faça uma nova captura para atualizar a digital cadastrada.";
            }
            Loaded += OnLoaded;
            this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            // Must be true, otherwise BackgroundWorker.ReportProgress throws
            // InvalidOperationException.
            this.worker.WorkerReportsProgress = true;
            this.worker.ProgressChanged += new ProgressChangedEventHandler(this.OnProgressChanged);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
        }

        private void OnLoaded(object sender, RoutedEventArgs e) => removeCloseButton();

        private void removeCloseButton()
        {
            // The lookup is queued on the dispatcher rather than run at once inside the Loaded
            // handler.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The button is made invisible, non-clickable and collapsed, and the whole
                // PART_Buttons grid is collapsed too.
                if (LayoutHelper.FindElementByName(this, DXWindow.ButtonParts.PART_CloseButton.ToString()) is Button closeButton)
                {
                    closeButton.IsHitTestVisible = false;
                    closeButton.Opacity = 0;
                    closeButton.Visibility = Visibility.Collapsed;
                }
                if (LayoutHelper.FindElementByName(this, "PART_Buttons") is Grid grid)
                    grid.Visibility = Visibility.Collapsed;
            }));
        }

        public void Dispose()
        {
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape hides the window rather than closing it, and does nothing when WindowStyle is
            // None.
            if (e.Key.Equals(Key.Escape) && WindowStyle != WindowStyle.None)
            {
                e.Handled = true;
                Hide();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnCapturar_Click(object sender, RoutedEventArgs e)
        {
            // RunWorkerAsync throws if the worker is already running, so repeated clicks during a
            // capture are ignored.
            if (!worker.IsBusy)
                worker.RunWorkerAsync();
        }

        /// <summary>
        /// Each read is bracketed by progress reports: the prompt is set, then 10, the read runs,
        /// then 20, and so on up to 90 after the third read. The value 100 is reported after the
        /// merge. The message must be assigned before ReportProgress so that updateTela shows it.
        /// </summary>
        private void captureDigital()
        {
            try
            {
                string template = string.Empty;
                string template1 = string.Empty;
                string template2 = string.Empty;
                status = string.Empty;
                mensagem = "Pressione 1ª vez o dedo sobre o leitor para capturar a  digital.";
                worker.ReportProgress(10);
                // Blocks until the reader returns a template and image for the first press.
                BLL.LeitorBiometrico.LeitorBiometricoBLL.captureDigital(selectedObject, out string digitalTemplate, out BitmapImage image);
                worker.ReportProgress(20);
                template = digitalTemplate;
                imagem = image;
                imagem.Freeze();
                worker.ReportProgress(30);
                mensagem = "Pressione 2ª vez o mesmo dedo sobre o leitor para confirmar a digital.";
                worker.ReportProgress(40);
                BLL.LeitorBiometrico.LeitorBiometricoBLL.captureDigital(selectedObject, out string digitalTemplate1, out BitmapImage image1);
                worker.ReportProgress(50);
                template1 = digitalTemplate1;
                imagem = image1;
                imagem.Freeze();
                worker.ReportProgress(60);
                mensagem = "Pressione 3ª vez o mesmo dedo sobre o leitor para confirmar a digital.";
                worker.ReportProgress(70);
                BLL.LeitorBiometrico.LeitorBiometricoBLL.captureDigital(selectedObject, out string digitalTemplate2, out BitmapImage image2);
                worker.ReportProgress(80);
                template2 = digitalTemplate2;
                imagem = image2;
                imagem.Freeze();
                worker.ReportProgress(90);
                // The merge runs only after all three reads succeed, so a failure at any step
                // leaves TemplateDigital unchanged.
                selectedObject.TemplateDigital = mergeTemplates(template, template1, template2);
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                // The error goes into status, and the 100 report makes updateTela show it;
                // mensagem keeps the last prompt.
                status = ex.getExceptionMessage();
                worker.ReportProgress(100);
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e) => captureDigital();

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after success and after failure alike, so the capture area appears while the
            // status bar keeps any error text.
            Dispatcher.Invoke(new Action(() =>
            {
                llyCapturada.Visibility = Visibility.Visible;
                lblMensagem.Visibility = Visibility.Collapsed;
            }), null);
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            updateTela();
            App.DoEvents();
        }

        public void updateTela()
        {
            // Invoke waits until the label and status bar are updated before the image is queued.
            Dispatcher.Invoke(new Action(() =>
            {
                lblMensagem.Visibility = Visibility.Visible;
                lblMensagem.Text = mensagem;
                bStatus.Content = status;
            }), null);
            // Stays null until the first read succeeds, so the early prompt reports leave the
            // image editor untouched.
            if (imagem is BitmapImage)
            {
                fingerImage.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A frozen copy is given to the editor, so the field can be replaced by the
                    // next read without affecting what is shown.
                    Freezable bitmap = imagem.GetAsFrozen();
                    fingerImage.EditValue = bitmap;
                }), null);
            }
        }
    }
}
