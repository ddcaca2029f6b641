/*
 * A WPF form that creates or edits one Canal_Abastecimento record identified by a numeric code and
 * maintains its list of Bicos, each of which pairs a code with a product and a price table. All
 * edits go into the shared selCanal object in memory, and the grid is rebuilt from selCanal.Bicos
 * after every change; nothing is stored until saveForm hands selCanal to
 * Canal_AbastecimentoBLL.save. The product for the Bico being edited is kept in selProduto, and
 * fillProduto turns it plus the selected price table into the code, name and price fields. The
 * window must be opened through a constructor so that initializeWindow checks the user and the
 * screen permission before anything loads, and closing it asks the parent view to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using MibeVio.Estoque;
using BLL;
using Entity;
using static Entity.Keys;
using Entity.Parameter;
using Util.Exceptions;
using Entity.Configs;

namespace MibeVio.Outros.FuelUIs.Canal_AbastecimentoUIs
{
    public partial class Canal_AbastecimentoUI
    {
        /// <summary>
        /// Starts as an empty record for a new entry; it is replaced whenever a channel is loaded
        /// by Ide or by code, and clearForm resets it.
        /// </summary>
        private Canal_Abastecimento selCanal = new Canal_Abastecimento();

        /// <summary>
        /// Loaded once per window. It is both the combo's item source and the list fillFormBicos
        /// searches, so the item it selects comes from the combo's own items.
        /// </summary>
        private List<TabelaPreco> listTabelaPreco;

        /// <summary>
        /// Product chosen for the Bico being edited; clearFormBicos resets it to an empty Produto,
        /// which fillProduto rejects.
        /// </summary>
        private Produto selProduto;

        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        private Canal_Abastecimento_View winPai;


        public Canal_AbastecimentoUI(Canal_Abastecimento_View p)
        {
            initializeWindow(p);
            this.txtCodigo.Focus();
        }

        /// <summary>
        /// Edit mode: loads the channel by its Ide and shows its code and Bicos, which also locks
        /// the code field.
        /// </summary>
        public Canal_AbastecimentoUI(Canal_Abastecimento_View p, Guid ide)
        {
            initializeWindow(p);
            selCanal = Canal_AbastecimentoBLL.get(ide);
            fillForm(selCanal);
        }

        /// <summary>
        /// Runs the user token check and the permission check before the access is logged and the
        /// price tables are loaded, so a failing check throws before the form is populated.
        /// </summary>
        private void initializeWindow(Canal_Abastecimento_View p)
        {
            InitializeComponent();
            winPai = p;
            App.valCurrentUserActive(TIPO_SERIAL.DESSERIALIZE_AND_VAL_TOKEN);
            CommonBLL.valPermissao(Tela.Canal_Abastecimento, Tipo.ACESSO_TELA);
            LogBLL.save(Tipo.ACESSO_TELA, Tela.Canal_Abastecimento.logAcessou(), Tela.Canal_Abastecimento);
            //busca
            this.listTabelaPreco = TabelaPrecoBLL.listAll(false, false, true);
            this.cbTabelaDePreco.ItemsSource = this.listTabelaPreco;
            this.cbTabelaDePreco.RefreshData();
        }


        /// <summary>
        /// Only the channel code is checked here; each Bico is validated as it is inserted.
        /// </summary>
        private void isValidSave()
        {
            if (string.IsNullOrEmpty(this.txtCodigo.DisplayText)) throw new Exception("Código do canal inválido");
            
        }

        /// <summary>
        /// With close set, the form closes after a successful save, which fires Window_Closing and
        /// refreshes the parent. Otherwise the code stays locked so further saves update the same
        /// channel. Any failure, including validation, only shows on the status bar.
        /// </summary>
        private void saveForm(bool close = false)
        {
            try
            {
                this.isValidSave();

                selCanal.Codigo = this.txtCodigo.getIntValue();
                selCanal.Filial = Login.get.Filial;
                Canal_AbastecimentoBLL.save(selCanal);

                if (close)
                {
                    this.Close();
                }
                else
                {
                    this.bStatus.Content = "Gravado";
                    this.txtCodigo.IsEnabled = false;
                    this.txtCodigoBico.Focus();
                }
            }
            catch (Exception e)
            {
                this.setStatusBar(e.getExceptionMessage());
            }
        }


        /// <summary>
        /// Upserts by nozzle code. An existing Bico with the same code is changed in place,
        /// otherwise a new one is built, validated and appended. Every insert sets the status back
        /// to ABERTO, so re-inserting the code of a Bico marked EXCLUIDO brings it back.
        /// </summary>
        private void insertList()
        {
            try
            {

                var cod = this.txtCodigoBico.DisplayText;
                var item = selCanal.Bicos.FirstOrDefault(i => i.Codigo.Equals(cod)) ?? new Canal_Abastecimento_Bico();
                item.Codigo = cod;
                item.Produto = this.selProduto;
                item.Tabela_Preco = (TabelaPreco)this.cbTabelaDePreco.SelectedItem;
                item.Status = (int) STATUS_BICO.ABERTO;

                Canal_Abastecimento_BicoBLL.isValid(item);
                
                if (selCanal.Bicos.Find(i => i.Codigo.Equals(cod)) == null)
                    selCanal.Bicos.Add(item);

                // The grid gets a filtered copy, so it must be reassigned after every change to
                // selCanal.Bicos.
                this.gridControl.ItemsSource = selCanal.Bicos.Where(i => i.Status > -1).ToList();
                this.gridControl.RefreshData();
                this.clearFormBicos();
            }
            catch (Exception e)
            {
                this.setStatusBar(e.getExceptionMessage());
            }
        }

        /// <summary>
        /// Loads the single selected grid row into the Bico fields. The code field is locked so the
        /// next insert matches the same Bico by its code instead of adding a new one.
        /// </summary>
        private void callEdit()
        {
            try
            {
                this.validSelectedRow();
                this.bStatus.Content = string.Empty;

                Guid cell_Ide = this.gridControl.getValueFromRow<Guid>(tblBicos, "Ide");
                // Rows are matched by Ide, not by code. A row with no match falls back to a blank
                // Bico.
                this.fillFormBicos(selCanal.Bicos.FirstOrDefault(i => i.Ide == cell_Ide) 
                                                ?? new Canal_Abastecimento_Bico());
                this.txtCodigoBico.IsEnabled = false;
                this.txtProduto_Codigo.Focus();
            }
            catch (ExceptionFP e)
            {
                this.setStatusBar(e.getExceptionMessage());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.getExceptionMessage());
            }
        }

        /// <summary>
        /// Soft delete: the Bico stays in selCanal.Bicos with status EXCLUIDO and is saved that
        /// way. It disappears from the grid only if that status value is below 0. Selection errors
        /// propagate to the grid key handler.
        /// </summary>
        private void delBico()
        {
            this.validSelectedRow();
            var cell_Ide = this.gridControl.getValueFromRow<Guid>(tblBicos, "Ide");
            var item = selCanal.Bicos.FirstOrDefault(i => i.Ide == cell_Ide); 
            if (item != null)
            {
                item.Status = (int) STATUS_BICO.EXCLUIDO;
                this.gridControl.ItemsSource = selCanal.Bicos.Where(i => i.Status > -1).ToList();
                this.gridControl.RefreshData();
            }
        }

        /// <summary>
        /// Opens the product search as a modal dialog. A result with an empty code, such as when
        /// nothing was picked, leaves the previous product untouched.
        /// </summary>
        private void callSearchProduto(string start_filtro)
        {
            using (var view = new MibeVio.Estoque.ProdutoSearchUI(start_filtro, this.superBuscaProdutoParameter, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO, false))
            {
                view.ShowDialog();

                if (!string.IsNullOrEmpty(view.selectedObject.Codigo))
                {
                    this.selProduto = view.selectedObject;
                    this.fillProduto();
                }
            }
        }

        
        
        /// <summary>
        /// Throws ExceptionFP when no product is set, so callers report it on the status bar. With
        /// no price table selected, the price comes from an empty TabelaPreco.
        /// </summary>
        private void fillProduto()
        {
            if (string.IsNullOrEmpty(this.selProduto.Codigo)) throw new ExceptionFP("Produto não encontrado");
            this.txtProduto_Codigo.EditValue = this.selProduto.Codigo.ToString();
            this.lblProduto_Nome.Label = this.selProduto.Nome.ToString();

            var preco = this.selProduto.getPrecoTabela(this.cbTabelaDePreco.SelectedItem as TabelaPreco ?? new TabelaPreco());

            this.txtProduto_Preco.EditValue = preco.ToString();
        }
        
        
        

        #region componentes + funções

        /// <summary>
        /// Only works while the code field is enabled, that is, before a channel is loaded or
        /// saved, so an existing channel's code cannot be replaced.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            if (this.txtCodigo.IsEnabled)
            {
                this.txtCodigo.EditValue = Canal_AbastecimentoBLL.nextCodigo().ToString();
                this.txtCodigoBico.Focus();
            }
        }

        private void btnInserir_Click(object sender, RoutedEventArgs e)
        {
            this.insertList();
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            this.saveForm(false);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchProduto(this.txtProduto_Codigo.DisplayText);
        }

       

        /// <summary>
        /// F2 saves and closes, F3 saves and keeps editing, F5 clears the form.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2) this.saveForm(true);
            else if (e.Key == Key.F3) this.saveForm(false);
            else if (e.Key == Key.F5) this.clearForm();
        }

        /// <summary>
        /// Typing the code of an existing channel loads it and replaces any unsaved edits in
        /// selCanal. Non-numeric text makes int.Parse throw, which lands in the message box branch.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtCodigo.DisplayText))
                {
                    selCanal = Canal_AbastecimentoBLL.get(int.Parse(txtCodigo.DisplayText));
                    this.fillForm(selCanal);
                }
            }
            catch (ExceptionFP ebll)
            {
                this.setStatusBar(ebll.getExceptionMessage());
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.getExceptionMessage());
            }
        }

        /// <summary>
        /// The Down arrow opens the product search, seeded with the text already typed.
        /// </summary>
        private void txtProduto_Codigo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
             try
             {
                if (e.Key == Key.Down) this.callSearchProduto(this.txtProduto_Codigo.DisplayText);
             }
             catch (ExceptionFP ebll)
             {
                 this.setStatusBar(ebll.getExceptionMessage());
             }
             catch (Exception e2)
             {
                 MessageBox.Show(e2.getExceptionMessage());
             }
        }

        /// <summary>
        /// Resolves a typed product code. An unknown code reaches fillProduto, which reports it on
        /// the status bar.
        /// </summary>
        private void txtProduto_Codigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtProduto_Codigo.DisplayText))
                {
                    this.selProduto = ProdutoBLL.getAllCodigoForMovimento(txtProduto_Codigo.DisplayText);
                    this.fillProduto();
                }
            }
            catch (ExceptionFP ebll)
            {
                this.setStatusBar(ebll.getExceptionMessage());
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.getExceptionMessage());
            }
        }


        /// <summary>
        /// Recomputes the price for the new table only when a product code is present. When
        /// clearFormBicos resets the index, the code was cleared first, so no lookup runs.
        /// </summary>
        private void cbTabelaDePreco_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtProduto_Codigo.DisplayText)) this.fillProduto();
            }
            catch (ExceptionFP ebll)
            {
                this.setStatusBar(ebll.getExceptionMessage());
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.getExceptionMessage());
            }
        }


        /// <summary>
        /// Codes of 0 or below are treated as a new channel and leave the form as it is. A positive
        /// code locks the code field and shows the Bicos of selCanal, which every caller passes in.
        /// </summary>
        private void fillForm(Canal_Abastecimento obj)
        {
            if (obj.Codigo > 0)
            {
                this.txtCodigo.EditValue = obj.Codigo.ToString();
                this.txtCodigo.IsEnabled = false;
                this.gridControl.ItemsSource = selCanal.Bicos.Where(i => i.Status > -1).ToList();
                this.gridControl.RefreshData();
            }
        }

        private void fillFormBicos(Canal_Abastecimento_Bico obj)
        {
            if (obj != null)
            {
                this.txtCodigoBico.EditValue = obj.Codigo;
                // The price table is re-selected by Ide from listTabelaPreco, so the combo
                // receives one of its own items.
                this.cbTabelaDePreco.SelectedItem = this.listTabelaPreco.Find(i => i.Ide.Equals(obj.Tabela_Preco.Ide));
                this.selProduto = obj.Produto;
                this.fillProduto();
            }
        }

        /// <summary>
        /// Public so callers other than F5 and Limpar can reset the form. It discards the in-memory
        /// channel and all unsaved Bico edits.
        /// </summary>
        public void clearForm()
        {
            this.txtCodigo.Clear();
            this.txtCodigo.IsEnabled = true;
            this.gridControl.ItemsSource = null;
            this.gridControl.RefreshData();
            this.selCanal = new Canal_Abastecimento();
            this.clearFormBicos();
            this.txtCodigo.Focus();
        }

        /// <summary>
        /// Re-enables the nozzle code that callEdit locked and selects the first price table, ready
        /// for the next Bico.
        /// </summary>
        private void clearFormBicos()
        {
            if (!this.txtCodigoBico.IsEnabled) this.txtCodigoBico.IsEnabled = true;
            this.txtCodigoBico.Clear();
            this.txtProduto_Codigo.Clear();
            this.lblProduto_Nome.Label = string.Empty;
            this.txtProduto_Preco.Clear();
            this.selProduto = new Produto();
            this.cbTabelaDePreco.SelectedIndex = 0;
            this.txtCodigoBico.Focus();
            this.setStatusBar("");
        }

        /// <summary>
        /// Fires for every close, including after save and close, so the parent list refreshes.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.winPai.updateLinq();
        }

        #endregion

        #region Metodos

        private void setStatusBar(string msg = "")
        {
            this.bStatus.Content = msg;
        }

        /// <summary>
        /// Editing and deleting need exactly one selected row. Zero rows or several rows throw
        /// ExceptionFP, with a different message for each case.
        /// </summary>
        private void validSelectedRow()
        {
            if (this.tblBicos.Grid.GetSelectedRowHandles().Length == 0) throw new ExceptionFP("Selecione um registro.");
            if (this.tblBicos.Grid.GetSelectedRowHandles().Length > 1) throw new ExceptionFP("Selecione apenas um registro");
        }

        #endregion

        #region Grid

        /// <summary>
        /// Delete removes the selected Bico and Return opens it for editing. The catch is here
        /// because delBico does not handle its own errors.
        /// </summary>
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                try
                {
                    this.delBico();
                }
                catch (ExceptionFP ebll)
                {
                    this.setStatusBar(ebll.getExceptionMessage());
                }
                catch (Exception e2)
                {
                    MessageBox.Show(e2.getExceptionMessage());
                }
            }
            if (e.Key == Key.Return)
            {
                this.callEdit();
            }
        }
        
        private void tblBicos_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.callEdit();
        }

        #endregion
    }
}
