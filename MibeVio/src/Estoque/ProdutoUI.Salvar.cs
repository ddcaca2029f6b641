/*
 * Partial class of the product window that holds saving, field validation and shortcut handling.
 * The save path runs validForm, copies every control into the shared obj, calls ProdutoBLL to
 * persist it, then writes the generated values back into the form and either closes the window or
 * reloads related products. Other handlers look up products by code, open modal dialogs to create
 * a class, subclass, group or family, or pick a tax class. Each picked entity is stored in a sel*
 * field that the next save reads. Errors are shown in bStatus instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using BLL;
using Entity;
using MibeVio;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.ProdutoUIs;
using MibeVio.Estoque.SubclasseUIs;
using Util.Exceptions;
using Util.Extensions;
namespace MibeVio.Estoque
{
    /// <summary>
    /// Interaction logic for ProdutoUI.xaml
    /// </summary>
    public partial class ProdutoUI
    {
        /// <summary>
        /// Reads every control into obj and persists it. With close true the window closes after a
        /// successful save; with false it stays open for further edits. Any exception, whether from
        /// validation, the copy or the save, is caught at the end and shown in the status bar.
        /// </summary>
        void saveFormTransaction(bool close)
        {
            try
            {
                // Validation runs before any assignment, so a failed check leaves obj exactly as
                // it was.
                validForm();

                bStatus.Content = "Aguarde salvando...";

                // An empty delegate invoked at Background priority makes the dispatcher first
                // finish its higher-priority work, including rendering. This lets the "saving"
                // text appear before the synchronous save blocks the UI thread.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(() => { }));


                obj.Ide = txtIde.getGuidValue();
                // A new number is drawn from ProdutoBLL.nextCodigo only when the code is locked by
                // config and the field is blank. In every other case the typed text is kept as is,
                // even an empty one.
                obj.Codigo = config.BloquearCodProduto && txtCodigo.Text.isEmpty() ? ProdutoBLL.nextCodigo().ToString() : txtCodigo.Text;
                obj.Nome = txtNome.Text;
                obj.NomeApelido = txtNomeApelido.Text;
                obj.NomeNF = txtNomeNF.Text;
                obj.Tipo = cbTipo.getStringValue();
                obj.objClasse = selClasse;
                obj.objSubclasse = selSubclasse;
                obj.objGrupo = selGrupo;
                obj.objFamilia = selFamilia;
                obj.ClasseImposto = selClasseImposto;
                obj.CESTobj = selCEST;
                obj.objMarca = marca;
                obj.Area_Impressao = selArea_Impressao;
                obj.NCM = txtNCM.Text;
                obj.ExibirObsVenda = chkAlertaNoItem.IsChecked.Value;
                obj.Obs = txtObs.Text;


                obj.Codigo_Fabricante1 = txtCodigo_Fabricante1.Text;
                obj.Codigo_Fabricante2 = txtCodigo_Fabricante2.Text;
                obj.Codigo_EAN = txtCodigo_EAN.Text;
                obj.Controlar_Estoque = chkControla_Estoque.IsChecked.Value;
                obj.Fracionado = chkFracionado.IsChecked.Value;
                // A non-fractional product always stores 0 decimal places, whatever the decimals
                // box contains.
                obj.Qtde_Decimal = obj.Fracionado ? txtQtdDecimais.getIntValue() : 0;
                obj.Inativo = chkInativo.IsChecked.Value;
                obj.Bloqueado = chkBloqueado.IsChecked.Value;
                obj.BloqueadoParaVenda = chkBloqueadoParaVenda.IsChecked.Value;
                obj.Complemento = chkComplemento.IsChecked.Value;
                obj.Insumo = chkInsumo.IsChecked.Value;
                obj.Desagregado = chkDesagregado.IsChecked.Value;
                obj.Fabricado = chkFabricado.IsChecked.Value;
                obj.Desagregado = chkDesagregado.IsChecked.Value;
                obj.Adicional = chkAdicional.IsChecked.Value;
                obj.Adicional_Max = txtMaxAdicionais.getIntValue();
                obj.Combinado = chkCombinado.IsChecked.Value;
                obj.Combinado_Qtde_Maxima = txtMaxCombinacoes.getIntValue();
                obj.Combinado_Classificacao = selCombinado_Classificacao;
                obj.SincronizaWeb = chkSincronizaWeb.IsChecked.Value;
                obj.SincronizarNuvemShop = chkSincronizarNuvemShop.IsChecked.Value;
                obj.Variavel = chkVariavel.IsChecked.Value;
                obj.IdMercos = txtIdMercos.DisplayText.toInt();
                obj.IdNuvemShop = txtIdNuvemShop.getIntValue();
                obj.Venda_Por_Preco = chkVendaPreco.IsChecked.Value;
                obj.Compra_Por_Preco = chkCompraPreco.IsChecked.Value;
                obj.Produto_Couvert = chkProdutoCouvert.IsChecked.Value;
                obj.SincronizarIfood = cbSincronizarIfood.getIntValue();
                obj.Comissao_Perc = App.getDecimalTextBox(txtComissao_Perc.DisplayText);
                obj.Comissao_Valor = App.getDecimalTextBox(txtComissao_Valor.DisplayText);
                obj.Exportar_Balanca = chkExportarBalanca.IsChecked.Value;
                obj.ImprimeDataEmbalagem = chkImprimirDataEmbalagem.IsChecked.Value;
                obj.ConfirmarPeso = chkConfirmarPeso.IsChecked.Value;
                obj.PermiteAlterarImposto = chkAlterarImpostos.IsChecked.Value;
                obj.Departamento = txtDepartamento.getIntValue();
                obj.Localizacao = txtLocalizacao.Text;
                obj.Produto_Especifico = cbProdEspecifico.getIntValue();

                obj.CProdANP = txtCodAnp.Text;
                obj.Desc_ANP = txtDesc_ANP.Text;
                obj.pGLP = txtGLP.getDecimalValue();
                obj.pGNn = txtGNn.getDecimalValue();
                obj.pGNi = txtGNi.getDecimalValue();
                obj.vPart = txtValor_Partida.getDecimalValue();
                obj.UFCons = cbUF.getStringValue();
                obj.Indicador_Escala = cbIndicador_Escala.getStringValue();
                obj.CNPJ_Fabricante = txtCNPJ_Fabricante.DisplayText;
                obj.Beneficio_UF = txtCodigo_Beneficio_UF.DisplayText;

                obj.Unidade = selUnidade;

                obj.Peso_Liquido = App.getDecimalTextBox(txtPeso_Liquido.DisplayText);
                obj.Peso_Bruto = App.getDecimalTextBox(txtPeso_Bruto.DisplayText);
                obj.Comprimento = txtComprimento.getDecimalValue();
                obj.Largura = txtLargura.getDecimalValue();
                obj.Altura = txtAltura.getDecimalValue();
                obj.PreCadastro = chkPreCadastro.IsChecked.Value;
                obj.Origem_Mercadoria = cbOrigem.getIntValue();
                obj.Desconto_Maximo_Perc = txtDesconto_Maximo_Perc.getDecimalValue();
                obj.MedAbc = txtMedAbc.Text;
                obj.MedNegPos = txtMedReg.Text;
                obj.MedPrincipioAtivo = txtMedPrincipioAtivo.Text;
                obj.MedCodigoAnvisa = txtMedCodigoAnvisa.Text;
                obj.MedPrecoMaximoConsumidor = txtMedPMC.getDecimalValue();

                obj.xPed = txtxPed.Text;
                obj.nItemPed = txtnItemPed.Text;
                obj.NatRecPisCofins = txtNatRecPisCofins.DisplayText;
                obj.CodigoServico = txtCodigoServico.DisplayText;
                obj.IssCodTributacao = txtCodTributacaoServico.DisplayText;
                obj.IssCnae = txtCnaeServico.DisplayText;
                obj.NomeServico = txtNomeServico.DisplayText;
                obj.AnexoSimplesNacional = cbAnexoSimplesNacional.getIntValue();

                obj.UtilizaKit = chkKit.IsChecked.Value;
                obj.PermiteAlterarKit = chkAlterarKit.IsChecked.Value;

                // When a group box is disabled, an empty Unidades and a factor of 0 are stored, so
                // disabled fields never carry old values into the save.
                obj.Fator_Unidade = grbFatorConversao.IsEnabled ? this.selUnidadeFator : new Unidades();
                obj.Fator = grbFatorConversao.IsEnabled ? txtFator.getDecimalValue() : 0;
                obj.EditarFator = chkEditarFator.IsChecked.Value;
                obj.UnidadeTributavel = grbUnidadeTributavel.IsEnabled ? this.selUnidadeTributavel : new Unidades();
                obj.UnidadeTributavelFator = grbUnidadeTributavel.IsEnabled ? txtFatorTributavel.getDecimalValue() : 0;


                obj.Classificacao_Mercadologica = selClassificacao_Mercadologica;

                // A null selection becomes an empty list, so the save always receives a
                // collection.
                obj.Comissoes = selComissao ?? new List<Produto_Comissao>();

                obj.Tipo_Comissao = cbTipoComissao.getIntValue();

                obj.Utiliza_Mais_De_2_Casas_Decimais = chkCasasDecimais.IsChecked.Value;

                obj.Fornecedores = listFornecedores;
                obj.Validade_Dias = txtValidade_Dias.getIntValue();
                obj.ProdutoImendes.TipoRefeicao = chkTipoRefeicaoImendes.IsChecked.toBool();
                // Without the extra-decimals option, price precision is fixed at 2. For example,
                // an unchecked box with 4 typed in the decimals field still stores 2.
                obj.Preco_Decimal = obj.Utiliza_Mais_De_2_Casas_Decimais ? txtPrecoDecimais.getIntValue() : 2;
                obj.Tipo_Promocao = cbTipoPromocao.getIntValue();

                // Active promotions whose Tipo differs from the chosen promotion type get Status
                // -1. For example, with Tipo_Promocao 1 and active promotions of types 1 and 2,
                // only the type 2 entry is changed. ToList takes a snapshot before the statuses
                // are modified.
                obj.Promocao_OnlyActive.Where(i => !i.Tipo.Equals(obj.Tipo_Promocao)).ToList().ForEach(i => i.Status = -1);

                obj.Precos = precosProdutoObservableCollection.ToList();
                // Validity entries and additional codes are merged into obj by their BLL helpers
                // rather than assigned directly.
                ProdutoValidadeBLL.setValidadeForSaveProduto(obj, itemsValidade); // Validades
                ProdutoCodigoAdicionalBLL.setCodigoAdicionalForSaveProduto(obj, itemsCodigoAdicional);
                #region InformacaoNutricional

                obj.InformacaoNutricional.Porcao = txtPorcao.getIntValue();
                obj.InformacaoNutricional.UnidadePorcao = cbUnidadePorcao.getStringValue();
                obj.InformacaoNutricional.MedidaCaseiraInteira = txtMedidaCaseira.getIntValue();
                obj.InformacaoNutricional.MedidaCaseiraDecimal = cbMedidaCaseiraDecimal.getStringValue();
                obj.InformacaoNutricional.MedidaCaseira = cbMedidaCaseira.getStringValue();
                obj.InformacaoNutricional.ValorCalorico = txtValorCalorico.getIntValue();
                obj.InformacaoNutricional.ValorCaloricoVd = txtValorCaloricoVd.getDecimalValue();
                obj.InformacaoNutricional.Carboidrato = txtCarboidratos.getDecimalValue();
                obj.InformacaoNutricional.CarboidratoVd = txtCarboidratosVd.getDecimalValue();
                obj.InformacaoNutricional.Proteina = txtProteinas.getDecimalValue();
                obj.InformacaoNutricional.ProteinaVd = txtProteinasVd.getDecimalValue();
                obj.InformacaoNutricional.GorduraTotal = txtGordurasTotais.getDecimalValue();
                obj.InformacaoNutricional.GorduraTotalVd = txtGordurasTotaisVd.getDecimalValue();
                obj.InformacaoNutricional.GorduraSaturada = txtGordurasSaturadas.getDecimalValue();
                obj.InformacaoNutricional.GorduraSaturadaVd = txtGordurasSaturadasVd.getDecimalValue();
                obj.InformacaoNutricional.GorduraTrans = txtGordurasTrans.getDecimalValue();
                obj.InformacaoNutricional.GorduraTransVd = txtGordurasTransVd.getDecimalValue();
                obj.InformacaoNutricional.Colesterol = txtColesterol.getIntValue();
                obj.InformacaoNutricional.ColesterolVd = txtColesterolVd.getDecimalValue();
                obj.InformacaoNutricional.Fibra = txtFibra.getDecimalValue();
                obj.InformacaoNutricional.FibraVd = txtFibraVd.getDecimalValue();
                obj.InformacaoNutricional.Calcio = txtCalcio.getDecimalValue();
                obj.InformacaoNutricional.CalcioVd = txtCalcioVd.getDecimalValue();
                obj.InformacaoNutricional.Ferro = txtFerro.getDecimalValue();
                obj.InformacaoNutricional.FerroVd = txtFerroVd.getDecimalValue();
                obj.InformacaoNutricional.Sodio = txtSodio.getDecimalValue();
                obj.InformacaoNutricional.SodioVd = txtSodioVd.getDecimalValue();
                #endregion
                obj.ImpressaoIndividual = chkImpressaoIndividual.IsChecked.Value;
                obj.VendaPorDimensao = cbVendaPorDimensao.getIntValue();
                // For variant products the variant bar item and tab are shown. Each of the three
                // variation combos is read, and an empty TipoVariacao replaces any unselected one.
                // validTipoVariacao runs before the save so that an invalid combination throws
                // into the catch below.
                if (obj.isVariante())
                {
                    bbilVariavel.IsVisible = true;
                    tabVariante.Visibility = Visibility.Visible;
                    obj.TipoVariacao1 = cbTipoVariacao1.toObj<TipoVariacao>() ?? new TipoVariacao();
                    obj.TipoVariacao2 = cbTipoVariacao2.toObj<TipoVariacao>() ?? new TipoVariacao();
                    obj.TipoVariacao3 = cbTipoVariacao3.toObj<TipoVariacao>() ?? new TipoVariacao();
                    ProdutoBLL.validTipoVariacao(obj);
                    loadCbTipoVariacao();
                }

                // If this call throws, none of the form updates below happen, and the status shows
                // the error.
                ProdutoBLL.saveForProdutoUITransaction(obj, config);

                // The Ide and Codigo produced by the save are written back. Code and type are then
                // disabled, because they are fixed once the product exists.
                txtIde.EditValue = obj.Ide;
                txtCodigo.Text = obj.Codigo;
                txtCodigo.IsEnabled = false;
                cbTipo.IsEnabled = false;
                // A registration date in year 1900 is treated as unset and shown blank.
                txtDataCadastro.Text = obj.Data_Cadastro.Year.Equals(1900) ? string.Empty : obj.Data_Cadastro.Date.ToShortDateString();
                bStatus.Content = "Gravado.";
                // Extra options, the grid item and the variant item become visible only after a
                // successful save. The F6 and F7 shortcuts depend on their visibility.
                rpgOutrasOpcoes.IsVisible = true;
                bbilGrade.IsVisible = obj.isGrade();
                bbilVariavel.IsVisible = obj.isVariante();



                if (close)
                {
                    // DialogResult is set only when the window was opened as a dialog that expects
                    // a result.
                    if (closeOnDialog)
                        DialogResult = true;
                    this.Close();
                }

                // Execution continues past Close, so related products with prices are reloaded
                // here in both modes.
                obj.Relacionados = ProdutoBLL.listRelacionadosComPrecos(obj); //Recarregar Precos caso tenha acabado de gravar
                txtDataEdit.EditValue = DateTime.Now.Date.ToShortDateString();
                listProdRelacionados();
                this.rpgPromocoes.IsVisible = this.obj.Promocao_OnlyActive.Any();
            }
            catch (Exception ex)
            {
                // The duplicate-code case is recognised by exact message text. The code is
                // cleared, and the field is re-enabled unless config locks product codes.
                if (ex.Message.Equals("Código principal já cadastrado para outro produto."))
                {
                    txtCodigo.EditValue = string.Empty;
                    this.txtCodigo.IsEnabled = !config.BloquearCodProduto;
                }
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the subclass form modally and takes whatever object the form holds when it closes,
        /// then shows its code and name.
        /// </summary>
        private void newSubClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (SubclasseUI Frm = new SubclasseUI())
                {
                    bool? resp = Frm.ShowDialog();
                    this.selSubclasse = Frm.obj;
                    txtSubclasse.Text = selSubclasse.Codigo.ToString();
                    lblSubclasse__Nome.Label = selSubclasse.Nome;
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Opens the group form modally. A code of 0 or less means nothing was saved there, so the
        /// previous selection is kept.
        /// </summary>
        private void newGrupo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (GrupoUI Frm = new GrupoUI())
                {
                    bool? resp = Frm.ShowDialog();
                    if (Frm.obj.Codigo <= 0) return;
                    this.selGrupo = Frm.obj;
                    txtGrupo.Text = selGrupo.Codigo.ToString();
                    lblGrupo__Nome.Label = selGrupo.Nome;
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Opens the family form modally and takes its object as the new family selection, then
        /// shows its code and name.
        /// </summary>
        private void newFamilia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (FamiliaUI Frm = new FamiliaUI())
                {
                    bool? resp = Frm.ShowDialog();
                    this.selFamilia = Frm.obj;
                    txtFamilia.Text = selFamilia.Codigo.ToString();
                    lblFamilia__Nome.Label = selFamilia.Nome;
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void biCloneNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callClonar();
        }

        /// <summary>
        /// Opens the clone window without blocking, passing the current product's Ide and null as
        /// its second argument.
        /// </summary>
        void callClonar()
        {
            try
            {
                ProdutoUI_Clonar Frm = new ProdutoUI_Clonar(obj.Ide, null);
                Frm.Show();
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Maps keys to actions: F2 saves and closes, F3 saves and stays open, F5 clears the form.
        /// F6 and F7 work only while their ribbon items are visible. With Alt held, WPF reports the
        /// pressed key in SystemKey instead of Key, which is why the Alt shortcuts test SystemKey.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveFormTransaction(true);
            else if (e.Key == Key.F3)
                saveFormTransaction(false);
            else if (e.Key == Key.F5)
                clearForm();
            else if (e.Key.Equals(Key.F6) && rpgOutrasOpcoes.IsVisible)
                callPrintEtiquetas();
            else if (e.Key.Equals(Key.F7) && bbilGrade.IsVisible)
                callGrade();
            else if (e.Key.Equals(Key.F8))
                repricePrecoByCustoPadrao();
            else if (e.Key.Equals(Key.F9))
                openComposicaoPreco();
            else if (e.Key.Equals(Key.F10))
                ajustaMargemPeloPreco();
            else if (e.Key.Equals(Key.F11))
                ajustaPrecoPelaMargem();
            else if (e.Key.Equals(Key.F12))
                callClose();
            else if (e.SystemKey == System.Windows.Input.Key.G && Keyboard.Modifiers == ModifierKeys.Alt)
                callConfiguracao();
            else if (e.SystemKey == System.Windows.Input.Key.H && Keyboard.Modifiers == ModifierKeys.Alt)
                openHistoricoPreco();
            else if (e.SystemKey == System.Windows.Input.Key.N && Keyboard.Modifiers == ModifierKeys.Alt)
                callClonar();
            else if (e.SystemKey.Equals(Key.V) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                callVariavel();
            else if (e.SystemKey.Equals(Key.X) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                callClonarPromocaoSelecionadosTransaction();
            else if (e.SystemKey.Equals(Key.R) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                callClonarPromocaoRelacionadosTransaction();
        }
        /// <summary>
        /// The permission check comes first, so a user without edit rights gets that message before
        /// any field error. Each failure throws ExceptionFP, which saveFormTransaction catches and
        /// shows.
        /// </summary>
        void validForm()
        {
            CommonBLL.valPermissao(Tela.Produto, Tipo.Alterar);
            validFatorConversao();
            if (this.txtComissao_Perc.HasValidationError)
                throw new ExceptionFP("Percentual de comissão inválido.");
            if (this.txtComissao_Valor.HasValidationError)
                throw new ExceptionFP("Valor de comissão inválido.");
            if (txtMaxCombinacoes.HasValidationError)
                throw new ExceptionFP("Maximo de combinações inválido.");
        }
        /// <summary>
        /// Enforces the rules for the conversion factor. A factor above 0 needs a unit, and a
        /// chosen unit needs a non-zero factor. Any positive factor is also rejected when the
        /// product is not fractional or is sold or bought by price. For example, a factor of 12
        /// with no unit fails on the first check. These checks read txtFator whether or not its
        /// group box is enabled.
        /// </summary>
        void validFatorConversao()
        {
            if (txtFator.getDecimalValue().isGreaterThanZero() && selUnidadeFator.Ide.isEmpty())
                throw new ExceptionFP("Unidade de fator de conversão é obrigatória");
            if (txtFator.getDecimalValue().isZero() && selUnidadeFator.Ide.isNotEmpty())
                throw new ExceptionFP("O fator de conversão é obrigatório");
            if (this.chkFracionado.IsChecked.HasValue && !this.chkFracionado.IsChecked.Value && txtFator.getDecimalValue().isGreaterThanZero())
                throw new ExceptionFP("Só é possivel configurar fator de conversão para produtos que aceitem quantidade fracionada");
            if (this.chkVendaPreco.IsChecked.HasValue && this.chkVendaPreco.IsChecked.Value && txtFator.getDecimalValue().isGreaterThanZero())
                throw new ExceptionFP("Não é possivel configurar fator de conversão para produtos vendidos por preço");
            if (this.chkCompraPreco.IsChecked.HasValue && this.chkCompraPreco.IsChecked.Value && txtFator.getDecimalValue().isGreaterThanZero())
                throw new ExceptionFP("Não é possivel configurar fator de conversão para produtos comprados por preço");

        }
        
        /// <summary>
        /// Skipped while the form is being initialised. Otherwise the typed code is trimmed and
        /// used to load a product.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!inicializando)
            {
                txtCodigo.Text = txtCodigo.Text.Trim();

                if (!addExterno)
                {
                    // In normal mode the loaded product always replaces obj and the form is
                    // refilled, even when nothing matches the code.
                    if (!string.IsNullOrEmpty(txtCodigo.Text))
                    {
                        obj = ProdutoBLL.getFullProdutoAndMarcarPrecosComoNaoAlterados(txtCodigo.Text);
                        fillForm();
                    }
                }
                else
                {
                    // In external-add mode obj is replaced only when the lookup returns a product
                    // with a non-empty code. An unknown code therefore keeps the data already in
                    // the form.
                    if (!string.IsNullOrEmpty(txtCodigo.Text))
                    {
                        var temp = ProdutoBLL.getFullProdutoAndMarcarPrecosComoNaoAlterados(txtCodigo.Text);
                        if (!string.IsNullOrEmpty(temp.Codigo))
                        {
                            obj = temp;
                            fillForm();
                        }
                    }
                }
                // If the related-products tab is open and no related items are loaded, they are
                // listed now.
                if (currentTab == tabRelacionados.Name && !(obj.Relacionados.Count() > 0))
                {
                    listProdRelacionados();
                }

            }
        }

        /// <summary>
        /// Fills in the next free code only while the code field is editable, then moves focus to
        /// the name field.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            if (this.txtCodigo.IsEnabled)
            {
                txtCodigo.Text = ProdutoBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveFormTransaction(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveFormTransaction(false);
        }

        /// <summary>
        /// Opens the class form modally. As with groups, a code of 0 or less keeps the previous
        /// selection.
        /// </summary>
        private void newClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClasseUI Frm = new ClasseUI())
                {
                    bool? resp = Frm.ShowDialog();
                    if (Frm.obj.Codigo <= 0) return;
                    this.selClasse = Frm.obj;
                    txtClasse.Text = selClasse.Codigo.ToString();
                    lblClasse__Nome.Label = selClasse.Nome;
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// A class code of 0 is shown as an empty field instead of "0".
        /// </summary>
        void fillClasseImposto()
        {
            txtClasse_Imposto.EditValue = selClasseImposto.Codigo.isZero() ? string.Empty : selClasseImposto.Codigo.ToString();
            lblClasse_Imposto__Nome.Label = selClasseImposto.Nome;
        }

        private void txtClasse_Imposto_LostFocus(object sender, RoutedEventArgs e)
        {
            // Looks up the tax class from the integer typed in the field, then refreshes the code
            // and name shown.
            selClasseImposto = ClasseImpostoBLL.getByCodigo(txtClasse_Imposto.getIntValue());
            fillClasseImposto();
        }

        /// <summary>
        /// Opens the tax class search with an initial filter. Whatever selectedObject holds when
        /// the dialog closes becomes the selection, whatever the dialog result.
        /// </summary>
        void callSearchClasseImposto(string start_filtro)
        {
            try
            {
                using (ClasseImpostoSearchUI Frm = new ClasseImpostoSearchUI(start_filtro))
                {
                    bool? resp = Frm.ShowDialog();
                    this.selClasseImposto = Frm.selectedObject;
                    fillClasseImposto();
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }
    }
}
