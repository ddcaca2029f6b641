/*
 * Edits a clone of one ProdutoPreco. On every field change, the cost, tax, commission, discount
 * and margin values are read into the clone and its PrecoSugerido is shown. On save, the final
 * price from txtPreco is written into the clone.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BLL.Configs;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using Entity;
using Util.Extensions;

#endregion

namespace MibeVio.Estoque.ProdutoUIs
{
  /// <summary>
  /// Composes one price from its cost parts and margin. The caller's price is not changed: the
  /// result is in newProduto_Preco when ShowDialog returns true.
  /// </summary>
  public partial class ProdutosUI_ComposicaoPreco : DXRibbonWindow, IDisposable
  {
    public ProdutoPreco newProduto_Preco;
    /// <summary>
    /// Set only at the end of the constructor, so the change events raised while the fields are
    /// first filled do not replace txtPreco with the suggested price.
    /// </summary>
    private readonly bool loaded;

    public void Dispose()
    {
    }

    public ProdutosUI_ComposicaoPreco(ProdutoPreco produtoPreco, List<ProdutoPreco> precosProduto)
    {
      InitializeComponent();
      newProduto_Preco = (ProdutoPreco)produtoPreco.Clone();
      // The replacement cost is the price of the product in the cost table (Tabela_Padrao_Custo).
      ProdutoPreco precoCusto = precosProduto?.Find(i => i.TabelaPreco.Ide.Equals(Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo));
      // When the list is null or has no price in the cost table, the clone keeps its own
      // CustoReposicao.
      if (precoCusto != null) newProduto_Preco.CustoReposicao = precoCusto.Preco;

      txtCustoReposicao.EditValue = newProduto_Preco.CustoReposicao;
      txtCustoOperacional.EditValue = newProduto_Preco.CustoOperacional;
      txtIcms.EditValue = newProduto_Preco.Icms;
      txtComissao.EditValue = newProduto_Preco.Comissao;
      txtDesconto.EditValue = newProduto_Preco.Desconto;
      txtMargem.EditValue = newProduto_Preco.Margem;
      txtPreco.EditValue = newProduto_Preco.Preco;
      loaded = true;
      // Fills only the suggested-price field. The loaded price in txtPreco stays as it was until a
      // field is edited.
      calcPrecoSugerido();
      bStatus.Content = string.Empty;
    }

    private void readForm()
    {
      newProduto_Preco.CustoReposicao = txtCustoReposicao.EditValue.toDecimal();
      newProduto_Preco.CustoOperacional = txtCustoOperacional.EditValue.toDecimal();
      newProduto_Preco.Icms = txtIcms.EditValue.toDecimal();
      newProduto_Preco.Comissao = txtComissao.EditValue.toDecimal();
      newProduto_Preco.Desconto = txtDesconto.EditValue.toDecimal();
      newProduto_Preco.Margem = txtMargem.EditValue.toDecimal();
    }

    private void calcPrecoSugerido()
    {
      readForm();
      // PrecoSugerido is computed by ProdutoPreco from the values readForm has just copied in.
      txtPrecoSugerido.EditValue = newProduto_Preco.PrecoSugerido;
    }

    private void txtComposicao_EditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      if (!loaded) return;
      try
      {
        calcPrecoSugerido();
        // A changed margin or cost moves the price to the suggested one.
        txtPreco.EditValue = newProduto_Preco.PrecoSugerido;
      }
      catch (Exception ex)
      {
        bStatus.Content = ex.getExceptionMessage();
      }
    }

    /// <summary>
    /// Preco is taken from txtPreco, so it can differ from the suggestion. PrecoNovo gets the same
    /// value and PrecoAlterado is set true. Setting DialogResult closes the dialog with true, but
    /// an error keeps it open and shows the message.
    /// </summary>
    private void save()
    {
      try
      {
        readForm();
        newProduto_Preco.Preco = txtPreco.EditValue.toDecimal();
        newProduto_Preco.PrecoNovo = newProduto_Preco.Preco;
        newProduto_Preco.PrecoAlterado = true;
        DialogResult = true;
      }
      catch (Exception ex)
      {
        bStatus.Content = ex.getExceptionMessage();
      }
    }

    private void btnGravar_Click(object sender, RoutedEventArgs e)
    {
      save();
    }

    private void btnCancelar_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
    }

    private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
    {
      // F2 saves like Gravar, and Escape closes with false like Cancelar.
      if (e.Key == Key.F2) save();
      else if (e.Key == Key.Escape) DialogResult = false;
    }
  }
}
