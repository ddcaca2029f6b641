/*
 * A modal dialog lets the operator enter a table by sequence number or Guid, resolves it and, when
 * loading is enabled, attaches its open movement to the owning Venda_RapidaUI sale. confirmForm
 * validates the text, shows a splash screen, and resolves the mesa. When carregarMovimento is set
 * it then rejects tables already in pdv.listMesas, fetches the table's last open movement, and
 * either refreshes the current sale, merges tables or adopts the movement. Return confirms and
 * Escape cancels; exceptions from confirmForm are not caught by the key handler.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace PDV
{
    public partial class Venda_Rapida_SearchComandaUI : DevExpress.Xpf.Core.DXWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// When false, the dialog only resolves the mesa and sets DialogResult, leaving pdv
        /// untouched.
        /// </summary>
        private bool carregarMovimento;
        public Venda_RapidaUI pdv;

        public Entity.Movimento movimento = new Entity.Movimento();
        public Entity.Mesa mesa = new Entity.Mesa();

        /// <param name="loadMovimento">Se deve carregar o movimento</param>        
        public Venda_Rapida_SearchComandaUI(Venda_RapidaUI v, bool loadMovimento = true)
        {
            InitializeComponent();
            this.pdv = v;
            this.carregarMovimento = loadMovimento;
            this.txtSeq.Text = String.Empty;
            this.txtSeq.Focus();
        }

        private void isValid()
        {
            // The comparison with "Mesa..." rejects the box's placeholder text as well as empty
            // input.
            if (String.IsNullOrEmpty(this.txtSeq.DisplayText.ToString()) || this.txtSeq.DisplayText.Equals("Mesa...")) throw new ExceptionFP("Informe uma mesa");
        }

        private void confirmForm()
        {
            try
            {
                Guid ide_mesa = Guid.Empty;
                int sequencia_mesa = 0;
                this.isValid();
                if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                {
                    DevExpress.Xpf.Core.DXSplashScreen.Show<MibeVio.SplashScreen_View>(startupLocation: System.Windows.WindowStartupLocation.CenterScreen);
                    DevExpress.Xpf.Core.DXSplashScreen.SetState("Carregando mesa.");
                }

                // Text of up to nine characters is read as a sequence, e.g. "12" gives
                // MesaBLL.get(12); longer text is tried as a Guid; text fitting neither resolves
                // nothing here.
                if (this.txtSeq.DisplayText != null && this.txtSeq.DisplayText.ToString().Length <= 9 && Int32.TryParse(this.txtSeq.DisplayText.ToString(), out int seq))
                {
                    sequencia_mesa = this.txtSeq.getIntValue();
                    this.mesa = BLL.MesaBLL.get(sequencia_mesa);
                }
                else
                {
                    if (this.txtSeq.DisplayText != null && this.txtSeq.DisplayText.ToString().Length > 9 && Guid.TryParse(this.txtSeq.DisplayText.ToString(), out Guid result))
                    {
                        ide_mesa = this.txtSeq.getGuidValue();
                        this.mesa = BLL.MesaBLL.get(ide_mesa);
                    }
                }

                // If no table was resolved, this check stops the flow before any movement is
                // touched.
                if (this.mesa.Ide.Equals(Guid.Empty))
                    throw new Exception("Não foi possível identificar a mesa selecionada.");

                if (this.carregarMovimento)
                {
                    // The sale's first table is left out of the duplicate check, so entering it
                    // again reaches the refresh path below instead of failing.
                    Entity.Mesa primeira_mesa = pdv.selObject.Movimento_Mesa.Mesa;
                    foreach (var item in this.pdv.listMesas.Where(i => !i.Ide.Equals(primeira_mesa.Ide)))
                    {
                        if (item.Ide.Equals(this.mesa.Ide)) throw new Exception("A mesa informada já foi adicionada.");
                    }

                    // A result with an empty Ide means the table has no open movement; a fresh
                    // Movimento is kept and pdv is not changed.
                    this.movimento = BLL.MovimentoBLL.getLastByMesaOnlyIfOpen(mesa, true);

                    if (DevExpress.Xpf.Core.DXSplashScreen.IsActive) DevExpress.Xpf.Core.DXSplashScreen.Close();

                    if (this.movimento.Ide.Equals(Guid.Empty))
                        this.movimento = new Entity.Movimento();
                    else
                    {
                        // Same movement as the current sale: it is reloaded in place and the table
                        // list is not extended.
                        if (this.pdv.selObject.Ide.Equals(this.movimento.Ide))
                        {
                            this.pdv.selObject = this.movimento;
                            this.pdv.principal.setResult("Movimento atualizado");
                        }
                        else
                        {
                            // If the current sale already has a table, the movements are merged by
                            // juntarMesasTransaction and its result becomes the sale; otherwise
                            // the fetched movement is adopted with this mesa set on it.
                            if (this.pdv.selObject.Movimento_Mesa.Mesa.Ide.isNotEmpty())
                                this.pdv.selObject = BLL.Movimento_MesaBLL.juntarMesasTransaction(this.movimento, this.pdv.selVendedor, this.pdv.selObject.Movimento_Mesa.Mesa);
                            else
                            {
                                this.pdv.selObject = this.movimento;
                                //Por causa de uma sobreposição de mesa, setar para a mesa antiga!
                                this.pdv.selObject.Movimento_Mesa.Mesa = this.mesa;
                            }

                            this.pdv.principal.setResult(string.Format("{0} produto(s) adicionado(s) à venda", this.movimento.ProdutosOnlySaidaToGourmet.Count));
                            // Recording the table lets the duplicate check above reject it on a
                            // later search.
                            this.pdv.listMesas.Add(this.mesa);
                        }

                    }

                }

                this.DialogResult = true;
            }
            catch
            {
                // The splash is closed before rethrowing so the error can be shown without the
                // splash still on screen.
                if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                    DevExpress.Xpf.Core.DXSplashScreen.Close();
                throw;

            }
            finally
            {
                if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                    DevExpress.Xpf.Core.DXSplashScreen.Close();
            }

        }

        private void txtSeq_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Marking the key handled stops Return from reaching other handlers before
                // confirmForm runs.
                e.Handled = true;
                confirmForm();
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.DialogResult = false;
                this.Close();
            }
        }
    }
}
