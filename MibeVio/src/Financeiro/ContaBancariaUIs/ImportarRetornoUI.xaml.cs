/*
 * Imports a CNAB bank return file, matches each returned boleto to a stored receivable, and
 * settles the matched receivables against a chosen caixa and bank account. Choosing a file runs
 * clearForm, then readArquivo, then proccessArquivo, then fillGrids. Together they fill the shared
 * lists that the grids and totals read. The import button or F2 runs callImportar, which validates
 * and then calls quitarBoletos. That call writes the settlement through a single UnitOfWork and
 * closes the window on commit. Only receivables found with situation "A" enter finBoletos, so only
 * those are settled.
 */
using BLL;
using BLL.Cnab;
using DAL.Repositorys;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Cnab;
using MibeVio.Financeiro.CaixaUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaBancariaUIs
{
    /// <summary>
    /// Interaction logic for ImportarRetornoUI.xaml
    /// </summary>
    public partial class ImportarRetornoUI : ThemedWindow
    {
        /// <summary>
        /// Starts as an empty instance rather than null, so fillContaCorrente and validForm can
        /// read its members before any account is chosen.
        /// </summary>
        private ContaBancaria selConta_Corrente = new ContaBancaria();
        private Caixa selCaixa = new Caixa();

        /// <summary>
        /// Every record parsed from the file; lblEncontrados and the received total count against
        /// this list.
        /// </summary>
        private List<CnabRetorno> boletos = new List<CnabRetorno>();

        /// <summary>
        /// A record found in the database lands in exactly one of processed or divergent; a record
        /// not found lands in boletosNaoEncontrados.
        /// </summary>
        private List<CnabRetorno> boletosProcessados = new List<CnabRetorno>();
        private List<CnabRetorno> boletosNaoEncontrados = new List<CnabRetorno>();
        private List<CnabRetorno> boletosDivergentes = new List<CnabRetorno>();


        /// <summary>
        /// Receivables to be settled, already changed in memory by proccessArquivo. Divergent
        /// records are included too, as long as their receivable was open.
        /// </summary>
        private List<Financeiro_Conta> finBoletos = new List<Financeiro_Conta>();

        public ImportarRetornoUI()
        {
            InitializeComponent();

            // The permission check runs before the access is logged and before the form is filled.
            CommonBLL.valPermissao(Tela.Importar_Cnab);
            LogBLL.save(default(Tipo), Tela.Importar_Cnab.logAcessou(), Tela.Importar_Cnab);

            // Needs the controls created by InitializeComponent, since it writes to the text boxes
            // and grids.
            clearForm();
        }

        /// <summary>
        /// Resets every selection and list and redraws the form. It runs at startup, after an
        /// import, and before a newly chosen file is read, so results from two files never mix.
        /// </summary>
        private void clearForm()
        {
            selConta_Corrente = new ContaBancaria();
            selCaixa = new Caixa();

            boletos = new List<CnabRetorno>();

            boletosProcessados = new List<CnabRetorno>();
            boletosNaoEncontrados = new List<CnabRetorno>();
            boletosDivergentes = new List<CnabRetorno>();


            finBoletos = new List<Financeiro_Conta>();
            
            txtArquivo.EditValue = string.Empty;
            fillContaCorrente();
            fillCaixa();
            fillGrids();
        }

        private void DXRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            txtArquivo.Focus();
        }

        private void biImportar_ItemClick(object sender, RoutedEventArgs e)
        {
            callImportar();
        }

        private void callImportar()
        {
            // The status bar is cleared first, so a message left on it comes from this attempt.
            bStatus.Content = string.Empty;
            try
            {
                // Validation runs before the empty check, so a missing caixa or account is
                // reported ahead of "Nenhum boleto a quitar".
                validForm();
                if (finBoletos.Any())
                    quitarBoletos();
                else
                    throw new Exception("Nenhum boleto a quitar");

                // quitarBoletos catches its own errors, so this also runs after a rolled-back
                // import and discards the loaded file. The status message survives because
                // clearForm does not touch bStatus.
                clearForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnLocalizar_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "Arquivo de Retorno (*.txt,*.ret)|*.txt; *.ret|Todos Arquivos (*.*)|*.*";
            // FilterIndex is 1-based, so the .txt/.ret filter is preselected.
            dialog.FilterIndex = 1;

            if (dialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
            {
                // Must come before setting the path, because clearForm blanks txtArquivo.
                clearForm();
                txtArquivo.EditValue = dialog.FileName;
                readArquivo();
            }
        }

        private void txtContaCorrente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Down arrow opens the search dialog, using the typed text as its starting filter.
            if (e.Key.Equals(Key.Down))
                callSearchContaCorrente(txtContaCorrente.getStringValue());
        }

        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Looks up the typed code; fillContaCorrente then rewrites the box with the stored
            // code and name.
            selConta_Corrente = ContaBancariaBLL.get(txtContaCorrente.getIntValue());
            fillContaCorrente();
        }

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrente(txtContaCorrente.getStringValue());
        }

        private void callSearchContaCorrente(string start_filtro)
        {
            using (ContaBancariaUISearch formSerach = new ContaBancariaUISearch(start_filtro))
            {
                formSerach.ShowDialog();
                selConta_Corrente = formSerach.selectedObject;
                fillContaCorrente();
            }
        }

        private void fillContaCorrente()
        {
            // emptyIfZero shows a blank box instead of 0 while no account is selected.
            txtContaCorrente.EditValue = selConta_Corrente.Codigo.emptyIfZero();
            lblContaCorrente__Nome.Label = selConta_Corrente.Nome;
        }



        private void fillCaixa()
        {
            txtCaixa.EditValue = selCaixa.Codigo.emptyIfZero();
            lblCaixa__Nome.Label = selCaixa.Nome;
        }
        private void callSearchCaixa(string start_filtro)
        {
            using (Financeiro.CaixaUIs.CaixaUI_Search formSerach = new Financeiro.CaixaUIs.CaixaUI_Search(start_filtro))
            {
                formSerach.ShowDialog();
                selCaixa = formSerach.selectedObject;
                // Same effect as fillCaixa, written inline.
                txtCaixa.EditValue = selCaixa.Codigo.emptyIfZero();
                lblCaixa__Nome.Label = selCaixa.Nome;
            }
        }
        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCaixa(txtCaixa.getStringValue());
        }

        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            selCaixa = CaixaBLL.get(txtCaixa.getIntValue());
            fillCaixa();
        }
        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.getStringValue());
        }


        private void validForm()
        {
            // Caixa is checked by its code and the account by its Ide. Both checks throw
            // ExceptionFP, which callers show in the status bar.
            if (selCaixa.Codigo.isZero())
                throw new ExceptionFP("Caixa é obrigatório");

            if (selConta_Corrente.Ide.isEmpty())
                throw new ExceptionFP("Conta corrente é obrigatória");
        }

        private void readArquivo()
        {
            try
            {
                // The file is parsed by path; an empty result leaves the form unchanged apart from
                // the path.
                boletos = CnabRetornoBLL.processarRetornoCnab(txtArquivo.getStringValue());

                if (boletos.Any())
                {
                    // The account is taken from the first record's agency and account number,
                    // replacing any manual choice. The whole file is assumed to belong to one
                    // account.
                    selConta_Corrente = ContaBancariaBLL.get(boletos[0].CodAgenciaBeneficiario.ToString(), boletos[0].ContaCorrenteBeneficiario.ToString());
                    fillContaCorrente();
                    proccessArquivo();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void proccessArquivo()
        {
            try
            {
                if (boletos.Any())
                {
                    ContaBancaria contaCorrente = new ContaBancaria();
                    ContaBancariaCarteira carteira = new ContaBancariaCarteira();
                    Financeiro_Conta boleto = new Financeiro_Conta();

                    contaCorrente = ContaBancariaBLL.get(boletos[0].CodAgenciaBeneficiario.ToString(), boletos[0].ContaCorrenteBeneficiario.ToString());
                    // The wallet is resolved once, from the first record's cedente code, carteira
                    // and transmission code. Every record is then searched only in that wallet.
                    carteira = ContaBancariaCarteiraBLL.get(
                               contaCorrente.Ide,
                               boletos[0].CodCedenteBeneficiario.ToString(),
                               boletos[0].CodCarteira,
                               boletos[0].CodTransmissao
                    );

                    // Throwing here skips the loop and fillGrids, so the grids keep the empty
                    // lists set by clearForm.
                    if (carteira.Ide.isEmpty())
                        throw new ExceptionFP("Carteira não encontrada");

                    foreach (var cnab in boletos)
                    {
                        // A receivable is matched by wallet Ide and nosso número.
                        boleto = Financeiro_ContaBLL.getByBoleto(carteira.Ide, cnab.NossoNumero.ToString());
                        if (boleto.Ide.isNotEmpty())
                        {
                            cnab.NomeSacador = boleto.Cliente__Nome;
                            // The file's title value is overwritten with the stored receivable's
                            // value, so the comparison below uses the database amount.
                            cnab.ValTituloMoedaCorrente = boleto.Valor;
                            cnab.FinanceiroConta__Situacao = boleto.Situacao;

                            // Example: stored value 100.00 with discount 5.00 gives 95.00. A
                            // credit of 95.00 counts as processed, while 94.90 counts as
                            // divergent.
                            if (cnab.getValorCreditadoConta >= (cnab.ValTituloMoedaCorrente - cnab.ValDesconto))
                                boletosProcessados.Add(cnab);
                            else
                                boletosDivergentes.Add(cnab);

                            // Only "A" is treated as open. For any other situation the record
                            // still stays in its grid but is not settled. Each such record
                            // overwrites the message, so only the last one shows.
                            if (!boleto.Situacao.Equals("A"))
                                bStatus.Content = $"A conta do cliente {boleto.Cliente.Codigo} com vencimento em {boleto.Vencimento.ToShortDateString()} e valor R$ {boleto.Valor.ToString("n")} consta como baixada";
                            else
                            {
                                // These changes stay in memory until quitarBoletos persists them.
                                boleto.Tipo_Recebimento = Financeiro_Conta.TIPO.Boleto.toStringDescription();
                                boleto.Situacao = Financeiro_Conta.SITUACAO.Baixada.toStringDescription();
                                boleto.Caixa = selCaixa;
                                boleto.Quitacao = cnab.DataQuitacaoTitulo;

                                boleto.Quitacao_Original = cnab.DataQuitacaoTitulo;
                                boleto.Desconto = cnab.getDesconto;
                                boleto.Multa = cnab.ValJurosMora;
                                boleto.Juros = cnab.ValJurosAtraso;
                                boleto.Valor_Final = cnab.ValTotalCalculado;
                                // The amount actually credited becomes the settled value, and
                                // these sums make up the caixa entry total.
                                boleto.Valor_Quitado = cnab.getValorCreditadoConta;


                                finBoletos.Add(boleto);
                            }
                        }
                        else
                            boletosNaoEncontrados.Add(cnab);
                    }
                    // Runs once after the loop, so the counts and totals cover every record.
                    fillGrids();
                }
            }
            catch (Exception j)
            {
                bStatus.Content = j.getExceptionMessage();
            }
        }
        private void fillGrids()
        {
            try
            {
                gridProcessados.ItemsSource = boletosProcessados;
                gridProcessados.RefreshData();
                tbhProcessados.Header = "Processados (" + boletosProcessados.Count.ToString() + ")";

                gridNaoEncontrados.ItemsSource = boletosNaoEncontrados;
                gridNaoEncontrados.RefreshData();
                // The not-found and divergent tabs are hidden while empty, while the processed tab
                // is always shown.
                tbhNaoEncontados.Visibility = boletosNaoEncontrados.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                tbhNaoEncontados.Header = "Não Encontrados (" + boletosNaoEncontrados.Count.ToString() + ")";

                gridDivergencias.ItemsSource = boletosDivergentes;
                gridDivergencias.RefreshData();
                tbhDivergencias.Visibility = boletosDivergentes.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                tbhDivergencias.Header = "Divergências (" + boletosDivergentes.Count.ToString() + ")";

                // Example: 8 processed and 2 divergent out of 12 records gives "010/012".
                lblEncontrados.Content = ((boletosProcessados.Count() + boletosDivergentes.Count()).ToString("000") + "/" + boletos.Count().ToString("000"));
                lblTotalAba.Label = boletosProcessados.Sum(i => i.getValorCreditadoConta).ToString("n2");
                // Sums credits across all three lists, so it equals the credited total of the
                // records placed in the grids.
                lblTotalRecebido.Label = (boletosProcessados.Sum(i => i.getValorCreditadoConta) + boletosNaoEncontrados.Sum(i => i.getValorCreditadoConta) + boletosDivergentes.Sum(i => i.getValorCreditadoConta)).ToString("n2");
                // Counts only the open receivables queued for settlement, so it can be lower than
                // the received total.
                lblTotalConta.Label = finBoletos.Sum(i => i.Valor_Quitado).ToString("n2");
            }
            catch (Exception u)
            {
                bStatus.Content = u.getExceptionMessage();
            }
        }

        private void quitarBoletos()
        {
            try
            {
                // The outer catch covers the splash screen, validation and setup; the inner one
                // covers the transaction and its rollback.
                try
                {
                    DXSplashScreen.Show<SplashScreen_View>();
                    DXSplashScreen.SetState($"Verificando contas...");
                    bStatus.Content = string.Empty;

                    // Validation is repeated here because quitarBoletos must not write without a
                    // caixa and an account.
                    validForm();

                    decimal ValorCaixa = finBoletos.Sum(i => i.Valor_Quitado);
                    // callImportar only gets here with finBoletos non-empty, so this is the first
                    // receivable's settlement date in list order.
                    DateTime dtPrimeiraContaVencimento = finBoletos.Select(i => i.Quitacao).FirstOrDefault();

                    Financeiro_Caixa mvCaixa = new Financeiro_Caixa();
                    mvCaixa.Ide = Guid.NewGuid();
                    mvCaixa.Filial = Login.get.copyFilial;
                    mvCaixa.Caixa = selCaixa;
                    mvCaixa.Usuario_Caixa = Login.get.copyUser;
                    mvCaixa.Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Entrada.toStringDescription();
                    mvCaixa.Outros = ValorCaixa;
                    mvCaixa.Data = DateTime.Now;
                    mvCaixa.Descricao = "Recebimento de boletos";
                    mvCaixa.Data_Alteracao = DateTime.Now;
                    // Links the caixa entry and the receivables in both directions: the entry
                    // lists their Ides, and each receivable's Ide_Destino points back to the
                    // entry.
                    mvCaixa.Financeiro_Conta__Pais.AddRange(finBoletos.Select(x => x.Ide).ToList());
                    finBoletos.ForEach(i => i.Ide_Destino = mvCaixa.Ide);


                    UnitOfWork unitOfWork = null;
                    try
                    {
                        unitOfWork = new UnitOfWork();
                        unitOfWork.BeginTransaction();

                        DXSplashScreen.SetState($"Gerando recebimentos...");
                        // One single-line receivable movement for the whole batch, carrying the
                        // total and the first date.
                        Movimento_Financeiro mvManutFin = new Movimento_Financeiro()
                        {
                            Filial = Login.get.Filial.Codigo,
                            Tipo = Movimento_Financeiro.TIPO.A__RECEBER.toStringDescription(),
                            Linha = 1,
                            Total_Linhas = 1,
                            Vencimento = dtPrimeiraContaVencimento,
                            Valor = ValorCaixa,
                            Conta_Corrente = selConta_Corrente
                        };

                        Cli_For cliente = new Cli_For();
                        // The customer is passed only when all receivables share one customer
                        // code; otherwise an empty Cli_For goes in.
                        if (finBoletos.All(x => x.Cliente.Codigo.Equals(finBoletos.First().Cliente.Codigo)))
                            cliente = finBoletos.First().Cliente;

                        PlanoConta1 planoConta = new PlanoConta1();
                        // The same rule applies to the chart-of-accounts entry: it is passed only
                        // when shared by all receivables.
                        if (finBoletos.All(x => x.Plano_Conta.Codigo.Equals(finBoletos.First().Plano_Conta.Codigo)))
                            planoConta = finBoletos.First().Plano_Conta;

                        // mvCaixa is passed by ref, so old_setMovCaixa below saves whatever
                        // instance this call leaves in it.
                        Financeiro_ContaBLL.old_efetivarManutencao_Conta(
                            mvManutFin,
                            ref mvCaixa,
                            cliente,
                            planoConta,
                            DateTime.Now,
                            Financeiro_Conta.TIPO_BOLETO.Normal.toStringDescription(),
                            false,
                            finBoletos,
                            unitOfWork
                        );
                        DXSplashScreen.SetState($"Gravando caixa...");
                        Financeiro_CaixaBLL.old_setMovCaixa(mvCaixa, unitOfWork);

                        // Each receivable is settled inside the same transaction, after the
                        // movement and the caixa entry are written.
                        foreach (var boleto in finBoletos)
                        {
                            DXSplashScreen.SetState($"Baixando conta " + boleto.Ide.ToString());
                            Financeiro_ContaBLL.old_baixarContas(boleto, unitOfWork);
                        }

                        // Nothing is committed until every step succeeds; a failure before this
                        // point rolls back the whole batch.
                        unitOfWork.CommitAndSave();
                        Close();
                    }
                    catch (Exception ex)
                    {
                        bStatus.Content = ex.getExceptionMessage();
                        // The null check covers a failure inside the UnitOfWork constructor
                        // itself.
                        if (unitOfWork != null)
                            unitOfWork.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
            finally
            {
                // Runs on success and on failure, so the splash never stays open after an error.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private void tabRecebimento_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            try
            {
                // Skips the first selection, whose old index is negative, so the labels written by
                // fillGrids are not touched at startup.
                if (e.OldSelectedIndex.isGreaterThanEqualToZero())
                {
                    // Indexes 0, 1 and 2 are the processed, not-found and divergent tabs, and each
                    // shows the credited sum of its own list.
                    if (e.NewSelectedIndex.Equals(0))
                    {
                        lblTotalCaption.Label = "Total Processados";
                        lblTotalAba.Label = boletosProcessados.Sum(i => i.getValorCreditadoConta).ToString("n2");
                    }

                    if (e.NewSelectedIndex.Equals(1))
                    {
                        lblTotalCaption.Label = "Total não Encontrados";
                        lblTotalAba.Label = boletosNaoEncontrados.Sum(i => i.getValorCreditadoConta).ToString("n2");
                    }

                    if (e.NewSelectedIndex.Equals(2))
                    {
                        lblTotalCaption.Label = "Total Divergentes";
                        lblTotalAba.Label = boletosDivergentes.Sum(i => i.getValorCreditadoConta).ToString("n2");
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 is a keyboard shortcut for the same import path as the ribbon button.
            if (e.Key.Equals(Key.F2))
                callImportar();
        }
    }
}
