/*
 * Shows a product's stock per branch in a themed grid and, on request, replaces it with a more
 * detailed movement list. The constructor can check the search permission and log the access, then
 * builds the window and fills the grid. fillGridEstoque keeps the base list in lpd, and
 * carregarMaisDetalhes later passes that list back to the business layer. The details button and
 * F7 both reach carregarMaisDetalhes, and Escape closes the window.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Entity;
using Util.Exceptions;

#endregion

namespace MibeVio.Estoque.ProdutoUIs
{
  public partial class ProdutoSearchUIDetalhes : ThemedWindow
  {
    private Produto selObject;
    /// <summary>
    /// Base per-branch list set by fillGridEstoque; the detail load reads it but never overwrites
    /// it, so every detail load starts from this same list.
    /// </summary>
    private List<Produto_Detalhes> lpd = new List<Produto_Detalhes>();
    public ProdutoSearchUIDetalhes(Produto p, bool validAcesso = true)
    {
      ThemeManager.SetThemeName(this, Login.get.User.getTheme());

      // Passing false opens the window without the permission check and without the access log
      // entry.
      if(validAcesso)
      {
        // ReSharper disable once RedundantArgumentDefaultValue
        CommonBLL.valPermissao(Tela.Consulta_Detalhes_Produtos, Tipo.Busca);
        // ReSharper disable once RedundantArgumentDefaultValue
        LogBLL.save(Tipo.Busca, Tela.Consulta_Detalhes_Produtos.logAcessou(), Tela.Consulta_Detalhes_Produtos);
      }
      
      InitializeComponent();
      // The product is stored before the title and grid are built, because both read selObject.
      this.selObject = p;
      this.Title = "Detalhe produto: " + selObject.getCodigoENome;
      fillGridEstoque();
    }

    private void fillGridEstoque()
    {
      lpd = Estoque_AtualBLL.listEstoqueFiliais(selObject);
      this.gridControl.ItemsSource = lpd;
      GridColumn colEstoque = this.gridControl.Columns["Estoque"];
      GridColumn colQtdePedido = this.gridControl.Columns["getQtde_Pedidos"];
      GridColumn colQtdeEncomenda = this.gridControl.Columns["getQtde_Encomendas"];
      GridColumn colQtdeReserva = this.gridControl.Columns["getQtde_Reservas"];

      // One settings instance is shared by all four quantity columns, so they all display with the
      // product's own quantity mask.
      TextEditSettings maskQtde = new TextEditSettings {MaskType = MaskType.Numeric, Mask = selObject.getMaskQtde, MaskUseAsDisplayFormat = true};
      colQtdeReserva.EditSettings = colQtdeEncomenda.EditSettings = colQtdePedido.EditSettings = colEstoque.EditSettings = maskQtde;

      // The summary format is built from the same mask, so a mask of n2 gives {0:n2}; the grid
      // must define summaries at indexes 0 to 3 for these assignments to succeed.
      string format = "{0:" + selObject.getMaskQtde + "}";
      this.gridControl.TotalSummary[0].DisplayFormat = this.gridControl.TotalSummary[1].DisplayFormat = this.gridControl.TotalSummary[2].DisplayFormat = this.gridControl.TotalSummary[3].DisplayFormat = format;
    }

    private void carregarMaisDetalhes()
    {
      try
      {
        // The splash stays up during the load and is closed in each catch and again in finally;
        // the IsActive guard skips closing it a second time.
        DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
        DXSplashScreen.SetState("Carregando detalhes de movimentação do produto...");

        // ReSharper disable once InconsistentNaming
        List<Produto_Detalhes> lpds = Estoque_AtualBLL.listEstoqueFiliaisMaisDetalhes(selObject, lpd);
        // Only the grid source changes here, and lpd still holds the base list.
        this.gridControl.ItemsSource = lpds;
        this.gridControl.RefreshData();
         
      }
      
      catch(ExceptionFP ex)
      {
        if (DXSplashScreen.IsActive) DXSplashScreen.Close();
        // Business errors go to the status bar, while any other error opens a message box.
        this.bStatus.Content = ex.getExceptionMessage();
      }

      catch(Exception ex)
      {
        if (DXSplashScreen.IsActive) DXSplashScreen.Close();
        MessageBox.Show(ex.getExceptionMessage());
      }
      finally
      {
        if (DXSplashScreen.IsActive) DXSplashScreen.Close();
      }
    }

    #region Botao Fechar

    private void btnFechar_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    #endregion

    #region Botao Mais Detalhes

    private void btnMaisDetalhes_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // carregarMaisDetalhes catches its own errors, so these handlers only see exceptions that
        // escape its catch blocks.
        carregarMaisDetalhes();
      }
      
      catch(ExceptionFP ex)
      {
        this.bStatus.Content = ex.getExceptionMessage();
      }

      catch(Exception ex)
      {
        MessageBox.Show(ex.getExceptionMessage());
      }

    }

    #endregion

    private void DXWindow_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        // Escape closes the window, and F7 works as a shortcut for the details button.
        if (e.Key.Equals(Key.Escape))
          this.Close();
        else if (e.Key.Equals(Key.F7))
          carregarMaisDetalhes();
         
        
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.getExceptionMessage());
      }
    }

    private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
    {
      // The loading panel shows while the grid runs an async operation and is hidden again when it
      // completes.
      this.gridControl.ShowLoadingPanel = true;
    }

    private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
    {
      this.gridControl.ShowLoadingPanel = false;
    }
  }
}
