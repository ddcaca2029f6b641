/*
 * Resets the product window to a blank state for entering a new product. It first replaces obj
 * with a fresh product from ProdutoBLL.createProdutoWithAllTabelas. Next it empties text and
 * numeric editors, unchecks flags, resets combo boxes to their first item, and replaces each
 * selection field with a new empty entity. It then calls the fill and clear helpers to reload
 * dependent grids and lists. Some defaults come from config and the logged-in session: code
 * locking, scale indicator, tax class, CEST, unit and branch.
 */
using BLL;
using ConstantManager;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Configs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Core;

namespace MibeVio.Estoque
{
    public partial class ProdutoUI : DXRibbonWindow, IDisposable
    {
        private void clearForm()
        {
            // The new product object replaces the one from any product edited before, so nothing
            // from that product carries into the next save.
            obj = ProdutoBLL.createProdutoWithAllTabelas();
            // An empty Guid in the identifier editor marks the form as holding a product that is
            // not yet stored.
            txtIde.EditValue = System.Guid.Empty;
            txtCodigo.Text = string.Empty;
            // When config.BloquearCodProduto is set, the code box is disabled and left empty, and
            // the tooltip on the next line says a code will be generated.
            txtCodigo.IsEnabled = !config.BloquearCodProduto;
            txtCodigo.ToolTip = config.BloquearCodProduto ? "Um código será gerado automáticamente." : string.Empty;
            txtNome.Text = string.Empty;
            txtNomeApelido.Text = string.Empty;
            txtNomeNF.Text = string.Empty;
            cbTipo.SelectedIndex = 0;
            //classe
            selClasse = new Entity.Classe();
            txtClasse.Text = string.Empty;
            lblClasse__Nome.Label = string.Empty;
            //subclasse
            selSubclasse = new Entity.Subclasse();
            txtSubclasse.Text = string.Empty;
            lblSubclasse__Nome.Label = string.Empty;
            //grupo
            selGrupo = new Entity.Grupo();
            txtGrupo.Text = string.Empty;
            lblGrupo__Nome.Label = string.Empty;
            //familia
            selFamilia = new Entity.Familia();
            txtFamilia.Text = string.Empty;
            lblFamilia__Nome.Label = string.Empty;
            //
            selArea_Impressao = new Entity.Area_Impressao();
            txtArea_Impressao.Text = string.Empty;
            lblArea_Impressao__Nome.Label = string.Empty;
            //marca
            marca = new Entity.Marca();
            txtMarca.Text = string.Empty;
            lblMarca__Nome.Label = string.Empty;
            //ncm 
            txtNCM.Text = String.Empty;
            // The "%" in this format string multiplies by 100, so zero is shown as "0.00 %" in the
            // current culture.
            lblCargaTrib.Content = 0.0M.ToString("0.00 %");
            //unidade
            selUnidade = new Entity.Unidades();
            //unidade fator
            selUnidadeFator = new Entity.Unidades();
            //unidade
            selUnidadeTributavel = new Entity.Unidades();
            txtFator.Text = string.Empty;
            chkEditarFator.IsChecked = false;
            txtFatorTributavel.Text = string.Empty;
            chkAlertaNoItem.IsChecked = false;
            txtObs.Text = string.Empty;
            txtDataCadastro.Text = string.Empty;
            //CODIGOS RELACIONADOS
            txtCodigo_Fabricante1.Text = string.Empty;
            txtCodigo_Fabricante2.Text = string.Empty;
            txtCodigo_EAN.Text = string.Empty;
            //CONFIGURACOES 
            chkControla_Estoque.IsChecked = true;
            chkFracionado.IsChecked = false;
            chkInativo.IsChecked = false;
            chkBloqueado.IsChecked = false;
            chkBloqueadoParaVenda.IsChecked = false;
            chkComplemento.IsChecked = false;
            chkInsumo.IsChecked = false;
            chkFabricado.IsChecked = false;
            chkDesagregado.IsChecked = false;
            chkAdicional.IsChecked = false;
            chkCombinado.IsChecked = false;
            chkVendaPreco.IsChecked = false;
            chkCompraPreco.IsChecked = false;
            chkCasasDecimais.IsChecked = false;
            chkProdutoCouvert.IsChecked = false;
            // The iFood sync combo is reset by selecting the item whose int value is 0, not by
            // position.
            cbSincronizarIfood.selectIndexFromIntValue(0);
            txtDesconto_Maximo_Perc.Text = string.Empty;
            txtMaxAdicionais.EditValue = 0M;
            txtMaxCombinacoes.EditValue = 0M;
            chkSincronizaWeb.IsChecked = false;
            chkSincronizarNuvemShop.IsChecked = false;
            chkVariavel.IsChecked = false;
            txtIdMercos.EditValue = string.Empty;
            // The Mercos and NuvemShop id fields are cleared and also disabled, so a new product
            // cannot have these ids typed in.
            txtIdMercos.IsEnabled = false;
            txtIdNuvemShop.EditValue = string.Empty;
            txtIdNuvemShop.IsEnabled = false;
            selCombinado_Classificacao = new Entity.Classificacao_Mercadologica();
            lbltxtClassificacaoCombinacao.Label = string.Empty;

            //CONFIGURACOES ACIMA

            txtComissao_Perc.Text = string.Empty;
            txtComissao_Valor.Text = string.Empty;
            chkExportarBalanca.IsChecked = false;
            chkImprimirDataEmbalagem.IsChecked = false;
            chkConfirmarPeso.IsChecked = false;
            //dADOS EXTRAS
            txtDepartamento.Text = ""; //depto
            txtLocalizacao.Text = ""; //localizacao
            txtMedAbc.Text = ""; //abc
            txtMedReg.Text = ""; //reg
            txtMedCodigoAnvisa.Text = ""; //codigo anvisa
            txtMedPrincipioAtivo.Text = ""; //principio att 
            txtMedPMC.EditValue = 0M; //pmc

            chkAlterarImpostos.IsChecked = false;
            cbProdEspecifico.SelectedIndex = 0;
            cbUF.SelectedIndex = 0;
            txtCodAnp.Text = "";
            txtDesc_ANP.Text = "";
            txtGLP.EditValue = 0.0000M;
            txtGNn.EditValue = 0.0000M;
            txtGNi.EditValue = 0.0000M;
            txtValor_Partida.EditValue = 0.00M;

            txtCNPJ_Fabricante.EditValue = string.Empty;
            txtCodigo_Beneficio_UF.EditValue = string.Empty;

            //STATUS
            bStatus.Content = "";

            //HABILITAR OS CAMPOS DE FISCAL PARA EDIÇÃO
            rpgOutrasOpcoes.IsVisible = false;

            #region aba Estoque
            //TOTAL
            txtEstoqueTodas.EditValue = 0;
            //FILIAL
            txtEstoqueFilial.EditValue = 0;
            //MINIMOS
            clearEstoqueMinimoForm();
            #endregion

            //Info
            txtxPed.Text = string.Empty;
            txtnItemPed.Text = string.Empty;
            txtNatRecPisCofins.EditValue = string.Empty;
            txtCodigoServico.EditValue = string.Empty;
            txtCodTributacaoServico.EditValue = string.Empty;
            txtCnaeServico.EditValue = string.Empty;
            txtNomeServico.EditValue = string.Empty;
            cbAnexoSimplesNacional.SelectedIndex = 0;


            //Fracionados
            txtIdeComissao.EditValue = Guid.Empty;

            // Setting ItemsSource to null and then refreshing empties the minimum stock grid. The
            // same two steps are repeated below for the related products and movement grids.
            gridEstoqueMinimo.ItemsSource = null;
            gridEstoqueMinimo.RefreshData();
            //LISTA CUSTOS/PREÇO
            selProduto_Preco = new Entity.ProdutoPreco();
            // The price list is refreshed right after selProduto_Preco becomes an empty price, so
            // it no longer shows the previous product's prices.
            atualizaListaPrecos();

            //Fornecedores
            listFornecedores = new List<Entity.Produto_Fornecedores>();
            // The suppliers grid is bound to the new empty list, then the supplier entry fields
            // are cleared.
            gridFornecedores.ItemsSource = listFornecedores;
            clearFornecedoresForm();


            //Classificacao
            lbltxtClassificacao_Mecadologica_Nome.Label = string.Empty;
            selClassificacao_Mercadologica = new Entity.Classificacao_Mercadologica();


            //Fotos
            imgProduto.EditValue = null;
            // The photo list is refilled after the main image is cleared, and the validity grid is
            // refilled just after it.
            fillListFotos();

            fillGridProdutoValidade();

            txtPeso_Liquido.EditValue = 0M;
            txtPeso_Bruto.EditValue = 0M;
            txtComprimento.EditValue = txtLargura.EditValue = txtAltura.EditValue = 0M;
            chkPreCadastro.EditValue = false;

            // Sets the movement tab control back to its first tab and turns the type combo back
            // on.
            tabMovimentar.SelectedIndex = 0;
            cbTipo.IsEnabled = true;

            // The branch selection starts from a copy of the logged-in user's branch, then
            // fillFilial loads the branch editor from it.
            selFilial = Entity.Login.get.copyFilial;
            fillFilial();

            // Both ends of the movement date filter start at today's date, with no time part.
            txtDataINMovimento.EditValue = DateTime.Now.Date;
            txtDataFNMovimento.EditValue = DateTime.Now.Date;

            // Puts the cursor on the product name, the first field to fill in for a new product.
            txtNome.Focus();
            gridProdutos_Relacionados.ItemsSource = null;
            gridProdutos_Relacionados.RefreshData();
            selProdutoRelacionado = new Entity.Produto();
            txtProduto_Relacionado.Text = string.Empty;
            lblProduto_RelacionadoNome.Label = string.Empty;
            txtValidade_Dias.EditValue = string.Empty;

            cbTipoPromocao.SelectedIndex = 0;
            // The promotion entry fields are cleared before the promotion type list is filled
            // again.
            clearFormPromocao();
            fillTipoPromocao();
            cbOrigem.SelectedIndex = 0;
            chkKit.IsChecked = false;

            gcMovimento.ItemsSource = null;
            gcMovimento.RefreshData();

            // The scale indicator is chosen by matching the string stored in
            // config.Produto__IndicadorEscala.
            cbIndicador_Escala.selectIndexFromStringValue(config.Produto__IndicadorEscala);
            // The tax class and CEST defaults from config are each assigned to their selection
            // field just before the matching fill call.
            selClasseImposto = config.ClasseImposto;
            fillClasseImposto();
            selCEST = config.CEST;
            fillCEST();

            // This config unit overrides the empty Unidades assigned to selUnidade earlier in this
            // method.
            selUnidade = config.Unidade;
            fillUnidade();

            fillCodigoAdicionalGrid();

            // The margin column's visibility comes from the permission check for
            // NaoPermiteVerPrecoDeCustoProduto, so it is recomputed each time the form is cleared.
            tableColumnMargem.Visible = CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.TelaPermissao);

            fillInformacaoNutricional(true);


            chkImpressaoIndividual.IsChecked = false;
            cbVendaPorDimensao.SelectedIndex = 0;
            chkFotoPrincipal.IsChecked = false;
            // Both the selected photo and the pending photo deletion are reset to new empty Foto
            // objects.
            selFoto = new Foto();
            fotoToDelete = new Foto();

            txtUrl.EditValue = string.Empty;
            #region promocao

            // The promotions ribbon group is hidden on a blank form, as the other-options group is
            // above.
            rpgPromocoes.IsVisible = false;

            #endregion

            chkTipoRefeicaoImendes.IsChecked = false;

            // The Imendes id, sync status, dates and return reason are cleared together with the
            // Imendes meal-type checkbox above.
            txtIdImendes.EditValue = string.Empty;
            txtSincronizadoImendes.EditValue = string.Empty;
            txtDataEnvio.EditValue = string.Empty;
            txtDataInclusao.EditValue = string.Empty;
            txtDataDevolucao.EditValue = string.Empty;
            txtMotivoDevolucao.EditValue = string.Empty;
            // The variant tab is collapsed, so it takes no space in the layout for a new product.
            tabVariante.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
