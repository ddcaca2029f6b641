/*
 * Edits one optical prescription belonging to the cliente object: the constructors either blank
 * the fields for a new prescription or load an existing one into them. Saving copies the fields
 * back into the prescription and its per-eye detail records, attaches a new prescription to the
 * cliente, saves the whole cliente and closes the window. The field handlers keep the two addition
 * fields mirrored and, when the screen config enables auto-fill, derive the near-vision cylinder
 * and spherical values from the distance values. The fields cliente, receituario and configTela
 * are the state every method shares.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Configs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.CustomClasses;
using static Entity.PessoaReceituarioDetalhes;
using static MibeVio.App;
using static BLL.Configs.CliForConfigBLL;
using static BLL.CommonBLL;
using static BLL.Cli_ForBLL;
using static Entity.Cli_For;
using static Entity.PessoaReceituario;
using static BLL.PessoaReceituarioBLL;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.IntExtension;
using static Util.Extensions.DateTimeExtension;
using static Util.Extensions.StringExtension;
using static Util.Extensions.EnumExtension;
using static Entity.Extensions;
using static BLL.PessoaReceituarioDetalhesBLL;

namespace MibeVio.CRM.PessoaUIs.ReceituarioPessoaUIs
{
    /// <summary>
    /// Interaction logic for ReceituarioPessoaUI.xaml
    /// </summary>
    public partial class ReceituarioPessoaUI : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Does no work, so disposing the window neither closes it nor releases its controls.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Replaced by the constructor argument; salvarReceituario appends new prescriptions to its
        /// pessoaReceituarios list and saves this whole object.
        /// </summary>
        public Cli_For cliente = new Cli_For();
        /// <summary>
        /// The one-argument constructor keeps this fresh instance, whose empty Ide is what makes
        /// salvarReceituario treat it as new and add it to the cliente.
        /// </summary>
        PessoaReceituario receituario = new PessoaReceituario();
        /// <summary>
        /// Read once, when the field initializers run and before either constructor body. Its
        /// auto-fill flag drives fillReceituario and both handlers, so a change to the config while
        /// the window is open has no effect here.
        /// </summary>
        CliForConfig configTela = get();

        /// <summary>
        /// New-prescription path: fillReceituario sets the near groups from config, then
        /// clearReceituario blanks every field and selects the blank dependent item.
        /// </summary>
        public ReceituarioPessoaUI(Cli_For selectedCliente)
        {
            initializeWindow();
            cliente = selectedCliente;

            fillReceituario();
            clearReceituario();
        }

        /// <summary>
        /// Edit path: the given prescription becomes the object that salvarReceituario writes into,
        /// and editReceituario loads its values into the fields.
        /// </summary>
        public ReceituarioPessoaUI(Cli_For selectedCliente, PessoaReceituario selectedReceituario)
        {

            initializeWindow();
            cliente = selectedCliente;
            receituario = selectedReceituario;

            fillReceituario();
            editReceituario();
        }

        void initializeWindow()
        {
            // Must run before anything else here, because the combo setup below and the later fill
            // methods use the controls it creates.
            InitializeComponent();
            valCurrentUserActive();
            verifBlockedByModoBridge();
            // 0, the new prescription's value, is no dependent: the blank choice.
            cbDependenteTipo.Items.Add(new ItemCombobox() { Text = string.Empty, Value = "0" });
            // The enum items follow the blank item, so a combo index need not equal its value; the
            // other methods select by value through selectIndexFromIntValue.
            cbDependenteTipo.Items.AddRange(Util.Enum<DEPENDENTE>.toItemCombobox.ToArray());
        }

        void clearReceituario()
        {
            txtData.EditValue = string.Empty;
            txtDataEntrega.EditValue = string.Empty;

            txtNumReceituario.EditValue = string.Empty;


            // Selects the blank item added in initializeWindow, found by its value 0.
            cbDependenteTipo.selectIndexFromIntValue(0);
            txtDependenteNome.EditValue = string.Empty;
            txtMedicoNome.EditValue = string.Empty;
            txtObsReceituario.EditValue = string.Empty;

            txtEsfDireitoLonge.EditValue = string.Empty;
            txtCilDireitoLonge.EditValue = string.Empty;
            txtEixoDireito.EditValue = string.Empty;
            txtDnpDireito.EditValue = string.Empty;
            txtAltDireito.EditValue = string.Empty;

            txtEsfDireitoPerto.EditValue = string.Empty;
            txtCilDireitoPerto.EditValue = string.Empty;
            txtAdicaoDireito.EditValue = string.Empty;

            txtEsfEsquerdoLonge.EditValue = string.Empty;
            txtCilEsquerdoLonge.EditValue = string.Empty;
            txtEixoEsquerdo.EditValue = string.Empty;
            txtDnpEsquerdo.EditValue = string.Empty;
            txtAltEsquerdo.EditValue = string.Empty;

            txtEsfEsquerdoPerto.EditValue = string.Empty;
            txtCilEsquerdoPerto.EditValue = string.Empty;
            txtAdicaoEsquerdo.EditValue = string.Empty;

            txtAroHorizontal.EditValue = string.Empty;
            txtAroVertical.EditValue = string.Empty;
            txtMaiorDiagonalEd.EditValue = string.Empty;
            txtPonte.EditValue = string.Empty;

            txtArmacaoDetalhe.EditValue = string.Empty;
            txtLenteDetalhe.EditValue = string.Empty;
        }
        /// <summary>
        /// Both near groups are enabled first so the result depends only on the config. With
        /// auto-fill on they are disabled, because the handlers then write the near values and the
        /// user cannot type them.
        /// </summary>
        void fillReceituario()
        {
            grpPertoEsquerdo.IsEnabled = true;
            grpPertoDireito.IsEnabled = true;

            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico)
            {
                grpPertoDireito.IsEnabled = false;
                grpPertoEsquerdo.IsEnabled = false;
            }
        }
        void salvarReceituario()
        {
            var detalheOlho = new PessoaReceituarioDetalhes();

            receituario.Data           = txtData.getDateTimeValue();
            receituario.DataEntrega    = txtDataEntrega.getDateTimeValue();

            receituario.Num   = txtNumReceituario.getIntValue();
            receituario.Obs   = txtObsReceituario.getStringValue();
            receituario.MedicoNome = txtMedicoNome.getStringValue();

            receituario.AroHorizontal    = txtAroHorizontal.getStringValue();
            receituario.AroVertical      = txtAroVertical.getStringValue();
            receituario.MaiorDiagonalEd  = txtMaiorDiagonalEd.getStringValue();
            receituario.Ponte            = txtPonte.getStringValue();
            receituario.ArmacaoDetalhe   = txtArmacaoDetalhe.getStringValue();
            receituario.LenteDetalhe     = txtLenteDetalhe.getStringValue();


            receituario.DependenteNome   = txtDependenteNome.getStringValue();
            receituario.DependenteTipo   = cbDependenteTipo.getIntValue();

            // Set to true on every save, for new and edited prescriptions alike.
            receituario.Imprimir = true;
            // The addition is taken from the left field, or from the right field when the left
            // one is empty. The handlers keep the two fields mirrored, so one value covers both
            // eyes. When both are empty, the stored addition is cleared.
            receituario.Adicao = txtAdicaoEsquerdo.DisplayText.isNotEmpty() ? txtAdicaoEsquerdo.getStringValue() : txtAdicaoDireito.getStringValue();

            // Reuses the right-eye detail already in the list, or starts a new one when there is
            // none. A reused detail is changed in place, so it is not added again.
            detalheOlho = receituario.Detalhes.FirstOrDefault(i => i.Olho.Equals(((int)PessoaReceituarioDetalhes.OLHO.DIREITO))) ?? new PessoaReceituarioDetalhes();
            detalheOlho.Olho     = (int)PessoaReceituarioDetalhes.OLHO.DIREITO;
            detalheOlho.EsfLonge = txtEsfDireitoLonge.getStringValue();
            detalheOlho.CilLonge = txtCilDireitoLonge.getStringValue();
            detalheOlho.EsfPerto = txtEsfDireitoPerto.getStringValue();
            detalheOlho.CilPerto = txtCilDireitoPerto.getStringValue();
            detalheOlho.Eixo     = txtEixoDireito.getStringValue();
            detalheOlho.Dnp      = txtDnpDireito.getStringValue();
            detalheOlho.Alt      = txtAltDireito.getStringValue();

            // Only a new detail (empty Ide) that passes isValid gets an Ide and joins the list. A
            // new detail that fails is dropped, while an existing detail stays in the list even
            // when its fields are emptied.
            if (detalheOlho.isValid() && detalheOlho.Ide.isEmpty())
            {
                detalheOlho.Ide = detalheOlho.Ide.genGuidIfEmpty();
                receituario.Detalhes.Add(detalheOlho);
            }

            // Same lookup, reuse and add rule as for the right eye, applied to the left-eye
            // detail.
            detalheOlho = receituario.Detalhes.FirstOrDefault(i => i.Olho.Equals(((int)PessoaReceituarioDetalhes.OLHO.ESQUERDO))) ?? new PessoaReceituarioDetalhes();
            detalheOlho.Olho     = (int)PessoaReceituarioDetalhes.OLHO.ESQUERDO;
            detalheOlho.EsfLonge = txtEsfEsquerdoLonge.getStringValue();
            detalheOlho.EsfPerto = txtEsfEsquerdoPerto.getStringValue();
            detalheOlho.CilLonge = txtCilEsquerdoLonge.getStringValue();
            detalheOlho.CilPerto = txtCilEsquerdoPerto.getStringValue();
            detalheOlho.Eixo     = txtEixoEsquerdo.getStringValue();
            detalheOlho.Dnp      = txtDnpEsquerdo.getStringValue();
            detalheOlho.Alt      = txtAltEsquerdo.getStringValue();

            if (detalheOlho.isValid() && detalheOlho.Ide.isEmpty())
            {
                detalheOlho.Ide = detalheOlho.Ide.genGuidIfEmpty();
                receituario.Detalhes.Add(detalheOlho);
            }

            isValid(receituario);

            // An edited prescription already has an Ide, so only a new one is appended to the
            // cliente's list, and a second save cannot add it twice.
            if (receituario.Ide.isEmpty())
            {
                receituario.Ide = receituario.Ide.genGuidIfEmpty();
                cliente.pessoaReceituarios.Add(receituario);
            }

            // The status text and Close run only after this call returns; if it throws, the window
            // stays open with the entered values.
            saveWithValidPermission(cliente, VALIDACAO_CADASTRO_CLIENTE.CLIENTEOBSOLETED);
            bStatus.Content = "Gravado com sucesso!";
            Close();
        }
        void editReceituario()
        {
            // Clearing first leaves the fields blank for any eye that has no detail record.
            clearReceituario();

            // If the list holds two details for the same eye, the later one overwrites the fields
            // set by the earlier one.
            foreach (var detalheOlho in receituario.Detalhes)
            {
                if (detalheOlho.Olho.Equals(((int)PessoaReceituarioDetalhes.OLHO.DIREITO)))
                {
                    txtEsfDireitoLonge.EditValue = detalheOlho.EsfLonge;
                    txtEsfDireitoPerto.EditValue = detalheOlho.EsfPerto;
                    txtCilDireitoLonge.EditValue = detalheOlho.CilLonge;
                    txtCilDireitoPerto.EditValue = detalheOlho.CilPerto;
                    txtEixoDireito.EditValue     = detalheOlho.Eixo;
                    txtDnpDireito.EditValue      = detalheOlho.Dnp;
                    txtAltDireito.EditValue      = detalheOlho.Alt;
                }

                if (detalheOlho.Olho.Equals(((int)PessoaReceituarioDetalhes.OLHO.ESQUERDO)))
                {
                    txtEsfEsquerdoLonge.EditValue = detalheOlho.EsfLonge;
                    txtEsfEsquerdoPerto.EditValue = detalheOlho.EsfPerto;
                    txtCilEsquerdoLonge.EditValue = detalheOlho.CilLonge;
                    txtCilEsquerdoPerto.EditValue = detalheOlho.CilPerto;
                    txtEixoEsquerdo.EditValue     = detalheOlho.Eixo;
                    txtDnpEsquerdo.EditValue      = detalheOlho.Dnp;
                    txtAltEsquerdo.EditValue      = detalheOlho.Alt;
                }
            }

            txtData.EditValue         = receituario.Data;
            // Unlike Data, which is assigned as is, the delivery date goes through
            // toDateTimeOrNull before reaching the editor.
            txtDataEntrega.EditValue  = receituario.DataEntrega.toDateTimeOrNull();

            txtNumReceituario.EditValue = receituario.Num;

            cbDependenteTipo.selectIndexFromIntValue(receituario.DependenteTipo);
            txtDependenteNome.EditValue = receituario.DependenteNome;
            txtObsReceituario.EditValue = receituario.Obs;
            txtMedicoNome.EditValue     = receituario.MedicoNome;

            txtAroHorizontal.EditValue     = receituario.AroHorizontal;
            txtAroVertical.EditValue       = receituario.AroVertical;
            txtMaiorDiagonalEd.EditValue   = receituario.MaiorDiagonalEd;
            txtPonte.EditValue             = receituario.Ponte;
            txtArmacaoDetalhe.EditValue    = receituario.ArmacaoDetalhe;
            txtLenteDetalhe.EditValue      = receituario.LenteDetalhe;

            // The single stored addition goes into both fields, matching the one value that
            // salvarReceituario reads back.
            txtAdicaoEsquerdo.EditValue = receituario.Adicao;
            txtAdicaoDireito.EditValue  = receituario.Adicao;
        }
        /// <summary>
        /// Copies the left addition into the right field only while the left addition field is not
        /// focused. With auto-fill on, a non-empty left distance cylinder is copied to the near
        /// cylinder. The near spherical is recomputed by calcularEsfericoPerto from the distance
        /// spherical and the addition, both parsed with toDecimal, only when both are non-empty and
        /// the distance spherical field is not focused.
        /// </summary>
        void atualizarCamposEsquerdo(object sender, RoutedEventArgs e)
        {
            if (!txtAdicaoEsquerdo.IsFocused)
                txtAdicaoDireito.EditValue = txtAdicaoEsquerdo.getStringValue();

            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico && txtCilEsquerdoLonge.getStringValue().isNotEmpty())
                txtCilEsquerdoPerto.EditValue = txtCilEsquerdoLonge.getStringValue();

            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico &&
                !txtEsfEsquerdoLonge.IsFocused &&
                 txtAdicaoEsquerdo.getStringValue().isNotEmpty() && txtEsfEsquerdoLonge.getStringValue().isNotEmpty())
                txtEsfEsquerdoPerto.EditValue =
                    calcularEsfericoPerto(txtEsfEsquerdoLonge.getStringValue().toDecimal(), txtAdicaoEsquerdo.getStringValue().toDecimal());
        }
        /// <summary>
        /// Mirror of atualizarCamposEsquerdo for the right eye: copies the right addition into the
        /// left field only while the right addition field is not focused, then applies the same
        /// auto-fill rules to the right cylinder and spherical fields.
        /// </summary>
        void atualizarCamposDireito(object sender, RoutedEventArgs e)
        {
            if (!txtAdicaoDireito.IsFocused)
                txtAdicaoEsquerdo.EditValue = txtAdicaoDireito.getStringValue();

            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico && txtCilDireitoLonge.getStringValue().isNotEmpty())
                txtCilDireitoPerto.EditValue = txtCilDireitoLonge.getStringValue();

            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico &&
                !txtEsfDireitoLonge.IsFocused &&
                 txtAdicaoDireito.getStringValue().isNotEmpty() && txtEsfDireitoLonge.getStringValue().isNotEmpty())
                txtEsfDireitoPerto.EditValue =
                    calcularEsfericoPerto(txtEsfDireitoLonge.getStringValue().toDecimal(), txtAdicaoDireito.getStringValue().toDecimal());
        }

        /// <summary>
        /// The ribbon Save item and the F2 key both go through salvarReceituario, so they follow
        /// the same save path.
        /// </summary>
        void biSalvar_ItemClick(object sender, ItemClickEventArgs e) => salvarReceituario();

        void biFechar_ItemClick(object sender, ItemClickEventArgs e) => Close();

        /// <summary>
        /// Keys act on release: F2 saves the prescription and closes the window, while F3 closes it
        /// without saving.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                salvarReceituario();
            else if (e.Key.Equals(Key.F3))
                Close();
        }
    }
}
