/*
 * Clones an existing product under a new product code, with optional new manufacturer and EAN
 * codes. The constructor checks the user and the permission, logs the access and clears the form,
 * then loads the original product to prefill the secondary codes. Saving, by button or F2,
 * validates the code and asks the business layer to clone the product. Unless bridge mode is on,
 * it then opens the product editor on the copy before closing.
 */
#region

using System;
using System.Windows;
using System.Windows.Input;
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Configs;
using Util.Exceptions;
using Util.Extensions;

#endregion

namespace MibeVio.Estoque.ProdutoUIs
{
  public partial class ProdutoUI_Clonar : DXRibbonWindow, IDisposable
  {
    /// <summary>
    /// Holds the original product at first; after a save outside bridge mode it holds the object
    /// returned by the product editor.
    /// </summary>
    public Produto selProduto;
    private readonly Produto_View formPai;
    private ProdutoConfig config;

    public void Dispose()
    {
    }

    /// <summary>
    /// Id of the product being cloned; it is set once in the constructor and passed to the clone
    /// call.
    /// </summary>
    public Guid ideProdutoOriginal = Guid.Empty;
    public Guid ideProdutoClonado = Guid.Empty;

    public ProdutoUI_Clonar(Guid ideProduto, Produto_View pai)
    {
      initializeWindow();
      formPai = pai;
      // This check runs after initializeWindow, so the permission check and access log have
      // already happened when an empty id throws.
      if (ideProduto.isEmpty()) throw new ExceptionFP("Não foi possível identificar o produto selecionado.");
      config = ProdutoConfigBLL.get();
      
      ideProdutoOriginal = ideProduto;
      selProduto = ProdutoBLL.getOnlyProduto(ideProduto);
      // The product code stays empty from clearForm; only the secondary codes are copied, so the
      // user can keep or change them.
      txtCodigo_Fabricante1.EditValue = selProduto.Codigo_Fabricante1;
      txtCodigo_Fabricante2.Text = selProduto.Codigo_Fabricante2;
      txtCodigo_EAN.Text = selProduto.Codigo_EAN;
      // When the configuration locks product codes, the field is disabled and a code is generated
      // at save time instead.
      txtCodigo.IsEnabled = !config.BloquearCodProduto;
    }

    private void initializeWindow()
    {
      App.valCurrentUserActive(Login.get.TipoSerial);
     
      InitializeComponent();
      // ReSharper disable once RedundantArgumentDefaultValue
      CommonBLL.valPermissao(Tela.ProdutoClonar, Tipo.Novo);
      // ReSharper disable once RedundantArgumentDefaultValue
      LogBLL.save(Tipo.Novo, Tela.ProdutoClonar.logAcessou(), Tela.ProdutoClonar);
      // clearForm comes after InitializeComponent because it writes to the controls that call
      // creates.
      clearForm();
    }

    private void clearForm()
    {
      txtCodigo.Text = string.Empty;
      txtCodigo_Fabricante1.Text = string.Empty;
      txtCodigo_Fabricante2.Text = string.Empty;
      txtCodigo_EAN.Text = string.Empty;
      bStatus.Content = string.Empty;
      txtCodigo.Focus();
    }

    private void saveFormTransaction(bool close)
    {
      try
      {
        bStatus.Content = string.Empty;
        // Validation checks the typed text before any generated code replaces an empty field, and
        // it throws ExceptionFP on a duplicate.
        validCodigo();
        
        // A generated code is used only when codes are locked and the field is empty; for example,
        // locked and empty gives the next sequential code, and any other case uses the typed text.
        var c = config.BloquearCodProduto && txtCodigo.Text.isEmpty() ? ProdutoBLL.nextCodigo().ToString() : txtCodigo.Text;
        ProdutoBLL.cloneProdutoTransaction(ideProdutoOriginal, c, txtCodigo_Fabricante1.Text, txtCodigo_Fabricante2.Text, txtCodigo_EAN.Text,  config);
        if (!Login.get.ModoBridge)
        {
          // The clone is reloaded by its code, with its photo, for the editor; the dialog is
          // modal, so ui.obj is read only after it closes.
          var ui = new ProdutoUI(ProdutoBLL.getWithFoto(c));
          ui.ShowDialog();
          selProduto = ui.obj;
        }

        this.Close();
      }
      catch (ExceptionFP exFP)
      {
        // Both kinds of error go to the status bar, and the window stays open so the user can
        // correct the input.
        this.bStatus.Content = exFP.getExceptionMessage();
      }
      catch(Exception ex)
      {
        this.bStatus.Content = ex.getExceptionMessage();
      }
      
      

    }

    private void btnGravar_Click(object sender, RoutedEventArgs e)
    {
      saveFormTransaction(true);
    }

    private void btnCancelar_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
    {
      // F2 saves and F3 cancels, matching the two buttons.
      if (e.Key.Equals(Key.F2))
        saveFormTransaction(true);
      else if (e.Key.Equals(Key.F3))
        this.Close();
    }

    private void win_Closed(object sender, EventArgs e)
    {
      // Refreshes the parent's grid, and is skipped when no parent was passed.
      if (formPai != null) formPai.updateGrid();
    }

    private void newCodigo_Click(object sender, RoutedEventArgs e)
    {
      // Generating a code does nothing while the configuration locks the code field.
      if(txtCodigo.IsEnabled)
        txtCodigo.Text = ProdutoBLL.nextCodigo().ToString();
      
    }

    private void newCodigo_Fabricante1_Click(object sender, RoutedEventArgs e)
    {
      txtCodigo_Fabricante1.Text = ProdutoBLL.nextCodigo_Fabricante1().ToString();
    }

    private void newCodigo_Fabricante2_Click(object sender, RoutedEventArgs e)
    {
      txtCodigo_Fabricante2.Text = ProdutoBLL.nextCodigo_Fabricante2().ToString();
    }
    
    private void newCodigo_EAN_Click(object sender, RoutedEventArgs e)
    {
      // EAN generation uses the configured EAN type, cast to the product's EAN code enum.
      txtCodigo_EAN.EditValue = ProdutoBLL.nextCodigo_EAN((Produto.TIPO_CODIGO_EAN)config.TipoEan);
    }
    
    private void txtCodigo_EAN_LostFocus(object sender, RoutedEventArgs e)
    {
      if (txtCodigo_EAN.DisplayText.isNotEmpty())
      {
        // A non-empty name means another product already has this EAN; the user only gets a
        // warning, and saving is not blocked.
        var nome = ProdutoBLL.checkEanDuplicado(txtCodigo.DisplayText, txtCodigo_EAN.DisplayText);
        if(nome.isNotEmpty()) MessageBox.Show("Já existe um produto cadastrado com esse EAN. Produto: " + nome);
      }
    }

    private void validCodigo()
    {
      if (ProdutoBLL.valExists(txtCodigo.Text)) throw new ExceptionFP("Código de produto já existente.");
    }

    private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
    {
      // Gives early feedback on a duplicate code when the field loses focus; the same check runs
      // again on save.
      try
      {
        this.bStatus.Content = string.Empty;
        validCodigo();
      }
      catch (Exception exFP)
      {
        this.bStatus.Content = exFP.getExceptionMessage();
      }
    }
  }
}
