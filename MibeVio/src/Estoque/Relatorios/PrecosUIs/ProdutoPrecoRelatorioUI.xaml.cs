/*
 * Drives a report window for product prices, price changes and promotions. The user picks a report
 * type in cbTipo, and fillTipoRel shows only the filters that type uses, loads the matching order
 * list and shows the add or remove favorite button. Each lookup filter (employee, product, classe,
 * subclasse, grupo, família, marca, classificação mercadológica, classe de imposto, unidade, área
 * de impressão) keeps its current entity in a sel* field. That field is set either by a modal
 * search dialog (Down key or search button) or by a lookup on LostFocus, and each change is
 * followed by a fill* call that echoes the code and name into the form. On print, validForm checks
 * the inputs, then one of three call* methods copies the sel* fields and checkboxes into a report
 * parameter object and opens ProdutoPrecoRelatorioUIResult with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Extensions;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Collections;
using Entity;
using Entity.Collections;
using static Entity.Keys;
using Entity.Reports;
using Entity.Reports.Enums;
using Entity.Parameters;
using Entity.Parameters.Reports.Estoque;
using Entity.Parameter;
using BLL;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.MarcaUIs;
using MibeVio.Estoque.SubclasseUIs;
using MibeVio.Estoque.UnidadesUI;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.Classificacao_MercadologicaUIs;
using MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    public partial class ProdutoPrecoRelatorioUI
    {
        /// <summary>
        /// Used only by removeFavorito, which reloads it from the BLL before deleting, so its
        /// initial blank value is never read.
        /// </summary>
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// The sel* fields below start as blank entities, not null, so fill* methods and the
        /// parameter builders can read Codigo, Ide and Nome before the user picks anything.
        /// </summary>
        Funcionario selFuncionario = new Funcionario();
        Produto selProdutoToFilter = new Produto();
        Unidades selUnidade = new Unidades();
        /// <summary>
        /// Report types allowed for the price submenu; filled in initializeWindow and searched by
        /// the int constructor to preselect a type by its Value string.
        /// </summary>
        List<ItemCombobox> loTipo = new List<ItemCombobox>();

        // Controle de busca de produto
        SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        // Combobox Ordem
        List<ItemCombobox> comboBoxOrdemPrecos = new List<ItemCombobox>() { new ItemCombobox() { Text = "Código", Value = "1" },
                                                                             new ItemCombobox() { Text = "Nome", Value = "2" } };
        
        /// <summary>
        /// Used for the price-change and promotion types. It adds "Data" with value 3, which the
        /// call* methods cast into ORDEM_REL along with 1 and 2.
        /// </summary>
        List<ItemCombobox> comboBoxOrdemOutros = new List<ItemCombobox>() { new ItemCombobox() { Text = "Código", Value = "1" },
                                                                             new ItemCombobox() { Text = "Nome", Value = "2" },
                                                                             new ItemCombobox() { Text = "Data", Value = "3" } };

        /// <summary>
        /// Classe, Subclasse, Familia, Grupo and Marca are bundled by setClassificacao; the other
        /// two below are passed to the parameters on their own.
        /// </summary>
        Classe selClasse = new Classe();
        Subclasse selSubClasse = new Subclasse();
        Familia selFamilia = new Familia();
        Grupo selGrupo = new Grupo();
        Marca selMarca = new Marca();
        Classificacao_Mercadologica selClassificacaoMercadologica = new Classificacao_Mercadologica();
        ClasseImposto selClasseImposto = new ClasseImposto();
        Area_Impressao selAreaImpressao = new Area_Impressao();

        /// <summary>
        /// Opens with the first type left unselected, so fillTipoRel collapses every type-specific
        /// filter until the user chooses one.
        /// </summary>
        public ProdutoPrecoRelatorioUI() => initializeWindow();

        /// <summary>
        /// Preselects a report type by its numeric code, for example 5 matches the loTipo item
        /// whose Value is "5".
        /// </summary>
        public ProdutoPrecoRelatorioUI(int selectedTipoRelatorio)
        {
            // Must run first, because it fills loTipo, which the lookup below searches.
            initializeWindow();

            // If no item has that code, FirstOrDefault gives null and the combo is left without a
            // selection.
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            // Called again here so the visible filters, order list and favorite buttons match the
            // preselected type. The call inside fillForm ran before any type was chosen.
            fillTipoRel();
        }

        /// <summary>
        /// Shared by both constructors; the steps run in a set order and any exception from them
        /// escapes the constructor.
        /// </summary>
        public void initializeWindow()
        {
            // Creates the XAML controls; every later line uses cbTipo, cbTabela and the other
            // named elements, so this must come first.
            InitializeComponent();

            // The active-user and permission checks come before the access log entry and before
            // any data is loaded into the form.
            App.valCurrentUserActive();
            CommonBLL.valPermissao(Tela.Rel_Alteracao_Preco);
            LogBLL.save(Tipo.Acessar, Tela.Rel_Alteracao_Preco.logAcessou(), Tela.Rel_Alteracao_Preco);

            // The type list comes from the menu configuration for the price report submenu, so
            // which types appear depends on that menu.
            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.Relatorios_Preco);
            cbTipo.ItemsSource = loTipo;
            cbTipo.Focus();

            // Runs after ItemsSource is set, so fillTipoRel inside it reads a combo that already
            // holds the types.
            fillForm();
        }

        /// <summary>
        /// Resets each lookup filter it handles to a blank entity and redraws its box and label.
        /// Unidade and área de impressão are not reset here and keep the blank values set on their
        /// fields.
        /// </summary>
        private void fillForm()
        {
            fillTipoRel();
            fillCbTabela();
            // Fills the date shortcut combo; choosing an entry later writes the matching range
            // into txtDataIN and txtDataFN through CbShortcutData_SelectedIndexChanged.
            cbShortcutData.fillShortcutData();
            selClasse = new Classe();
            fillClasse();
            selSubClasse = new Subclasse();
            fillSubclasse();
            selFamilia = new Familia();
            fillFamilia();
            selGrupo = new Grupo();
            fillGrupo();
            selMarca = new Marca();
            fillMarca();
            selClassificacaoMercadologica = new Classificacao_Mercadologica();
            fillClassificacaoMercadologica();
            selClasseImposto = new ClasseImposto();
            fillClasseImposto();
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) => cbShortcutData.setDataEdits(txtDataIN, txtDataFN);

        /// <summary>
        /// Throws ExceptionFP with a user-facing message on the first failed rule;
        /// btnImprimir_Click catches it and shows the text in bStatus.
        /// </summary>
        private void validForm()
        {
            // The price list needs a table but no dates. Every other type, including any code not
            // handled by btnImprimir_Click, falls to the date checks instead.
            if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueRelatoriosPrecos.Codigo))
            {
                // A null selection is swapped for a fresh TabelaPreco so the Ide check runs
                // instead of throwing a null reference. The blank first entry that fillCbTabela
                // adds is tested the same way.
                if (((TabelaPreco)cbTabela.SelectedItem ?? new TabelaPreco()).Ide.isEmpty()) throw new ExceptionFP("Tabela é obrigatório");
            }
            else
            {
                // Both dates must be set and ordered; for example, 10 to 5 of the same month fails
                // the third check. Equal dates pass, since only a strictly later start is
                // rejected.
                if (txtDataIN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data inicial é obrigatória.");
                if (txtDataFN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data final é obrigatória.");
                if (txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue()) throw new ExceptionFP("A data inicial não pode ser maior que a data final.");
            }
        }

        //IMPRIMIR
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled, and its state restored in finally, so a second click cannot
            // start another report while one is being built.
            try
            {
                btnImprimir.IsEnabled = false;
                bStatus.Content = "Aguarde, gerando relatório...";
                // Pumps pending UI messages so the disabled button and the waiting text are drawn
                // before validation and report building block the thread.
                App.DoEvents();

                validForm();

                // Dispatches on the selected type code. A code that matches none of the three
                // opens no report but still clears the status, the same as a success.
                if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueAlteracaoPrecos.Codigo))
                    callAlteracaoPreco();
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueRelatoriosPrecos.Codigo))
                    callRelatorioPreco();
                else if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueProdutoPromocoes.Codigo))
                    callProdutosPromocao();

                // Reached only when nothing threw. On failure the catch leaves the error message
                // in the status bar instead.
                bStatus.Content = string.Empty;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                btnImprimir.IsEnabled = true;
                App.DoEvents();
            }
        }

        /// <summary>
        /// Builds the price-change parameters: the date range, the employee who made the change and
        /// a single product, plus the shared product filters.
        /// </summary>
        private void callAlteracaoPreco()
        {
            // validForm does not check the table for this type, so the selected item, possibly the
            // blank entry, is passed unchecked.
            var parameter = new AlteracaoPrecoProdutoRelatorioParameter((TabelaPreco)cbTabela.SelectedItem)
            {
                FuncionarioAlteracao = selFuncionario,
                ProdutoSearched = selProdutoToFilter,
                Data = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                OrderBy = (ProdutoPrecoRelatorioParameter.ORDEM_REL)cbOrdem.getIntValue(),
                Classificacao = setClassificacao(),
                ClassificacaoMercadologica = selClassificacaoMercadologica,
                ProdutosDeBalanca = chkProdutosDeBalanca.IsChecked.Value,
                ProdutosInativos = chkProdutosInativos.IsChecked.Value,
                ProdutosBloqueadoVenda = chkProdutosBloqueadoVenda.IsChecked.Value,
                ProdutosBloqueadoMovimento = chkProdutosBloqueadoMovimento.IsChecked.Value,
                ClasseImposto = selClasseImposto,
                Unidades = selUnidade,
                ProdutosFabricados = chkProdutosFabricados.IsChecked.Value,
                Insumo = chkInsumos.IsChecked.Value,
                Adicionais = chkAdicionais.IsChecked.Value,
                Kit = chkKit.IsChecked.Value,
                Combinado = chkCombinado.IsChecked.Value,
                Desagregado = chkDesagregado.IsChecked.Value,
                Ecommerce = chkEcommerce.IsChecked.Value,
                AreaImpressao = selAreaImpressao,
            };

            // The result window gets the parameter object and is shown non-modally, so this form
            // stays usable for further reports.
            var result = new ProdutoPrecoRelatorioUIResult(parameter);
            result.Show();
        }

        /// <summary>
        /// Price-list parameters: no date range, but with the two stock checkboxes that fillTipoRel
        /// shows only for this type.
        /// </summary>
        private void callRelatorioPreco()
        {
            // Here validForm has already required a table with a non-empty Ide.
            var parameter = new PrecoProdutoRelatorioParameter((TabelaPreco)cbTabela.SelectedItem)
            {
                OrderBy = (ProdutoPrecoRelatorioParameter.ORDEM_REL)cbOrdem.getIntValue(),
                QtdePositiva = chkShowApenasEstoquePositivo.IsChecked.Value,
                Estoque = chkShowEstoque.IsChecked.Value,
                FuncionarioAlteracao = selFuncionario,
                ProdutoSearched = selProdutoToFilter,
                Classificacao = setClassificacao(),
                ClassificacaoMercadologica = selClassificacaoMercadologica,
                ProdutosDeBalanca = chkProdutosDeBalanca.IsChecked.Value,
                ProdutosInativos = chkProdutosInativos.IsChecked.Value,
                ProdutosBloqueadoVenda = chkProdutosBloqueadoVenda.IsChecked.Value,
                ProdutosBloqueadoMovimento = chkProdutosBloqueadoMovimento.IsChecked.Value,
                ClasseImposto = selClasseImposto,
                Unidades = selUnidade,
                ProdutosFabricados = chkProdutosFabricados.IsChecked.Value,
                Insumo = chkInsumos.IsChecked.Value,
                Adicionais = chkAdicionais.IsChecked.Value,
                Kit = chkKit.IsChecked.Value,
                Combinado = chkCombinado.IsChecked.Value,
                Desagregado = chkDesagregado.IsChecked.Value,
                Ecommerce = chkEcommerce.IsChecked.Value,
                AreaImpressao = selAreaImpressao,
            };

            var result = new ProdutoPrecoRelatorioUIResult(parameter);
            result.Show();
        }

        /// <summary>
        /// Promotion parameters: date range and shared filters, without the employee and product
        /// filters that fillTipoRel hides for this type.
        /// </summary>
        private void callProdutosPromocao()
        {
            var parameter = new ProdutoPromocaoRelatorioParameter((TabelaPreco)cbTabela.SelectedItem)
            {
                Data = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                OrderBy = (ProdutoPrecoRelatorioParameter.ORDEM_REL)cbOrdem.getIntValue(),
                Classificacao = setClassificacao(),
                ClassificacaoMercadologica = selClassificacaoMercadologica,
                ProdutosDeBalanca = chkProdutosDeBalanca.IsChecked.Value,
                ProdutosInativos = chkProdutosInativos.IsChecked.Value,
                ProdutosBloqueadoVenda = chkProdutosBloqueadoVenda.IsChecked.Value,
                ProdutosBloqueadoMovimento = chkProdutosBloqueadoMovimento.IsChecked.Value,
                ClasseImposto = selClasseImposto,
                Unidades = selUnidade,
                ProdutosFabricados = chkProdutosFabricados.IsChecked.Value,
                Insumo = chkInsumos.IsChecked.Value,
                Adicionais = chkAdicionais.IsChecked.Value,
                Kit = chkKit.IsChecked.Value,
                Combinado = chkCombinado.IsChecked.Value,
                Desagregado = chkDesagregado.IsChecked.Value,
                Ecommerce = chkEcommerce.IsChecked.Value,
                AreaImpressao = selAreaImpressao,
            };

            var result = new ProdutoPrecoRelatorioUIResult(parameter);
            result.Show();
        }

        //CANCELAR
        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();

        //TIPO RELATÓRIO
        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>
        /// Collapses every type-specific element first, then shows only those the selected type
        /// uses. A code matching no branch leaves them all hidden and keeps the current order list
        /// and favorite buttons.
        /// </summary>
        private void fillTipoRel()
        {
            // Chained assignment: each control in the chain gets Visibility.Collapsed.
            chkShowApenasEstoquePositivo.Visibility = llyData.Visibility = lliAtalho.Visibility = chkShowEstoque.Visibility = llyAlteradoPor.Visibility = llyFiltrarProduto.Visibility = Visibility.Collapsed;

            if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueRelatoriosPrecos.Codigo))
            {
                chkShowApenasEstoquePositivo.Visibility = chkShowEstoque.Visibility = llyAlteradoPor.Visibility = llyFiltrarProduto.Visibility = Visibility.Visible;

                // Swaps the order list to the two-option price ordering, so Data cannot be chosen
                // for a report without dates.
                cbOrdem.Items.Clear();
                cbOrdem.ItemsSource = comboBoxOrdemPrecos;
                // Looks up whether the logged-in user already has this report as a favorite, so
                // the matching add or remove button is shown.
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.EstoqueRelatoriosPrecos.Codigo));
            }
            else if(cbTipo.getIntValue().Equals(MenuReportItem.EstoqueProdutoPromocoes.Codigo) || cbTipo.getIntValue().Equals(MenuReportItem.EstoqueAlteracaoPrecos.Codigo))
            {
                // Both dated types show the date fields and shortcut; only price changes also get
                // the employee and product rows, below.
                llyData.Visibility = lliAtalho.Visibility = Visibility.Visible;

                cbOrdem.Items.Clear();
                cbOrdem.ItemsSource = comboBoxOrdemOutros;
                // The ternary picks the favorite key for whichever of the two dated types is
                // selected.
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue().Equals(MenuReportItem.EstoqueProdutoPromocoes.Codigo) ? MenuReportItem.EstoqueProdutoPromocoes.Codigo : MenuReportItem.EstoqueAlteracaoPrecos.Codigo));

                if (cbTipo.getIntValue().Equals(MenuReportItem.EstoqueAlteracaoPrecos.Codigo))
                {
                    llyAlteradoPor.Visibility = llyFiltrarProduto.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Puts a blank TabelaPreco at index 0 ahead of the loaded tables, so a "no table" choice
        /// is always there. Items are added directly, so each call appends again, and fillForm
        /// calls it once.
        /// </summary>
        private void fillCbTabela()
        {
            var list = TabelaPrecoBLL.listAll(true, false, true);
            cbTabela.Items.Add(new TabelaPreco());
            list.ForEach(i => cbTabela.Items.Add(i));
        }

        //FUNCIONARIO
        private void fillAlteradoPor()
        {
            // Shows the selected employee's code and name; a zero code, such as the blank start
            // value, clears the code box so no "0" appears.
            txtAlteradoPor.EditValue = selFuncionario.Codigo.ToString();
            lblAlteradoPor.Label = selFuncionario.Nome;

            if(selFuncionario.Codigo.isZero()) txtAlteradoPor.EditValue = string.Empty;
        }

        /// <summary>
        /// Opens the employee search as a modal dialog, seeded with the typed text, and replaces
        /// selFuncionario with whatever the dialog returns. The using block disposes the dialog
        /// after its result is read.
        /// </summary>
        private void callSearchAlteradoPor(string start_filtro)
        {
            using (var result = new FuncionarioUI_Search(start_filtro, false, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, requirepassword: false))
            {
                result.ShowDialog();
                selFuncionario = result.selectedObject;
                fillAlteradoPor();
            }
        }

        /// <summary>
        /// The Down arrow is the keyboard shortcut that opens the search dialog; the employee,
        /// product and other lookup boxes below use the same pattern.
        /// </summary>
        private void txtAlteradoPor_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchAlteradoPor(txtAlteradoPor.DisplayText);
        }

        /// <summary>
        /// On leaving the box, the typed value is read as an int and looked up by code, so editing
        /// the code by hand changes the selection without the dialog.
        /// </summary>
        private void txtAlteradoPor_LostFocus(object sender, RoutedEventArgs e)
        {
            selFuncionario = FuncionarioBLL.get(txtAlteradoPor.getIntValue());
            fillAlteradoPor();
        }

        private void searchAlteradoPor_Click(object sender, RoutedEventArgs e) => callSearchAlteradoPor(txtAlteradoPor.DisplayText);

        //PRODUTO
        private void fillFiltrarProduto()
        {
            // The product box is cleared by an empty Ide rather than a zero code, unlike the
            // employee box.
            txtFiltrarProduto.EditValue = selProdutoToFilter.Codigo.ToString();
            lblFiltrarProduto.Label = selProdutoToFilter.Nome;

            if(selProdutoToFilter.Ide.isEmpty()) txtFiltrarProduto.EditValue = string.Empty;
        }

        private void callSearchFiltrarProduto(string start_filtro)
        {
            // The product search gets the shared superBuscaProdutoParameter and the default search
            // window mode.
            using (var result = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO, false))
            {
                result.ShowDialog();
                selProdutoToFilter = result.selectedObject;
                fillFiltrarProduto();
            }
        }

        private void txtFiltrarProduto_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchFiltrarProduto(txtFiltrarProduto.DisplayText);
        }

        private void txtFiltrarProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike the other lookups, the product is fetched with the raw display text, not an
            // int, so the BLL decides how that text matches a product.
            selProdutoToFilter = ProdutoBLL.get(txtFiltrarProduto.DisplayText);
            fillFiltrarProduto();
        }

        private void searchFiltrarProduto_Click(object sender, RoutedEventArgs e) => callSearchFiltrarProduto(txtFiltrarProduto.DisplayText);

        //FAVORITO
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            // Exactly one of the two buttons is shown: add when there is no favorite record (empty
            // Ide), remove when one exists.
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        //BUTOES
        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e) => salvaFavorito();
        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e) => removeFavorito();

        //SALVA FAVORITO
        private void salvaFavorito()
        {
            try
            {
                var itemReport = new FuncionarioRelatorioFavorito();
                itemReport.Funcionario__Ide = Login.get.copyUser.Ide;
                itemReport.RelatorioId = cbTipo.getIntValue();

                FuncionarioRelatorioFavoritoBLL.save(itemReport);
                // The buttons then follow itemReport's Ide as it stands after save.
                fillFavorito(itemReport);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        //REMOVE FAVORITO
        private void removeFavorito()
        {
            try
            {
                // Looks the record up again by user and type instead of trusting relFavorito, so
                // it deletes whatever is stored for the type selected right now.
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue());

                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                // A blank record has an empty Ide, so the add button comes back.
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        //CLASSE
        private void callSearchClasse(string start_filtro)
        {
            try
            {
                using (var result = new ClasseSearchUI(start_filtro))
                {
                    result.ShowDialog();
                    selClasse = result.selectedObject;
                    fillClasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtClasse_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchClasse(txtClasse.DisplayText);
        }

        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            // The typed text is read as an int code; the result replaces the selection even when
            // the box was just left unchanged.
            selClasse = ClasseBLL.get(txtClasse.getIntValue());
            fillClasse();
        }

        private void searchClasse_Click(object sender, RoutedEventArgs e) => callSearchClasse(txtClasse.DisplayText);

        private void fillClasse()
        {
            // emptyIfZero keeps a blank selection (code 0) from showing "0" in the code box; the
            // same applies in the other fill methods.
            txtClasse.EditValue = selClasse.Codigo.emptyIfZero();
            lblClasseNome.Label = selClasse.Nome;
        }

        //SUBCLASSE
        private void callSearchSubclasse(string start_filtro)
        {
            try
            {
                using (var result = new SubclasseSearchUI(start_filtro))
                {
                    result.ShowDialog();
                    selSubClasse = result.selectedObject;
                    fillSubclasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtSubclasse_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchSubclasse(txtSubclasse.DisplayText);
        }

        private void searchSubClasse_Click(object sender, RoutedEventArgs e) => callSearchSubclasse(txtSubclasse.DisplayText);

        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            selSubClasse = SubclasseBLL.get(txtSubclasse.getIntValue());
            fillSubclasse();
        }

        private void fillSubclasse()
        {
            txtSubclasse.EditValue = selSubClasse.Codigo.emptyIfZero();
            lblSubclasseNome.Label = selSubClasse.Nome;
        }

        //GRUPO
        private void callSearchGrupo(string start_filtro)
        {
            try
            {
                using (var result = new GrupoSearchUI(start_filtro))
                {
                    result.ShowDialog();
                    selGrupo = result.selectedObject;
                    fillGrupo();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtGrupo_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchGrupo(txtGrupo.DisplayText);
        }

        private void searchGrupo_Click(object sender, RoutedEventArgs e) => callSearchGrupo(txtGrupo.DisplayText);

        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            selGrupo = GrupoBLL.get(txtGrupo.getIntValue());
            fillGrupo();
        }

        private void fillGrupo()
        {
            txtGrupo.EditValue = selGrupo.Codigo.emptyIfZero();
            lblGrupoNome.Label = selGrupo.Nome;
        }

        //FAMILIA
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            selFamilia = FamiliaBLL.get(txtFamilia.getIntValue());
            fillFamilia();
        }

        private void fillFamilia()
        {
            txtFamilia.EditValue = selFamilia.Codigo.emptyIfZero();
            lblFamiliaNome.Label = selFamilia.Nome;
        }

        private void callSearchFamilia(string start_filtro)
        {
            try
            {
                using (var result = new FamiliaSearchUI(start_filtro))
                {
                    result.ShowDialog();
                    selFamilia = result.selectedObject;
                    fillFamilia();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFamilia_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchFamilia(txtFamilia.DisplayText);
        }

        private void searchFamilia_Click(object sender, RoutedEventArgs e) => callSearchFamilia(txtFamilia.DisplayText);

        //MARCA
        private void callSearchMarca(string start_filtro)
        {
            try
            {
                using (var result = new MarcaUISearch(start_filtro))
                {
                    result.ShowDialog();
                    // This dialog returns its choice through marcaSelected rather than
                    // selectedObject.
                    selMarca = result.marcaSelected;
                    fillMarca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtMarca_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchMarca(txtMarca.DisplayText);
        }

        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            selMarca = MarcaBLL.get(txtMarca.getIntValue());
            fillMarca();
        }

        private void fillMarca()
        {
            txtMarca.EditValue = selMarca.Codigo.emptyIfZero();
            lblMarcaNome.Label = selMarca.Nome;
        }

        private void searchMarca_Click(object sender, RoutedEventArgs e) => callSearchMarca(txtMarca.DisplayText);
        
        //CLASSIFICACAO MERCADOLOGICA
        private void txtClassificacaoMercadologica_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The key path seeds the search with the box text, while the button below always opens
            // it with an empty filter.
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchClassificaoMercadologica(txtClassificacaoMercadologica.Text);
        }

        private void searchClassificacaoMercadologica_Click(object sender, RoutedEventArgs e)
        {
            callSearchClassificaoMercadologica(string.Empty);
        }

        /// <summary>
        /// There is no LostFocus lookup for this filter, so the dialog is its only way to set a
        /// value.
        /// </summary>
        private void callSearchClassificaoMercadologica(string filtro)
        {
            try
            {
                using (var result = new Classificacao_Mercadologica_SearchUI(filtro))
                {
                    result.ShowDialog();
                    selClassificacaoMercadologica = result.selectedObject;
                    fillClassificacaoMercadologica();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The code box is always cleared and only the label shows the selection, through getNome.
        /// </summary>
        private void fillClassificacaoMercadologica()
        {
            txtClassificacaoMercadologica.EditValue = string.Empty;
            lblClasificacaoMercadologica.Label = selClassificacaoMercadologica.getNome;
        }

        //CLASSE DE IMPOSTO
        private void fillClasseImposto()
        {
            txtClasseImposto.EditValue = selClasseImposto.Codigo.emptyIfZero();
            lblClasseImpostoNome.Label = selClasseImposto.Nome;
        }

        private void callSearchClasseImposto(string startFiltro)
        {
            try
            {
                using (var result = new ClasseImpostoSearchUI(startFiltro))
                {
                    result.ShowDialog();
                    selClasseImposto = result.selectedObject;
                    fillClasseImposto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtClasse_Imposto_LostFocus(object sender, RoutedEventArgs e)
        {
            // Classe de imposto is fetched with getByCodigo, while the other code lookups use get.
            selClasseImposto = ClasseImpostoBLL.getByCodigo(txtClasseImposto.getIntValue());
            fillClasseImposto();
        }

        private void txtClasse_Imposto_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchClasseImposto(txtClasseImposto.getStringValue());
        }

        private void searchClasse_Imposto_Click(object sender, RoutedEventArgs e)
        {
            callSearchClasseImposto(string.Empty);
        }

        //unidade_selecao
        private void fillUnidade()
        {
            // The box shows the unit's own Unidade text instead of a numeric code, so there is no
            // emptyIfZero step.
            txtUnidade.EditValue = selUnidade.Unidade;
            lblUnidade.Label = selUnidade.Descricao;
        }

        private void callSearchUnidade(string filtro)
        {
            try
            {
                using (var result = new Unidade_SearchUI(filtro))
                {
                    result.ShowDialog();
                    selUnidade = result.selectedObject;
                    fillUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtUnidade_LostFocus(object sender, RoutedEventArgs e)
        {
            // A non-empty box is looked up by its text; an empty box resets to a blank Unidades so
            // the filter clears.
            if (txtUnidade.DisplayText.isNotEmpty())
            {
                selUnidade = UnidadeBLL.getUnidade(txtUnidade.getStringValue());
                // fillUnidade then sets EditValue again from selUnidade.Unidade, so the text left
                // in the box is whatever the lookup returned.
                txtUnidade.EditValue = txtUnidade.DisplayText.Replace("*","");
                fillUnidade();
            } 
            else
            {
                selUnidade = new Unidades();
                fillUnidade();
            }
        }

        private void txtUnidade_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchUnidade(txtUnidade.getStringValue());
        }

        private void searchUnidade_Click(object sender, RoutedEventArgs e)
        {
            callSearchUnidade(txtUnidade.getStringValue());
        }

        //AREA IMPRESSAO
        private void txtAreaImpressao_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchAreaImpressao(txtAreaImpressao.getStringValue());
        }

        /// <summary>
        /// Área de impressão has no fill method; each path writes the box and label itself.
        /// </summary>
        private void txtAreaImpressao_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtAreaImpressao.DisplayText.isNotEmpty())
            {
                // The text is converted with toInt before the code lookup.
                selAreaImpressao = Area_ImpressaoBLL.get(txtAreaImpressao.getStringValue().toInt());
                txtAreaImpressao.EditValue = selAreaImpressao.Codigo.emptyIfZero();
                lblAreaImpressaoNome.Label = selAreaImpressao.Nome;
            }
            else
            {
                selAreaImpressao = new Area_Impressao();
                txtAreaImpressao.EditValue = string.Empty;
                lblAreaImpressaoNome.Label = string.Empty;
            }
        }

        private void searchAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            callSearchAreaImpressao(string.Empty);
        }

        private void newAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the área de impressão editor as a modal dialog and takes its selObject as
                // the new selection. The code is written with ToString, so a zero code shows as
                // "0" here, unlike the search path.
                using (var result = new Area_ImpressaoUI(true))
                {
                    result.ShowDialog();
                    selAreaImpressao = result.selObject;
                    txtAreaImpressao.EditValue = selAreaImpressao.Codigo.ToString();
                    lblAreaImpressaoNome.Label = selAreaImpressao.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callSearchAreaImpressao(string start_filtro)
        {
            try
            {
                using (var result = new Area_Impressao_SearchUI(start_filtro))
                {
                    result.ShowDialog();
                    selAreaImpressao = result.selectedObject;
                    // Same display as LostFocus: emptyIfZero for the code and the name in the
                    // label.
                    txtAreaImpressao.EditValue = selAreaImpressao.Codigo.emptyIfZero();
                    lblAreaImpressaoNome.Label = selAreaImpressao.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        //CLASSIFICACAO
        private ClassificacaoCollection setClassificacao() => new ClassificacaoCollection()
        {
            Classe = selClasse,
            Subclasse = selSubClasse,
            Grupo = selGrupo,
            Familia = selFamilia,
            Marca = selMarca,
        };
    }
}
