/*
 * A ribbon window that creates or edits one Mesa record, which may be a table, a comanda or an
 * entregador (a delivery employee), or generates a numbered range of them. Both constructors go
 * through initializeWindow, which checks the user, builds the controls, checks read permission,
 * logs the access, resets the form and then sets up the layout for individual or sequence mode.
 * The shared obj field holds the record being edited. Lookups on lost focus and the search dialogs
 * replace obj.Setor or obj.Funcionario and refresh the labels. saveForm copies the remaining
 * fields into obj and hands it to MesaBLL.save. Closing the window refreshes the parent list's
 * grid.
 */
using System;
using System.Windows;
using System.Windows.Input;

using BLL;
using DevExpress.Xpf.Editors;

using Entity;
using static Entity.Keys;

using MibeVio.Outros.GourmetUIs.SetorUIs;

using Util.Exceptions;
using Util.Extensions;

using TIPO_BUSCA_VENDEDOR = MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR;

namespace MibeVio.Outros.GourmetUIs.MesaUIs
{
    /// <summary>
    /// Interaction logic for mesaui.xaml
    /// </summary>
    public partial class MesaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// New-record constructor. formPai and tipoTela are stored before initializeWindow because
        /// fillTela reads tipoTela to decide between individual and sequence layout. In sequence
        /// mode the entregador option and group are hidden, so only tables and comandas can be
        /// generated.
        /// </summary>
        public MesaUI(Mesa_View pai, Entity.Mesa.TIPO_CADASTRO tipoTela = Entity.Mesa.TIPO_CADASTRO.INDIVIDUAL)
        {
            formPai = pai;
            this.tipoTela = tipoTela;

            initializeWindow();
            rdbMesa.IsChecked = true;

            if (tipoTela.Equals(Entity.Mesa.TIPO_CADASTRO.SEQUENCIA))
            {
                rdbEntregador.Visibility = this.lgEntregador.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Edit constructor. initializeWindow's clearForm replaces obj, so the given record is
        /// assigned afterwards. fillForm then finds txtNumero empty and keeps that record. If its
        /// Numero is nonzero, the fields are filled and the number is locked. tipoTela keeps the
        /// field's initial value here.
        /// </summary>
        public MesaUI(Entity.Mesa obj, Mesa_View pai)
        {
            initializeWindow();
            this.obj = obj;
            fillForm();

            formPai = pai;
        }

        private Mesa_View formPai;
        /// <summary>
        /// Record shared by every handler; clearForm and fillForm may replace the instance.
        /// </summary>
        public Mesa obj = new Mesa();
        private Mesa.TIPO_CADASTRO tipoTela = 0;

        public void Dispose()
        {
        }


        /// <summary>
        /// Carrego tela.
        /// Verifico se não estou numa tela de única inserção.
        /// </summary>
        private void initializeWindow()
        {
            // The active-user check runs before the controls are built. The read-permission check
            // and the access log follow once the window exists.
            App.valCurrentUserActive(TIPO_SERIAL.PDV);

            InitializeComponent();

            CommonBLL.valPermissao(Tela.Mesa, Tipo.READ);
            LogBLL.save(Tipo.READ, Tela.Mesa.logAcessou(), Tela.Mesa);

            // clearForm restores the individual-mode texts, so fillTela must run after it or the
            // sequence-mode labels would be overwritten.
            clearForm();
            fillTela();
        }

        private void clearForm()
        {
            this.txtCodigo_Setor.EditValue = this.txtLimite.EditValue = this.txtLugares.EditValue = this.txtNumero.EditValue = this.txtCodigo_Setor.EditValue = null;

            this.rdbMesa.IsChecked = true;

            // txtNumero was just cleared, so fillForm does no database lookup here; it only
            // refills from the fresh Mesa.
            obj = new Mesa();
            fillForm();

            lblSetor_Nome.Label = bStatus.Content = string.Empty;

            // fillForm disables the number for existing records, so clearing re-enables it for a
            // new entry.
            txtNumero.IsEnabled = true;
            txtNumero.Focus();

            this.txtSubTitulo.Text = "Cadastro de mesas, comandas e entregadores a serem utilizados para seleção no PDV e Gourmet";//restauro texto
            this.llgFinal.Visibility = Visibility.Collapsed;//fecho item que exibe número final na tela de cadastro apenas de mesa
            //
            btnGravar.Content = "Salvar";//restauro texto padrão
            lblNumero.Label = "Número";//restauro texto padrão
        }

        private void saveForm(bool close)
        {
            try
            {
                // Validation and permission failures throw; the catch below shows the message in
                // the status bar and leaves the window open.
                validaForm();
                //
                obj.Limite = this.txtLimite.getDecimalValue();
                obj.Lugares = this.txtLugares.getIntValue();
                //
                obj.Tipo = this.rdbMesa.IsChecked.Value ? (int)Entity.Mesa.TIPO_MESA.MESA :
                           this.rdbCartao.IsChecked.Value ? (int)Entity.Mesa.TIPO_MESA.COMANDA :
                           (int)Entity.Mesa.TIPO_MESA.ENTREGADOR;
                //
                if (obj.Tipo.Equals((int)Entity.Mesa.TIPO_MESA.ENTREGADOR))
                    obj.Funcionario = FuncionarioBLL.get(txtCodigoEntregador.getIntValue());

                CommonBLL.valPermissao(Tela.Mesa, Tipo.INSERT);
                // Start and end numbers are both passed; txtNumeroFinal is only visible in
                // sequence mode.
                MesaBLL.save(obj, tipoTela, txtNumero.getIntValue(), txtNumeroFinal.getIntValue());
                bStatus.Content = "Gravado";
                //
                if (close)
                    Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        //valida valores máximus que cada campo aceita
        private void validaForm()
        {
            // The display text is parsed as decimal so a value such as 3000000000 is rejected
            // before getIntValue converts it to int.
            if (App.getDecimalTextBox(this.txtNumero.DisplayText) > int.MaxValue)
                throw new ExceptionFP("O código excede o valor máximo");

            if (App.getDecimalTextBox(this.txtLugares.DisplayText) > int.MaxValue)
                throw new ExceptionFP("O lugar excede o valor máximo");

            if (this.txtLimite.getDecimalValue() > decimal.MaxValue)
                throw new ExceptionFP("O limite excede o valor máximo");
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Caso o campo numero não esteja vazio
        /// Faço a consulta por esse número
        /// Caso o código da mesa exista eu não posso deixar editar o campo codigo
        /// Assim evito duplicar códigos de mesa
        /// </summary>
        private void fillForm()
        {
            // Looks the record up by the typed number. When the result has a nonzero Numero, the
            // number box is disabled so an existing code can't be changed into a duplicate.
            if (txtNumero.Text.isNotEmpty())
                obj = MesaBLL.get(txtNumero.Text.toInt());

            if (obj.Numero.isNotZero())
            {
                txtNumero.EditValue = obj.Numero;
                txtNumero.IsEnabled = false;

                txtLimite.EditValue = obj.Limite;
                txtLugares.EditValue = obj.Lugares;

                fillSetor();
                //
                if (obj.isMesa()) rdbMesa.IsChecked = true;
                else if (obj.isComanda()) rdbCartao.IsChecked = true;
                else rdbEntregador.IsChecked = true;
                //
                fillEntregador();
            }
        }

        private void fillSetor()
        {
            // An empty Ide means no sector is set, so the box is cleared instead of showing the
            // default Codigo.
            if (obj.Setor.Ide.isEmpty())
                txtCodigo_Setor.Clear();
            else
                txtCodigo_Setor.EditValue = obj.Setor.Codigo;

            lblSetor_Nome.Label = obj.Setor.Nome;
        }

        private void newNumero_Click(object sender, RoutedEventArgs e)
        {
            // A new code is suggested only while the number is editable, so a loaded record's
            // number is not replaced.
            if (txtNumero.IsEnabled)
                txtNumero.Text = MesaBLL.nextCodigo().ToString();
        }

        private void txtCodigo_Setor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the sector search with the typed text as the starting filter.
            if (e.Key == Key.Down)
                callSearchSetor(txtCodigo_Setor.Text);
        }

        private void txtNumero_LostFocus(object sender, RoutedEventArgs e)
        {
            // In sequence mode the number is only the range start, so no record lookup is done on
            // leaving it.
            if (tipoTela.Equals(Entity.Mesa.TIPO_CADASTRO.INDIVIDUAL))
                fillForm();
        }

        private void searchSetor_Click(object sender, RoutedEventArgs e)
        {
            callSearchSetor(txtCodigo_Setor.Text);
        }

        private void callSearchSetor(string start_filtro)
        {
            using (var win = new SetorSearch(start_filtro))
            {
                // The dialog result is not checked; selObj is copied however the dialog was
                // closed.
                var rec = win.ShowDialog();
                obj.Setor = win.selObj;
                this.txtCodigo_Setor.EditValue = obj.Setor.Codigo;
                lblSetor_Nome.Label = obj.Setor.Nome;
            }
        }

        private void txtCodigo_Setor_LostFocus(object sender, RoutedEventArgs e)
        {
            // Resets the sector first, so an unknown code leaves an empty Ide and the box is
            // cleared below.
            obj.Setor = new Setor();
            if (txtCodigo_Setor.Text.isNotEmpty())
                obj.Setor = SetorBLL.get(txtCodigo_Setor.Text.toInt());

            if (obj.Setor.Ide.isEmpty())
                txtCodigo_Setor.Clear();

            lblSetor_Nome.Label = obj.Setor.Nome;
        }

        private void newSetor_Click(object sender, RoutedEventArgs e)
        {
            // Casting null picks the SetorUI constructor that takes a Setor_View, opening the
            // sector form with no parent list.
            using (var win = new SetorUI((Setor_View)null))
            {
                var rec = win.ShowDialog();
                obj.Setor = win.obj;
                this.txtCodigo_Setor.EditValue = obj.Setor.Codigo;
                lblSetor_Nome.Label = obj.Setor.Nome;
            }
        }

        /// <summary>
        /// Ao fechar a tela, ve se a tela pai não é null.
        /// Caso não seja atualizar grid que lista mesas, caso a janela pai esteja aberta.
        /// Caso a janela pai for null ou estiver fechada n precisa atualizar.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateGrid();
        }

        private void fillTela()
        {
            // Sequence generation needs an extra permission on top of read access; a failed check
            // stops the window setup.
            if (tipoTela.Equals(Entity.Mesa.TIPO_CADASTRO.SEQUENCIA))
            {
                CommonBLL.valPermissao(Tela.PermiteCadastrarSequenciaMesas, Tipo.PERMITE);
                telaCadastroEmSequencia();
            }
            else
                this.lgEntregador.IsEnabled = false;
        }

        private void telaCadastroEmSequencia()
        {
            this.txtSubTitulo.Text = "Cadastro de mesas e comandas a serem utilizadas para seleção no PDV e Gourmet. \nCaso já existam mesas cadastradas nesse intervalo, elas não serão alteradas.";
            lblNumero.Label = "De";//altero text label
            btnGravar.Content = "Gerar";//altero texto no botão principal de salvar  
            this.llgFinal.Visibility = Visibility.Visible;//abro item que exibe número final na tela de cadastro em sequencia


            tipoTela = Entity.Mesa.TIPO_CADASTRO.SEQUENCIA;

            //fecho os botões que não usarei em cadastro sequencial
            this.btnLimpar.Visibility = this.btnSalvarContinue.Visibility = Visibility.Collapsed;
        }

        #region entregador
        /// <summary>
        /// Shows the group for the selected kind and wipes the other kind's data on obj and on
        /// screen, so a saved record never carries both sector or capacity values and an
        /// entregador.
        /// </summary>
        private void setupLayoutGroups(bool isEntregador)
        {
            this.lgEntregador.IsEnabled = isEntregador;
            this.lgSetor.IsEnabled = this.lgLugaresAndLimite.IsEnabled = !isEntregador;

            this.lgEntregador.Visibility = isEntregador ? Visibility.Visible : Visibility.Collapsed;
            this.lgLugaresAndLimite.Visibility = isEntregador ? Visibility.Collapsed : Visibility.Visible;

            //limpo campos não usados
            if (isEntregador)
            {
                obj.Lugares = 0;
                obj.Limite = 0;
                obj.Setor = new Setor();

                txtLimite.Clear();
                txtLugares.Clear();
                fillSetor();
            }
            else//caso seja uma mesa ou comanda limpo os dados de entregador
            {
                obj.Funcionario = new Funcionario();
                fillEntregador();
            }
        }

        /// <summary>
        /// Checked and Unchecked both route here, so switching between any radio and entregador
        /// keeps the groups in sync.
        /// </summary>
        private void RdbEntregador_Checked(object sender, RoutedEventArgs e) => setupLayoutGroups(true);
        private void RdbEntregador_Unchecked(object sender, RoutedEventArgs e) => setupLayoutGroups(false);

        private void txtCodigoEntregador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchEntregador();
        }

        private void txtCodigoEntregador_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reset first, so a blank code, an unknown code or an employee not flagged as
                // entregador leaves an empty Funcionario, and fillEntregador clears the box.
                obj.Funcionario = new Funcionario();
                //
                if (txtCodigoEntregador.DisplayText.isNotEmpty())
                {
                    var entregador = FuncionarioBLL.get(txtCodigoEntregador.DisplayText.toInt());

                    if (entregador.Entregador)
                        obj.Funcionario = entregador;
                }

                fillEntregador();
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void fillEntregador()
        {
            if (obj.Funcionario.Ide.isEmpty())
                txtCodigoEntregador.Clear();
            else
                txtCodigoEntregador.EditValue = obj.Funcionario.Codigo;

            lblEntregador__Nome.Label = obj.Funcionario.Nome;
        }

        private void callSearchEntregador()
        {
            try
            {
                // The search is limited to active employees flagged as entregadores, with the
                // typed text as the filter.
                using (var win = new Configuracoes.FuncionarioUIs.FuncionarioUI_Search(filtro: txtCodigoEntregador.DisplayText,
                                                                                       onlyAtivos: true,
                                                                                       tipo: TIPO_BUSCA_VENDEDOR.MIBEVIO,
                                                                                       onlyVendedores: false,
                                                                                       onlyEntregadores: true))
                {
                    var rec = win.ShowDialog();
                    // selectedObject is copied whatever the dialog result, then shown through
                    // fillEntregador.
                    obj.Funcionario = win.selectedObject;
                    fillEntregador();
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void searchEntregador_Click(object sender, RoutedEventArgs e)
        {
            callSearchEntregador();
        }

        #endregion
    }
}
