// The stock report filter window, opened by RelatorioController and Produto_View; it passes the parameters that EstoqueRelUIResult accepts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Collections;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity.Reports.Enums;
using MibeVio.Comercial.RelatorioUIs;
using Util.Collections;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public partial class EstoqueRelUI : DevExpress.Xpf.Core.ThemedWindow
    {
        // Values of RelEstoqueParameter.ORDEM_REL_ESTOQUE and RelModeloP7Parameter.ORDEM, which share their numbers.
        private readonly List<ItemCombobox> ordemEstoque = new List<ItemCombobox>() { new ItemCombobox() { Text = "Qtde", Value = "1" },
                                                                                     new ItemCombobox() { Text = "Código", Value = "2" },
                                                                                     new ItemCombobox() { Text = "Nome", Value = "3" } };
        // Values of RelEstoqueParameter.ORDEM_REL_PRODUTO_VENCER.
        private readonly List<ItemCombobox> ordemVencer = new List<ItemCombobox>() { new ItemCombobox() { Text = "Validade", Value = "1" },
                                                                                    new ItemCombobox() { Text = "Código", Value = "2" },
                                                                                    new ItemCombobox() { Text = "Nome", Value = "3" } };
        // Values of RelEstoqueNcmInvalidoParameter.ORDEM_REL_PRODUTO_NCM_INVALIDO.
        private readonly List<ItemCombobox> ordemNcm = new List<ItemCombobox>() { new ItemCombobox() { Text = "Código", Value = "1" },
                                                                                 new ItemCombobox() { Text = "Nome", Value = "2" } };

        /// <summary>
        /// codigoRelatorio defaults to 0 and is passed on to RelatorioFiltro.abrir together with
        /// cbTipo.
        /// </summary>
        public EstoqueRelUI(int codigoRelatorio = 0)
        {
            InitializeComponent();
            // Runs before fillTipoRel at the end of the constructor, which reads cbTipo's value to
            // decide which fields to show.
            RelatorioFiltro.abrir(cbTipo, Tela.Relatorio_Estoque, MenuModuloSub.ESTOQUE_INVENTARIO, codigoRelatorio);
            // Cost tables are listed only to users allowed to see cost prices.
            List<TabelaPreco> tabelas = TabelaPrecoBLL.listAll(CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVerPrecoDeCustoProduto));
            // Both table combos share one list instance, so the second table is chosen from the
            // same cost-filtered tables as the first.
            cbTabela.ItemsSource = tabelas;
            cbTabela2.ItemsSource = tabelas;
            cbShortcutData.fillShortcutData();
            // Both branch pickers start at the logged-in branch. The single-branch reports pass
            // the branch check without a pick, and the per-branch range starts and ends at that
            // branch.
            fcFilial.Filial = Login.get.copyFilial;
            fcFilialFinal.Filial = Login.get.copyFilial;
            // Applies visibility for the type selected at opening; cbTipo_SelectedIndexChanged
            // repeats it on every later change.
            fillTipoRel();
            cbTipo.Focus();
        }

        /// <summary>
        /// The shortcut writes into txtDataIN and txtDataFN, the period that only the expiry report
        /// reads.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) => cbShortcutData.setDataEdits(txtDataIN, txtDataFN);

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>
        /// Collapsed rather than Hidden, so a hidden group leaves no empty space in the layout.
        /// </summary>
        private static Visibility show(bool visible) => visible ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>Shows only the fields that the chosen report's list reads, and the orders it knows.</summary>
        private void fillTipoRel()
        {
            int tipo = cbTipo.getIntValue();
            // Each flag matches one report code. When the type matches none, for example while
            // nothing is selected, every flag is false: only the branch and options stay visible,
            // and the order combo gets ordemEstoque.
            bool p7 = tipo.Equals(MenuReportItem.EstoqueModeloP7.Codigo), vencer = tipo.Equals(MenuReportItem.EstoqueProdutoVencer.Codigo),
                 ncm = tipo.Equals(MenuReportItem.EstoqueProdutoNCMInvalido.Codigo), porFilial = tipo.Equals(MenuReportItem.EstoqueInventarioPorFilial.Codigo),
                 duasTabelas = tipo.Equals(MenuReportItem.EstoqueInventarioComDuasTabelas.Codigo), comprar = tipo.Equals(MenuReportItem.EstoqueProdutoComprar.Codigo),
                 inventario = tipo.Equals(MenuReportItem.EstoqueInventario.Codigo);

            llyFilial.Visibility = show(!ncm);
            llyFilialFinal.Visibility = show(porFilial);
            llyTabela.Visibility = show(inventario || duasTabelas || comprar || p7);
            llyTabela2.Visibility = show(duasTabelas);
            lliAtalho.Visibility = llyData.Visibility = show(vencer);
            llyDataUnica.Visibility = show(p7 || ncm);
            llyOpcoes.Visibility = show(!ncm);
            // The purchase report's parameter never sets Zerado in makeParameter, so the
            // zeroed-stock option is hidden for it.
            chkZerados.Visibility = show(!comprar);
            chkNegativos.Visibility = show(p7);

            // The NCM test comes first, then expiry. The per-branch report gets null, which hides
            // the order group; makeParameter never reads cbOrdem for that report.
            List<ItemCombobox> ordem = ncm ? ordemNcm : vencer ? ordemVencer : porFilial ? null : ordemEstoque;
            llyOrdem.Visibility = show(ordem != null);
            cbOrdem.ItemsSource = ordem;
            // Preselects the first order, so an untouched combo sends 1, for example "Qtde" for
            // ordemEstoque.
            cbOrdem.SelectedItem = ordem?.FirstOrDefault();
        }

        private static TabelaPreco tabelaObrigatoria(ComboBoxEdit cb)
        {
            // No selection becomes a new TabelaPreco, so an empty combo fails the Ide check with
            // the same message as a table without an Ide.
            TabelaPreco tabela = cb.SelectedItem as TabelaPreco ?? new TabelaPreco();
            if (tabela.Ide.isEmpty()) throw new ExceptionFP("Tabela de preço é obrigatória.");
            return tabela;
        }

        private static DateTime dataObrigatoria(DateEdit txt, string mensagem)
        {
            // A date left at its default value counts as not filled in.
            if (txt.getDateTimeValue().isDefaultDate()) throw new ExceptionFP(mensagem);
            return txt.getDateTimeValue();
        }

        /// <summary>
        /// The chosen report's parameter. The classification, supplier, quantity and registration filters are left
        /// empty, which lists every product. None of these parameters carries a ReportBase, so the window checks its own fields.
        /// </summary>
        private ParameterReportBase makeParameter()
        {
            int tipo = cbTipo.getIntValue();

            // The NCM report is built before the branch check, because it takes only a date and an
            // order.
            if (tipo.Equals(MenuReportItem.EstoqueProdutoNCMInvalido.Codigo))
                return new RelEstoqueNcmInvalidoParameter(dataObrigatoria(txtData, "Data é obrigatória."))
                {
                    OrderByNCMInvalido = (RelEstoqueNcmInvalidoParameter.ORDEM_REL_PRODUTO_NCM_INVALIDO)cbOrdem.getIntValue()
                };

            // Every report after the NCM one requires a branch.
            if (fcFilial.Filial.Codigo.isZero()) throw new ExceptionFP("Filial é obrigatória.");
            bool inativo = chkInativos.IsChecked == true;
            bool omitirZerados = chkZerados.IsChecked == true;

            // P7 receives !inativo as its last argument, while the other constructors take inativo
            // unchanged.
            if (tipo.Equals(MenuReportItem.EstoqueModeloP7.Codigo))
                return new RelModeloP7Parameter(fcFilial.Filial, dataObrigatoria(txtData, "Data é obrigatória."), tabelaObrigatoria(cbTabela), new List<ClasseImposto>(),
                    chkNegativos.IsChecked == true, omitirZerados, cbOrdem.getIntValue(), !inativo);

            if (tipo.Equals(MenuReportItem.EstoqueInventarioPorFilial.Codigo))
            {
                // The per-branch report checks both ends of the branch range, and sets no order
                // because its order group is hidden.
                if (fcFilialFinal.Filial.Codigo.isZero()) throw new ExceptionFP("Filial final é obrigatória.");
                return new RelEstoqueInventarioPorFilialParameter(fcFilial.Filial, new ClassificacaoCollection(), inativo, new Classificacao_Mercadologica())
                {
                    FilialFinal = fcFilialFinal.Filial,
                    Zerado = omitirZerados
                };
            }

            if (tipo.Equals(MenuReportItem.EstoqueProdutoVencer.Codigo))
                return new RelEstoqueProdutoVencerParameter(fcFilial.Filial, new ClassificacaoCollection(), inativo, new Classificacao_Mercadologica())
                {
                    // The expiry list reads its validity period from DataSemVenda.
                    DataSemVenda = new DateRange(dataObrigatoria(txtDataIN, "Data inicial é obrigatória."), dataObrigatoria(txtDataFN, "Data final é obrigatória.")),
                    Zerado = omitirZerados,
                    OrderByProdutoVencer = (RelEstoqueParameter.ORDEM_REL_PRODUTO_VENCER)cbOrdem.getIntValue()
                };

            RelEstoqueParameter parameter;
            // The purchase, two-table and inventory reports fall through to the shared table and
            // order assignments below.
            if (tipo.Equals(MenuReportItem.EstoqueProdutoComprar.Codigo))
                parameter = new RelEstoqueProdutoComprarParameter(fcFilial.Filial, new ClassificacaoCollection(), inativo, new Classificacao_Mercadologica());
            else if (tipo.Equals(MenuReportItem.EstoqueInventarioComDuasTabelas.Codigo))
                parameter = new RelEstoqueInventarioDuasTabelasParameter(fcFilial.Filial, new ClassificacaoCollection(), inativo, new Classificacao_Mercadologica())
                {
                    TabelaPreco2 = tabelaObrigatoria(cbTabela2),
                    Zerado = omitirZerados
                };
            else if (tipo.Equals(MenuReportItem.EstoqueInventario.Codigo))
                parameter = new RelEstoqueInventarioParameter(fcFilial.Filial, new ClassificacaoCollection(), inativo, new Classificacao_Mercadologica())
                {
                    Zerado = omitirZerados
                };
            else
                throw new ExceptionFP("Selecione o tipo do relatório.");

            // For the two-table report, cbTabela2 is checked before cbTabela. When both are empty,
            // the second table's error is the one shown.
            parameter.TabelaPreco = tabelaObrigatoria(cbTabela);
            // The order value from ordemEstoque, 1 to 3, is cast directly to ORDEM_REL_ESTOQUE.
            parameter.OrderBy = (RelEstoqueParameter.ORDEM_REL_ESTOQUE)cbOrdem.getIntValue();
            return parameter;
        }

        /// <summary>The status bar text; FilialComponent reports its lookup errors here through callWithParameter("setStatus").</summary>
        public void setStatus(string status = "") => bStatus.Content = status;

        /// <summary>
        /// makeParameter is passed as a delegate. With validar set to false, the only field checks
        /// are the ExceptionFP throws inside it.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e) => RelatorioFiltro.imprimir(bStatus, makeParameter, p => new EstoqueRelUIResult(p), validar: false);

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();
    }
}
