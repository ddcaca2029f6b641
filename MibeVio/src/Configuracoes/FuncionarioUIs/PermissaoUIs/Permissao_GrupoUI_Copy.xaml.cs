/*
 * Lets the user pick a second permission group and passes it, together with the group given to the
 * constructor, to Permissao_GrupoBLL.cloneGrupo. The constructor throws in Bridge mode or for a
 * default group before the window is ever shown, then checks access permission and logs the
 * access. The picked group is held in selGrupo and is set either from the search dialog (Down key
 * or search button) or by typing a code and leaving the field. Save hands both groups to
 * cloneGrupo and closes the window only if that call succeeds.
 */
using BLL;
using Entity;
using static Entity.Keys;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Configuracoes.FuncionarioUIs.PermissaoUIs
{
    /// <summary>
    /// Lógica interna para Permissao_GrupoUI_Copy.xaml
    /// </summary>
    public partial class Permissao_GrupoUI_Copy
    {

        #region Atributos

        /// <summary>
        /// Group received by the constructor and shown in txtGrupoCola and lblGrupo_NomeCola.
        /// </summary>
        Entity.Permissao_Grupo selGrupoCola = new Entity.Permissao_Grupo();
        /// <summary>
        /// Group chosen in this form. It starts as an empty instance, so pressing Save before any
        /// choice passes that empty instance to cloneGrupo.
        /// </summary>
        Entity.Permissao_Grupo selGrupo = new Entity.Permissao_Grupo();

        #endregion

        #region Construtor
        public Permissao_GrupoUI_Copy(Permissao_Grupo permissaoGrupo)
        {
            App.valCurrentUserActive(TIPO_SERIAL._0);
            this.InitializeComponent();

            // Both checks throw ExceptionFP out of the constructor, so the window is never shown.
            // biGrupoCopy_ItemClick in Permissao_Grupo_View catches it and puts the message in the
            // status bar.
            if (Login.get.ModoBridge)
                throw new Util.Exceptions.ExceptionFP("Operação bloqueada no modo Bridge.");

            if (permissaoGrupo.Padrao)
                throw new Util.Exceptions.ExceptionFP("Não é possível alterar os grupos de permissões padrão do sistema.");

            this.selGrupoCola = permissaoGrupo;

            // Access is checked against the group-permissions screen, while the log entry is filed
            // under the clone screen.
            CommonBLL.valPermissao(Tela.Grupo_Permissoes, Tipo.Acessou);
            LogBLL.save(Tipo.Acessou, Tela.Clonar_Grupo_Permissao.logAcessou(), Tela.Clonar_Grupo_Permissao);

            this.txtGrupoCola.EditValue = this.selGrupoCola.Codigo.ToString();
            this.lblGrupo_NomeCola.Label = this.selGrupoCola.Nome;

            // Focus starts on the group field, so the Down key there opens the search dialog at
            // once.
            this.txtGrupo.Focus();
        }
        #endregion

        #region Métodos
        private void callSearchGrupo(string start_filtro)
        {
            try
            {
                using (Permissao_GrupoUI_Search window = new Permissao_GrupoUI_Search(start_filtro))
                {
                    window.ShowDialog();
  
                    // selObject is never null. The search dialog sets it to an empty group when it
                    // is built and replaces it only when a row is chosen, so closing without a
                    // choice fills the field from that empty group.
                    this.selGrupo = window.selObject;

                    this.txtGrupo.EditValue = this.selGrupo.Codigo.ToString(); ;
                    this.lblGrupo_Nome.Label = this.selGrupo.Nome;

                }
            }
            catch (Util.Exceptions.ExceptionFP fpexception)
            {
                this.setStatusBar(fpexception.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region Eventos

        private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchGrupo(this.txtGrupo.getStringValue());
        }

        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reads the typed code as an integer and loads that group. If the lookup fails,
                // selGrupo and the label stay as they were and the error is reported.
                this.selGrupo = Permissao_GrupoBLL.get(this.txtGrupo.getIntValue());

                this.lblGrupo_Nome.Label = this.selGrupo.Nome;
            }
            catch (Util.Exceptions.ExceptionFP fpexception)
            {
                this.setStatusBar(fpexception.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchGrupo(this.txtGrupo.getStringValue());
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Permissao_GrupoBLL.cloneGrupo(this.selGrupo, this.selGrupoCola);
                this.Close();
            }
            catch (Util.Exceptions.ExceptionFP fpexception)
            {
                this.setStatusBar(fpexception.getExceptionMessage());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }

        }
        #endregion

        #region Status
        /// <summary>
        /// The parameter defaults to an empty string, so calling it with no argument clears the
        /// status.
        /// </summary>
        private void setStatusBar(string msg = "")
        {
            this.bStatus.Content = msg;
        }
        #endregion
    }
}
