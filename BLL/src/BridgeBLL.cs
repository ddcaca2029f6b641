/*
 * Copies master tables from the bridge server into the local station database and sends locally
 * created records back, reporting progress through a BackgroundWorker. runSyncBridge walks a list
 * of dates and, for each one, calls downloadTabelas, uploadTabelas and the stock sync, or only the
 * chosen tables. Most table methods switch the shared Connection.Instance between server and
 * local, read rows, save them one at a time, and log either success or the key of the failing row.
 * All state is static and shared: step numbers the log lines, SKIP and TAKE drive paging, totalReg
 * holds the last unpaged count, and logHistory and errorHistory collect messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Entity;
using Entity.Configs;
using Util;
using Util.Extensions;
using Util.Exceptions;

namespace BLL
{
	/// <summary>
	/// Every member is static, so all callers share step, SKIP, totalReg, worker and both logs. Two
	/// sync runs in the same process at the same time would mix their paging offsets and their
	/// messages.
	/// </summary>
	public class BridgeBLL
	{
		#region Variáveis Estáticas
		/// <summary>
		/// Progress text shown to the user. Each table adds a start line and then a success or
		/// error line, all prefixed with the current step. runSyncBridge searches it for the word
		/// Erro and empties it after each pass for a past day.
		/// </summary>
		public static String logHistory = String.Empty;
		/// <summary>
		/// Failure text only. Every table's catch block appends to it, and nothing in this class
		/// ever empties it. runSyncBridge ends the run after any date pass that leaves it
		/// non-empty, so text left over from an earlier run ends the next run after its first pass.
		/// </summary>
		public static String errorHistory = String.Empty;
		/// <summary>
		/// Row count of the last table read without paging, and the running count in
		/// upTransferencias. Each unpaged table overwrites it before its own success line reads it,
		/// so the value belongs only to the table that ran last.
		/// </summary>
		public static Int32 totalReg = 0;
		/// <summary>
		/// Log line number. No table method changes it. Only runSyncBridge, downloadTabelas,
		/// downloadProdutos and uploadTabelas increment it between tables, so every line one table
		/// writes, start, success or error, carries the same number.
		/// </summary>
		public static Int32 step = 0;
		/// <summary>
		/// Page size for every paged read. The page count is the row count divided by TAKE, rounded
		/// up: with 500, a count of 501 gives 2 pages and 499 gives 1. SKIP grows by this amount
		/// once per page.
		/// </summary>
		public static Int32 TAKE = 500;
		/// <summary>
		/// Offset of the next page, shared by every paged method. Each paged method sets it to 0
		/// through resetValues and adds TAKE once per page. The list calls that read a page take no
		/// offset argument of their own.
		/// </summary>
		public static Int32 SKIP = 0;
		/// <summary>
		/// Read once, when the class is first used, and reused by validOpenBridge to find this
		/// machine's activation record on the server.
		/// </summary>
		private static String macAtual = Util.Tool.getMACAdderess();
		/// <summary>
		/// Date window of the current pass. runSyncBridge sets it for each date, and syncFirstLogin
		/// sets it to the default date. countProdutos and both log-message helpers read it.
		/// </summary>
		public static Util.Collections.DateRange DateRangeToSync;
		/// <summary>
		/// Worker that every table method reports progress through, set at the start of
		/// runSyncBridge. Each table method calls ReportProgress on it in its finally block, so it
		/// must be set before any table method is called on its own.
		/// </summary>
		public static BackgroundWorker worker;
		#endregion

		/// <summary>
		/// Runs one sync pass per date from Tool.getDateRangeforSyncBridgeModules. Each pass
		/// downloads the selected tables, uploads local records when the date is not the default
		/// date, and reports progress through the worker. The method returns early on cancellation
		/// or once any table has written to errorHistory. The remaining dates are then not
		/// processed.
		/// </summary>
		public static void runSyncBridge(BackgroundWorker workerBridge, DateTime initialDateToSync)
		{
            // Copied to the static field because the table methods take no parameters. They reach
            // the worker only through this field.
            worker = workerBridge;
            // The step counter is captured once so that every date pass restarts numbering from
            // the same value. The log lines of each day then carry matching step numbers.
            Int32 stepTemp = step;
            // If the worker is cancelled between dates, the loop returns before touching the next
            // day. Tables already written for earlier dates stay written.
            foreach (DateTime syncDate in Tool.getDateRangeforSyncBridgeModules(initialDateToSync))
            {
                if (workerBridge.CancellationPending)
                    return;

                // Worked example: with step at 5 on entry, each pass resets it to 5, writes its
                // start line as 6 and its download header as 7. Every day's log therefore uses the
                // same numbers.
                step = stepTemp;
                // DateRangeToSync is static and is read by the count and list calls of the product
                // sync. It must be set before any table of this pass is touched.
                DateRangeToSync = Tool.setDateRange(syncDate);

                step++;
                // getMensagemInicioSincronia reads DateRangeToSync, which is why the assignment
                // above must come first. A default start date yields the all-records wording
                // instead of a day.
                logHistory += step + getMensagemInicioSincronia();
                // ReportProgress raises the worker's ProgressChanged event and throws if
                // WorkerReportsProgress is off, so the caller has to create the worker with
                // progress reporting enabled. The value 10 is a constant tick, not a computed
                // share of the work.
                workerBridge.ReportProgress(10);

                step++;
                logHistory += String.Format("{0}{1}{2}", step, "> Download das tabelas...", Environment.NewLine);
                worker.ReportProgress(10);
                // worker and workerBridge are the same object after the assignment above, so this
                // pass reports progress twice here.
                workerBridge.ReportProgress(10);

				/* Todas tabelas / Tabelas específicas */
				if ((Entity.Login.get.Bridge.TabelaSyncBridge & Bridge_Config.TabelaBridge.Todas.toInt()).isGreaterThanZero())
				{
					// TabelaSyncBridge is a bit set. A non-zero AND with the Todas flag selects
					// this full path; otherwise only the product and stock flags are tested below.
					// On the full path every master table is downloaded first, even on a
					// default-date pass where nothing is uploaded.
					downloadTabelas();
                    // Uploading only happens for a real date. The default date means a full
                    // download of all records with nothing sent back.
                    if (syncDate.isNotDefaultDate())
                    {
                        // Logged under the step that downloadTabelas left behind, which is already
                        // one past its last table.
                        logHistory += String.Format("{0}{1}{2}", step, "> Upload das tabelas...", Environment.NewLine);
                        worker.ReportProgress(10);
                        // Cancellation is checked only between the big phases, not inside
                        // downloadTabelas or uploadTabelas. A cancel request waits for the running
                        // phase to finish.
                        if (workerBridge.CancellationPending)
                            return;

                        // Uploads start only after every download of the same pass has finished,
                        // and only for a real date.
                        uploadTabelas(syncDate);
                        // The only progress value other than 10 in the run, sent once when the
                        // upload phase completes.
                        workerBridge.ReportProgress(90);
                    }

                    step++;
                    logHistory += String.Format("{0}{1}ESTOQUE ATUAL {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
                    worker.ReportProgress(10);
                    if (workerBridge.CancellationPending)
                        return;

                    // Stock is synced after the uploads so that the stock read from the server
                    // already reflects the movements just sent.
                    syncEstoque_Atual();
                    // Moves step past the stock line, so the end message below gets its own
                    // number.
                    step++;
                }
                else
                {
                    //Produto
                    if ((Entity.Login.get.Bridge.TabelaSyncBridge & Bridge_Config.TabelaBridge.Produtos.toInt()).isGreaterThanZero())
                        syncProdutos();

                    // Step advances whether or not the product flag is set. With only Estoque
                    // chosen, the stock line still carries the same number it would have if both
                    // were chosen.
                    step++;
                    //Estoque
                    if ((Entity.Login.get.Bridge.TabelaSyncBridge & Bridge_Config.TabelaBridge.Estoque.toInt()).isGreaterThanZero())
                        syncEstoque_Atual();

                    // Gives the end message a number one past the stock line. No download header
                    // is written for the partial path beyond the one above.
                    step++;

                }
                // getMensagemFimSincronia reads the same DateRangeToSync as the start message, so
                // both lines of a pass name the same day.
                logHistory += String.Format("{0}{1}", step, getMensagemFimSincronia());

                // Any text in errorHistory ends the whole run. The last-sync date is then not
                // saved, and later dates are skipped.
                if (new List<Char>(BridgeBLL.errorHistory).Any())
                    return;

                // The last-sync date is saved only for a full sync whose log contains no "Erro".
                // Partial table selections never advance it.
                if ((Entity.Login.get.Bridge.TabelaSyncBridge & Bridge_Config.TabelaBridge.Todas.toInt()).isGreaterThanZero())
                    if (!logHistory.Contains("Erro"))
                        Configs.Bridge_ConfigBLL.saveLastSync();

                // The log of past days is cleared after each pass, so only today's pass or a full
                // sync keeps its log for display.
                if (syncDate.Date != DateTime.Now.Date && syncDate.isNotDefaultDate())
                    logHistory = string.Empty;
            }
            // After the run the table selection is reset to all tables. A partial selection
            // applies to a single run only.
            Entity.Login.get.Bridge.TabelaSyncBridge = Bridge_Config.TabelaBridge.Todas.toInt();
        }

        #region Iniciar Integrações Bridge
        /// <summary>
        /// Makes sure an open cash session for the bridge default cash register exists before
        /// integrations run. If the current session is empty or closed, it loads the open one and
        /// takes its opening user as the logged user.
        /// </summary>
        public static void fillCaixaMovForIntegracoes()
        {
            // Whatever happens inside, the finally puts the connection back on local. Callers
            // continue on the station database whether the checks pass or throw.
            try
            {
                // Runs before any session lookup. An exception from it skips everything after it
                // and reaches the caller unchanged through the rethrowing catch.
                Financeiro_Caixa_MovBLL.validCaixaPadraoBridge();
                // A reload happens when the current session has no Ide or is already closed. Both
                // conditions read Entity.Login.get.CaixaMov, the session shared by the whole
                // logged-in station.
                if (Entity.Login.get.CaixaMov.Ide.isEmpty() || Financeiro_Caixa_MovBLL.isCloseCaixaMov(Entity.Login.get.CaixaMov.Ide))
                {
                    // Replaces the station's session object with the open session of the bridge
                    // default cash register.
                    Entity.Login.get.CaixaMov = Financeiro_Caixa_MovBLL.getCaixaAbertoForBridge();
                    // The logged user becomes the user who opened the loaded session, replacing
                    // whoever was logged in. This assignment comes before the empty check, so it
                    // also runs when no open session was found.
                    Entity.Login.get.User = Entity.Login.get.CaixaMov.Abertura_UsuarioObj;

                    // Reaching here with an empty Ide means no open session was found for the
                    // bridge cash register. Integrations cannot proceed, so an ExceptionFP is
                    // raised for the user.
                    if (Entity.Login.get.CaixaMov.Ide.isEmpty())
                        throw new ExceptionFP("Necessário abrir o caixa padrão Bridge para o funcionamento das integrações.");
                }
            }
            catch { throw; }
            finally { Connection.Instance.changeToLocal(); }
        }
        #endregion

        #region Downloads
        /// <summary>
        /// Downloads every master table from the server into the local database in a fixed order.
        /// Referenced tables come before the tables that point to them: products before branches,
        /// employees before permissions, and the three account-plan levels from 3 down to 1. Each
        /// sync method catches its own errors, so one failing table does not stop the ones after
        /// it.
        /// </summary>
        private static void downloadTabelas()
        {
            // Moves past the download header written by runSyncBridge, so NCM, the first
            // product-group table, gets a new number.
            step++;

            // Product-related tables go first. downloadProdutos logs NCM under the number set just
            // above and returns with step already past its last table, so FILIAL needs no
            // increment of its own.
            downloadProdutos();

            /* Branch */
            logHistory += String.Format("{0}{1}FILIAL {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Branches are saved with false as the second argument of saveFilialBridge.
            // syncFirstLogin passes true to the same call.
            syncFilial();

            step++;
            /* Layout Impressão */
            logHistory += String.Format("{0}{1}LAYOUT IMPRESSÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Print layouts are read in one request and saved through saveTransaction, with the
            // layout Ide kept for error lines.
            syncLayoutImpressao();

            step++;
            /* Operações */
            logHistory += String.Format("{0}{1}OPERAÇÕES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Operations arrive after the tax-class operation links that downloadProdutos already
            // saved. Those links also carry an operation code.
            syncOperacoes();

            step++;
            /* Funcionário */
            logHistory += String.Format("{0}{1}FUNCIONÁRIOS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Employees are downloaded before group permissions, and before the function, sector
            // and work-schedule tables near the end of this method.
            syncFuncionarios();

            step++;
            /* Permissões Grupo */
            logHistory += String.Format("{0}{1}PERMISSÃO GRUPO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncPermissao_Grupo();

            step++;
            /* Caixa */
            logHistory += String.Format("{0}{1}CAIXA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Cash registers come here. Cash entries follow much later with FINANCEIRO CAIXA, and
            // the upload phase then sends local cash entries and sessions.
            syncCaixas();

            step++;
            /* Administradora Cartão */
            logHistory += String.Format("{0}{1}ADMIN CARTÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Card administrators are read in one request without paging and saved by code.
            syncAdmin_Cartao();

            step++;
            /* Cidades */
            logHistory += String.Format("{0}{1}CIDADES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Cities are downloaded a few steps before clients and addresses.
            syncCidades();

            step++;
            /* OSTipo */
            logHistory += String.Format("{0}{1}OS TIPO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Service-order types and then service-order situations are each read in a single
            // request and saved by Ide.
            syncOS_Tipo();

            step++;
            /* OSSituacao */
            logHistory += String.Format("{0}{1}OS SITUAÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncOS_Situacao();

            step++;
            /* Conta Corrente */
            logHistory += String.Format("{0}{1}CONTA CORRENTE {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Bank accounts are downloaded before clients. The bank list itself, BANCO, comes
            // later in this method.
            syncContaCorrente();

            step++;
            /* Clientes */
            logHistory += String.Format("{0}{1}CLI FOR {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Clients arrive in pages of TAKE rows, and their addresses are downloaded right
            // after, also in pages.
            syncClientes();

            step++;
            /* Endereco */
            logHistory += String.Format("{0}{1}ENDEREÇO PESSOA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncEnderecoPessoa();

            step++;
            /* Grupos */
            logHistory += String.Format("{0}{1}GRUPO MALA DIRETA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Mailing groups are read in one request and saved by code.
            syncGrupoMalaDireta();

            step++;
            /* Configurações */
            logHistory += String.Format("{0}{1}CONFIGURAÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Server configuration rows overwrite local ones here, except the rows of the bridge
            // and price-lookup screens, which syncConfiguracao filters out.
            syncConfiguracao();

            step++;
            /* KEYS */
            logHistory += String.Format("{0}{1}KEYS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // License keys are refreshed on every full sync, not only at first login. Each is
            // matched against one snapshot of the local keys.
            syncKeys();

            step++;
            /* NFe WEBSERVICES */
            logHistory += String.Format("{0}{1}NFE WEBSERVICES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // NF-e web service rows are read in one request and saved by their ID.
            syncNFeWebservices();

            step++;
            // Transfers are exchanged both ways, and only when this station runs in client sync
            // mode. The step counter is advanced only when the block runs.
            if (Entity.Login.get.ModoSync.Equals(Bridge_Config.ModoSync.Cliente))
            {
                logHistory += String.Format("{0}{1}TRANSFERÊNCIA {2}", step, "> Iniciando upload e sincronização da tabela", Environment.NewLine);
                worker.ReportProgress(10);
                // This call sits in the download phase. In client mode, transfers are therefore
                // exchanged even on a default-date pass, when uploadTabelas is skipped.
                upTransferencias();

                step++;
            }

            /* Setor */
            logHistory += String.Format("{0}{1}SETOR {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Sectors are read in one request and saved by code, right before MESA.
            syncSetor();

            step++;
            /* Mesa */
            logHistory += String.Format("{0}{1}MESA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncMesa();

            step++;
            /* Banco */
            logHistory += String.Format("{0}{1}BANCO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncBanco();

            step++;
            /* Plano Conta 3 */
            logHistory += String.Format("{0}{1}PLANO CONTAS 3 {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncPlanoContaTres();

            step++;
            /* Plano Conta 2 */
            logHistory += String.Format("{0}{1}PLANO CONTAS 2 {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncPlanoContaDois();

            step++;
            /* Plano Conta 1 */
            logHistory += String.Format("{0}{1}PLANO CONTAS 1 {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncPlanoContaUm();

            step++;
            /* Forma de Pagamento */
            logHistory += String.Format("{0}{1}FORMA PAGAMENTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Payment forms are saved before their installments, whose rows carry the form's Ide.
            syncFormaPagamento();

            step++;
            /* Parcela da Forma de Pagamento */
            logHistory += String.Format("{0}{1}PARCELA FORMA PAGAMENTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncFormaPagamentoParcela();

            step++;
            /* Centro de Custo */
            logHistory += String.Format("{0}{1}CENTRO DE CUSTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Cost centers, countries and gardens skip rows whose code is zero.
            syncCentroCusto();

            step++;
            /* País */
            logHistory += String.Format("{0}{1}PAÍS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncPais();

            step++;
            /* Jardim */
            logHistory += String.Format("{0}{1}JARDIM {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncJardim();

            step++;
            /* Veículo */
            logHistory += String.Format("{0}{1}VEÍCULO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Vehicles are saved with the local connection set again for every row.
            syncVeiculos();

            step++;
            /* Partners */
            logHistory += String.Format("{0}{1}PARTNERS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncPartner();

            step++;
            /* Financeiro Caixa */
            logHistory += String.Format("{0}{1}FINANCEIRO CAIXA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Server cash entries are downloaded here, before uploadTabelas sends the local ones.
            // On a full pass, local rows are therefore written to the server after the server rows
            // reached the station.
            syncFinanceiroCaixa();

            step++;
            /* CFOP */
            logHistory += String.Format("{0}{1}CFOP {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // CFOP rows are read in one request and saved by code.
            syncCFOP();

            step++;
            /* Romaneio */
            logHistory += String.Format("{0}{1}ROMANEIO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Romaneio rows are identified by Numero in error lines.
            syncRomaneio();

            step++;
            /* Movimento Empréstimo */
            logHistory += String.Format("{0}{1}MOVIMENTO EMPRÉSTIMO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Loan movements come before their settlements, which are downloaded directly after.
            syncMovimentoEmprestimo();

            step++;
            /* Movimento Empréstimo Acerto */
            logHistory += String.Format("{0}{1}MOVIMENTO EMPRÉSTIMO ACERTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncMovimentoEmprestimoAcerto();

            step++;
            /* Moedas */
            logHistory += String.Format("{0}{1}MOEDA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Currencies are read page by page through MoedaBLL, unlike most tables around them,
            // which are read in one request.
            syncMoedas();

            step++;
            /* Obrigação de ICMS */
            logHistory += String.Format("{0}{1}OBRIGAÇÃO ICMS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // ICMS obligations are saved through saveTransaction and logged by Ide.
            syncObrigacaoIcms();

            step++;
            /* PESSOA RECEITUARIO */
            logHistory += String.Format("{0}{1}PESSOA RECEITUARIO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Prescriptions are downloaded before their details. Both are uploaded later in
            // uploadTabelas, in the same order.
            syncPessoaReceituario();

            step++;
            /* PESSOA RECEITUARIO DETALHES */
            logHistory += String.Format("{0}{1}PESSOA RECEITUARIO DETALHES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncPessoaReceituarioDetalhes();

            step++;
            /* Motivo Cancelamento */
            logHistory += String.Format("{0}{1}MOTIVO CANCELAMENTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Cancellation reasons are paged by count, each page read through listAllBridge.
            syncMotivoCancelamento();

            step++;
            /* Budget */
            logHistory += String.Format("{0}{1}BUDGET {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Budgets are paged by count and logged by Ide.
            syncBudget();

            step++;
            /* FUNCIONARIO RELATORIO FAVORITO */
            logHistory += String.Format("{0}{1}FUNCIONARIO RELATORIO FAVORITO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncFuncionarioRelatorioFavorito();

            step++;
            /* CUSTOM REPORT */
            logHistory += String.Format("{0}{1}CUSTOM REPORT {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Custom reports are identified by name in error lines.
            syncCustomReport();

            step++;
            /* TABELA SIMPLES NACIONAL */
            logHistory += String.Format("{0}{1}TABELA SIMPLES NACIONAL {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // The Simples Nacional table precedes its revenue table, which is downloaded directly
            // after.
            syncTabelaSimplesNacional();

            step++;
            /* TABELA SIMPLES NACIONAL FATURAMENTO */
            logHistory += String.Format("{0}{1}TABELA SIMPLES NACIONAL FATURAMENTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncTabelaSimplesNacionalFaturamento();

			step++;
			/* FUNCIONARIO FUNÇÃO */
			logHistory += String.Format("{0}{1}FUNCIONARIO FUNÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Employee functions and sectors are saved through saveComLogTransaction. The branch
			// partners that follow are saved through saveTransaction, all on the local connection.
			syncFuncionarioFuncao();

			step++;
			/* FUNCIONARIO SETOR */
			logHistory += String.Format("{0}{1}FUNCIONARIO SETOR {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncFuncionarioSetor();

			step++;
			/* FILIAL SOCIO */
			logHistory += String.Format("{0}{1}FILIAL SOCIO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncFilialSocio();

            step++;
			/* JORNADA TRABALHO */
			logHistory += String.Format("{0}{1}JORNADA DE TRABALHO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
            // Work schedules are downloaded before schedule types in this sequence.
            syncJornadaTrabalho();

            step++;
			/* TIPO JORNADA TRABALHO */
			logHistory += String.Format("{0}{1}TIPO JORNADA DE TRABALHO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
            syncTipoJornadaTrabalho();

            step++;
            /* TIPO VARIAÇÃO */
            logHistory += String.Format("{0}{1}TIPO VARIAÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Variation types, variations and product-variation links follow in that order, long
            // after products were saved in downloadProdutos.
            syncTipoVariacao();

            step++;
            /* VARIAÇÃO */
            logHistory += String.Format("{0}{1}VARIAÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncVariacao();

            step++;
            /* PRODUTO VARIAÇÃO */
            logHistory += String.Format("{0}{1}PRODUTO VARIAÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncProdutoVariacao();
            
            // Leaves step one past the last table, so the next line runSyncBridge writes gets a
            // new number.
            step++;
        }

		/// <summary>
		/// Downloads the product-related tables. Fiscal tables (NCM, CEST, tax load) and the
		/// classification tables come first, then units and price tables, then products themselves,
		/// and finally the tables that hang off a product code.
		/// </summary>
		private static void downloadProdutos()
		{
			/* Ncm */
			logHistory += String.Format("{0}{1}NCM {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			// Numbered with the step downloadTabelas set just before the call. From here, each
			// table increments step before its own start line.
			worker.ReportProgress(10);
			// NCM rows are saved with the plain save, while CEST, the next table, goes through
			// saveToBridge.
			syncNcm();

			step++;
			/* Cest */
			logHistory += String.Format("{0}{1}CEST {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncCest();

			step++;
			/* Carga Tributária */
			logHistory += String.Format("{0}{1}CARGA TRIBUTÁRIA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Tax loads are paged by count and identified by NCM in error lines.
			syncCarga_Tributaria();

			step++;
			/* Classes, SubClasses, Grupos, Familias, Marcas */
			logHistory += String.Format("{0}{1}CLASSES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Classes, subclasses, groups, families and brands are each read in one request. Rows
			// with code 9999 or zero are left out of the save.
			syncClasses();

			step++;
			logHistory += String.Format("{0}{1}SUBCLASSES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncSubClasses();

			step++;
			logHistory += String.Format("{0}{1}GRUPOS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncGrupo();

			step++;
			logHistory += String.Format("{0}{1}FAMÍLIAS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncFamilia();

			step++;
			logHistory += String.Format("{0}{1}MARCAS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncMarca();

			step++;
            /* Cor e Tamanho */
            logHistory += String.Format("{0}{1}COR {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Colors and sizes use the same code filter as classes, but save through the plain
			// save instead of saveTransaction.
			syncCor();

            step++;
            logHistory += String.Format("{0}{1}TAMANHO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncTamanho();

            step++;
            /* Classes Impostos */
            logHistory += String.Format("{0}{1}CLASSES IMPOSTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Tax classes, their operation links and the per-UF rules follow in that order. The UF
            // rules carry a ClasseImpostoOperacao Ide and are saved after the operation links.
            syncClassesImposto();

            step++;
            /* Classes Impostos Operação */
            logHistory += String.Format("{0}{1}CLASSE IMPOSTO OPERAÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncClassesImpostoOperacao();

            step++;
            /* Classes Impostos Operação UF */
            logHistory += String.Format("{0}{1}CLASSE IMPOSTO OPERAÇÃO UF {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncClassesImpostoOperacaoUf();

            step++;
			/* Area Impressão */
			logHistory += String.Format("{0}{1}AREA IMPRESSÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Print areas are read in one request and saved by code.
			syncArea_Impressao();

			step++;
            /* Fabricação */
            logHistory += String.Format("{0}{1}PRODUÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Production orders come before their product rows, which are downloaded directly
            // after.
            syncProducao();

            step++;
            /* Produção Produto */
            logHistory += String.Format("{0}{1}PRODUÇÃO PRODUTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncProducaoProduto();

            step++;
			/* Produto Validade */
			logHistory += String.Format("{0}{1}PRODUTO VALIDADE {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Product validity rows are paged by count and logged by Id.
			syncProdutoValidade();

			step++;
			/* Produto Código Adicional */
            logHistory += String.Format("{0}{1}PRODUTO CODIGO ADICIONAL {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Additional product codes are paged by count and logged by Ide.
            syncProdutoCodigoAdicional();

			step++;
			/* Foto */
			logHistory += String.Format("{0}{1}FOTO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Photos are saved before products. syncProdutos then removes, product by product,
			// photos that no longer match.
			syncFoto();

			step++;
			/* Unidades */
			logHistory += String.Format("{0}{1}UNIDADES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Units and price tables are downloaded just before products.
			syncUnidades();

			step++;
            /* Tabela de Preços */
            logHistory += String.Format("{0}{1}TABELA DE PREÇOS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
			syncTabela_Preco();

			step++;
			/* Produtos */
			logHistory += String.Format("{0}{1}PRODUTOS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Products must come after classes, units and price tables and before composition,
			// grade, price and promotion. Those later tables reference product codes.
			syncProdutos();
			
			step++;
			/* Informação nutricional */
			logHistory += String.Format("{0}{1}INFORMAÇÃO NUTRICIONAL {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Nutrition information is paged and saved after the products step.
			syncInformacaoNutricional();

			step++;
			/* Produto Composição */
			logHistory += String.Format("{0}{1}PRODUTO COMPOSIÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Composition, inputs and grade are each read in one request and saved after the
			// products step.
			syncProdutoComposicao();

			step++;
			/* Produto Insumo */
			logHistory += String.Format("{0}{1}PRODUTO INSUMOS {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncProdutoInsumo();

			step++;
			/* Produto Grade */
			logHistory += String.Format("{0}{1}PRODUTO GRADE {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			syncProdutoGrade();

			step++;
            /* Produto Comissao */
            logHistory += String.Format("{0}{1}PRODUTO COMISSÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
            syncProduto_Comissao();

			step++;
            /* Produto preço */
            logHistory += String.Format("{0}{1}PRODUTO PREÇO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
            syncProduto_Preco();

            step++;
            /* Produto Fornecedores */
            logHistory += String.Format("{0}{1}PRODUTO FORNECEDORES {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            syncProduto_Fornecedores();

            step++;
            /* Produto Promocao */
            logHistory += String.Format("{0}{1}PRODUTO PROMOÇÃO {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Promotions are paged and saved with a null second argument.
            syncProduto_Promocao();

            step++;
            /* Adicional */
            logHistory += String.Format("{0}{1}ADICIONAL {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Add-ons are paged by count and logged by Ide.
            syncAdicional();

			step++;
            /* Classificacao Mercadologica
             * Pode ser a última, pois se sincronizou produtos, necessariamente a classificação teve que ter sido sincronizada */
            logHistory += String.Format("{0}{1}CLASSIFICAÇÃO MERCADOLÓGICA {2}", step, "> Iniciando download da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
            syncClassificacao_Mercadologica();
			
			// Leaves step one past CLASSIFICAÇÃO MERCADOLÓGICA. downloadTabelas then uses that
			// number for FILIAL.
			step++;
		}
		#endregion

		#region Uploads
		/// <summary>
		/// Uploads local records to the server. Employees and clients go before movements, because
		/// movements refer to them. Movements go before their financial, TEF, fiscal-document and
		/// order-service details.
		/// </summary>
		private static void uploadTabelas(DateTime syncDate)
		{
			/* Funcionário */
            step++;
            // Logged under the step just incremented, one past the upload header that
            // runSyncBridge wrote.
            logHistory += String.Format("{0}{1}FUNCIONÁRIO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
            // Employees are uploaded one by one, and then take their server codes on the station.
            upFuncionarios();

            step++;
            /* Clientes */
            logHistory += String.Format("{0}{1}CLI FOR {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
			// Clients go up in pages. Each page is saved on the server and then has its local
			// codes updated before the next page is read.
			upClientes();

            step++;
            /* Endereço */
            logHistory += String.Format("{0}{1}ENDEREÇO PESSOA {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
            worker.ReportProgress(10);
			// Addresses follow clients. They are saved on the server with no local update
			// afterwards.
			upEnderecoPessoa();

            step++;
			/* Movimento */
			logHistory += String.Format("{0}{1}MOVIMENTO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
            // Movements are uploaded after the people they name. Each page is marked on the
            // station and its products are settled.
            upMovimento();

            step++;
			/* Financeiro do Movimento */
			logHistory += String.Format("{0}{1}MOVIMENTO FINANCEIRO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Financial lines of movements follow the movements themselves.
			upMovimento_Financeiro();

			step++;
			/* Movimento TEF */
			logHistory += String.Format("{0}{1}MOVIMENTO TEF {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// TEF rows follow the financial lines.
			upMovimento_TEF();

			step++;
			/* Movimento NFe */
			logHistory += String.Format("{0}{1}MOVIMENTO NFE {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Fiscal documents are saved in two rounds per page. Their events are uploaded next.
			upMovimento_NFe();
			
			step++;
			/* Movimento NFe Evento */
			logHistory += String.Format("{0}{1}MOVIMENTO NFE EVENTO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			upMovimento_NFe_Evento();

			step++;
			/* Movimento OS */
			logHistory += String.Format("{0}{1}MOVIMENTO OS {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Service-order movements are saved on the server and then updated on the station,
			// page by page.
			upMovimento_OS();

			step++;
			/* Movimento Mesa */
			logHistory += String.Format("{0}{1}MOVIMENTO MESA {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Mesa movements go up in pages with no local update afterwards.
			upMovimento_Mesa();

			step++;
			/* Financeiro Conta */
			logHistory += String.Format("{0}{1}FINANCEIRO CONTA {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Accounts the server already holds as transferred are taken from the server instead
			// of being sent.
			upFinanceiroConta();

			step++;
			/* Financeiro Caixa */
			logHistory += String.Format("{0}{1}FINANCEIRO CAIXA {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Cash entries are sent with every parent and child link they have.
			upFinanceiroCaixa();
			
			step++;
			/* Financeiro Caixa Mov */
			logHistory += String.Format("{0}{1}FINANCEIRO CAIXA MOV {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Cash sessions get a server number before being saved there, and the number is copied
			// back to the station.
			upFinanceiroCaixaMov();

			step++;
			/* Manifesto Destinatario */
			logHistory += String.Format("{0}{1}MANIFESTO DESTINATÁRIO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Manifests go before their events, which are uploaded directly after.
			upManifestosDestinatario();

			step++;
			/* Manifesto Destinatario Evento */
			logHistory += String.Format("{0}{1}MANIFESTO DESTINATÁRIO EVENTO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			upManifestosDestinatarioEvento();

			step++;
            /* Ultima NF */
            logHistory += String.Format("{0}{1} {2}", step, "> Iniciando upload dos últimos dados dos documentos fiscais eletrônicos", Environment.NewLine);
			worker.ReportProgress(10);
			// After the documents are uploaded, the last fiscal-document numbers of the branch are
			// copied onto the server's activation records.
			upLastNF();

			step++;
			/* Pessoa Receituario */
			logHistory += String.Format("{0}{1}PESSOA RECEITUARIO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Prescriptions and their details are uploaded after the fiscal-document data.
			upPessoaReceituario();

			step++;
			/* Pessoa Receituario Detalhes */
			logHistory += String.Format("{0}{1}PESSOA RECEITUARIO DETALHES {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			upPessoaReceituarioDetalhes();

			step++;
			/* Documentos Referenciados */
			logHistory += String.Format("{0}{1}MOVIMENTO DOCUMENTO REFERENCIADO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			// Referenced documents and correction letters are the last two uploads of the pass.
			upMovimentoDocumentoReferenciado();

			step++;
			/* NFe Carta Correção */
			logHistory += String.Format("{0}{1}MOVIMENTO NFe CARTA CORREÇÂO {2}", step, "> Iniciando upload da tabela ", Environment.NewLine);
			worker.ReportProgress(10);
			upMovimentoNFeCartaCorrecao();

			// Leaves step past the last upload line. runSyncBridge increments it again before the
			// stock line.
			step++;
		}
		#endregion

		#region Métodos Sync
		/// <summary>
		/// Checks that this machine may run the bridge. It validates the serial, creates a token if
		/// missing, and rejects a token already in use. It then looks up the activation log for
		/// this MAC. The connection is left on the bridge server.
		/// </summary>
		public static void validOpenBridge()
		{
			#region Valores iniciais
			// The sync mode is read before the switch to the server below, so it comes from the
			// connection active on entry. It is stored with any activation record this method
			// inserts.
			int syncCurMode = BLL.Configs.Bridge_ConfigBLL.get(false).ModoSincronizacao;
			// ATIVACAO is the bridge key type used for the activation lookup and both inserts
			// below.
			Keys.TIPO ATIVACAO = Keys.TIPO.BRIDGE;
			// REDE is the network-point key type. Its key count caps the active bridge machines:
			// with 3 such keys, 3 active machines pass the check below, while a fourth makes it
			// throw.
			Keys.TIPO REDE = Keys.TIPO.PONTO_REDE;

			// Every check below runs against the server, and the method does not switch back to
			// local afterwards.
			Connection.Instance.changeToBridge();
			// The serial is validated for the logged branch. A failure throws before any token or
			// activation work happens.
			KeysBLL.validSerial(0, Entity.Login.get.Filial);
			BLL.Configs.Bridge_ConfigBLL.genTokenIfIsEmpty();
			// The token check uses Machine_Mac from the login. The lookup below uses macAtual,
			// which was taken when the class was loaded.
			Usuarios_Ativos_LogBLL.checkTokenAlreadyInUse(Keys.TIPO.BRIDGE, Entity.Login.get.Machine_Mac, Entity.Login.get.Filial);
            // Looks up the activation record for this MAC and branch. An empty Ide in the result
            // means none was returned.
            Usuarios_Ativos_Log usuLog = Usuarios_Ativos_LogBLL.getNaoInativoByMac(ATIVACAO, macAtual, Entity.Login.get.Filial);
            #endregion

            #region Verifica Licença
            // With no activation record for this MAC, an inactive one is inserted so the machine
            // appears as pending on the server. The user is then told the machine is not
            // authorized.
            if (usuLog.Ide.isEmpty())
            {
                // If checkAnotherActivation reports a conflict, nothing is inserted and the user
                // is told to deactivate the other record first.
                if (Usuarios_Ativos_LogBLL.checkAnotherActivation(Keys.TIPO.BRIDGE))
                    throw new ExceptionFP("Já existe uma ativação do bridge para essa máquina com outro modo de sincronia. Desative o outro registro para prosseguir.");

                // Inserts an inactive record with a fresh Guid and the sync mode read above. The
                // throw right after means a machine with no record never passes on this call.
                Usuarios_Ativos_LogBLL.insertCurrent(ATIVACAO, Keys.STATUS.Inativo.toStringDescription(), Guid.NewGuid(), syncCurMode);
                throw new ExceptionFP("A máquina " + Environment.MachineName.ToString().Trim() + " não está autorizada para usar o Bridge!");
            }
            else if (usuLog.Token.isEmpty())
			{
				// A found record without a token takes the token of this login and is saved at
				// once, before the license and status checks.
				usuLog.Token = Entity.Login.get.TokenBridge;
				Usuarios_Ativos_LogBLL.save(usuLog);
			}

			//Pontos de Rede
			if (Usuarios_Ativos_LogBLL.countBridgeAtivados() > KeysBLL.countRedes(REDE))
				throw new ExceptionFP("Não há licenças suficientes para usar o Bridge nesta máquina. Desautorize alguma máquina ou entre em contato com o suporte.");

			// A record still marked inactive blocks use until the machine is activated on the
			// server.
			if (usuLog.Status.Equals(Keys.STATUS.Inativo.toStringDescription()))
				throw new ExceptionFP("A máquina " + Environment.MachineName.ToString().Trim() + " não está ativada para usar o Bridge!");

            // Only a machine that passed every check is registered as an active user.
            Usuarios_AtivosBLL.insertCurrent(ATIVACAO, syncCurMode, "");
            #endregion
        }

		/// <summary>
		/// With server set, fails if the server database itself has bridge mode on, since syncing
		/// requires it off there. Otherwise fails if the local station database does not have
		/// bridge mode on.
		/// </summary>
		public static void verifyBridgeAtivo(Boolean server = false)
		{
            // Each branch switches the connection and leaves it there, so after a server check the
            // caller is still on the bridge database.
            if (server)
            {
                Connection.Instance.changeToBridge();
                // The config is read with true after the switch to the server. The local branch
                // reads it with false after switching to local.
                Boolean ativado = Configs.Bridge_ConfigBLL.get(true).Ativado;
                if (ativado)
                    throw new Exception("Modo bridge ativo no servidor! Desative para que a sincronização possa ocorrer.");
            }
            else
            {
                Connection.Instance.changeToLocal();
                Boolean ativado = Configs.Bridge_ConfigBLL.get(false).Ativado;
                if (!ativado)
                    throw new Exception("Modo Bridge não está ativo no banco desta estação.");
            }
		}

		/// <summary>
		/// Compares the "Version" configuration on the server and locally, only when bridge is in
		/// use. Both are compared as integers, so "12" and "012" count as equal. The connection is
		/// left on local.
		/// </summary>
		public static void verifyDBversion()
		{
			// Nothing is checked, and the connection is not touched, when this login is not in
			// bridge mode.
			if (Login.get.Bridge.isBridge)
			{
				Connection.Instance.changeToBridge();
				String bridgeVersion;
				// The finally switches to local even if the server read throws, so the exception
				// reaches the caller with the connection already on local.
				try
				{
					bridgeVersion = ConfiguracaoBLL.getValor(0, "Version", "GERAL");
				}
				finally
				{
					Connection.Instance.changeToLocal();
				}
				// Same key and section as above, read again from the local database.
				String dbVersion = ConfiguracaoBLL.getValor(0, "Version", "GERAL");

				if (!bridgeVersion.toInt().Equals(dbVersion.toInt()))
					throw new Exception("A versão do banco local não é a mesma do banco servidor! Servidor: " + bridgeVersion + " | Local: " + dbVersion);
			}
		}

		/// <summary>
		/// Returns the status of the most recent bridge activation by login date. Returns an empty
		/// string when there is no record. The log list is queried twice when it is not empty.
		/// </summary>
		public static String getCurrentStatus()
		{
			String macCliente = Tool.getMACAdderess().ToUpper();

			// Replaced only when bridge records exist. Otherwise this new object falls through to
			// the Ide test below and yields the empty-string result.
			Usuarios_Ativos_Log usuLog = new Usuarios_Ativos_Log();
			if (Usuarios_Ativos_LogBLL.getAllBridge().Any())
				usuLog = Usuarios_Ativos_LogBLL.getAllBridge().OrderByDescending(i => i.Data_Login).First();

			return usuLog.Ide.isNotEmpty() ? usuLog.Status : String.Empty;
		}

		/// <summary>
		/// True when the latest bridge activation on the server is still inactive, meaning it
		/// awaits authorization.
		/// </summary>
		public static Boolean isPendente()
		{
			// The server stays active after this method returns, so the caller has to switch back
			// to local itself.
			Connection.Instance.changeToBridge();
			return getCurrentStatus().Equals(Usuarios_Ativos_Log.STATUS.Inativo.toStringDescription());
		}

		/// <summary>
		/// SKIP is the shared paging offset. Every paged sync must reset it before its first page,
		/// or it would continue from where the previous table stopped.
		/// </summary>
		public static void resetValues() { SKIP = 0; }

		/// <summary>
		/// Product download pages through the server in blocks of TAKE. Only products in
		/// DateRangeToSync are counted. Each product is saved with its full details, and photos
		/// that no longer match it are removed.
		/// </summary>
		public static void syncProdutos()
        {
            // Holds the code of the product being saved, so that an error can name it. It stays
            // empty if the count or a page read fails before any product is saved.
            String produto = String.Empty;
            // Restarts paging at offset 0, because the previous table left SKIP at its own final
            // value.
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
                Int32 countRegisters = ProdutoBLL.countProdutos(DateRangeToSync);
                // Number of pages is the count divided by TAKE, rounded up. With TAKE 500: 1200
                // products give 3 pages, 1000 give 2, and 0 gives none, so nothing is read.
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    // Each page starts by switching back to the server, because the save loop of
                    // the previous page left the connection on local.
                    Connection.Instance.changeToBridge();
                    List<Produto> listProdutos = ProdutoBLL.listByBridge();
                    // SKIP is advanced right after a page is read, before it is saved. A failure
                    // while saving leaves SKIP already past that page.
                    SKIP += TAKE;

                    // Every save of the page happens on the local connection.
                    Connection.Instance.changeToLocal();
                    foreach (Produto prod in listProdutos)
                    {
                        produto = prod.Codigo;
						//Atualizar informações do produto completo
						ProdutoBLL.saveTransaction(prod, true, false, false, true);
                        // Runs after each product's save, on the local connection, once per
                        // product.
                        FotoBLL.delByRelacionadoDivergente(prod);
                    }
                }
                // The count logged is the server count taken before paging, not the number of rows
                // actually saved.
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTOS sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                // The code of the product being saved when the error hit is recorded. The message
                // is written to both logs, and the table stops at that product.
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no produto (código) ", produto, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no produto (código) " + produto + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // Progress is reported once per table, whether the table succeeded or failed.
                worker.ReportProgress(10);
            }
        }

		/// <summary>
		/// Paged copy of nutrition information from the server, using the same rounding-up page
		/// count as products.
		/// </summary>
		public static void syncInformacaoNutricional()
        {
            // Keeps the Ide of the row being saved, as text, for the error line.
            String informacao = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				// Counted without a date range argument, unlike products.
				Int32 countRegisters = InformacaoNutricionalBLL.countInformacaoNutricional();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<InformacaoNutricional> listInfo = InformacaoNutricionalBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (InformacaoNutricional ift in listInfo)
                    {
                        informacao = ift.Ide.toString();
                        // Saved through the plain save on the local connection.
                        InformacaoNutricionalBLL.save(ift);
                    }
                }
                // Reached only when every page was saved. Any exception jumps to the catch, and
                // this line is skipped.
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela INFORMAÇÃO NUTRIIONAL sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na informação nutricional (ide) ", informacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                // errorHistory gets the same text without the step prefix. Any entry ends
                // runSyncBridge after the current date pass.
                errorHistory += "Erro: Falha no informação nutricional (ide) " + informacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Paged stock download. The id, branch and product of the current row are kept so that an
        /// error message can identify it exactly.
        /// </summary>
        public static void syncEstoque_Atual()
        {
            // Id, branch and product of the row being saved, reported together when a save fails,
            // for example (ID: 42, Filial: 1, Produto: 0001).
            Int32 id = 0;
            Int32 fil = 0;
            String produto = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				// Stock is counted on the server without a date range argument.
				Int32 countRegisters = Estoque_AtualBLL.countEstoque();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Estoque_Atual> listEstqAtual = Estoque_AtualBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Estoque_Atual estqAtual in listEstqAtual)
                    {
                        id = estqAtual.Id;
                        fil = estqAtual.Filial;
                        produto = estqAtual.Produto;

                        // Saved through saveToBridge on the local connection.
                        Estoque_AtualBLL.saveToBridge(estqAtual);
                    }
                }
                // runSyncBridge calls this method after the uploads on a full pass, and on its own
                // when only the stock flag is chosen.
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela ESTOQUE_ATUAL sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8} {9}", step, ">------ Erro: Falha no estoque atual (ID: ", id, ", Filial: ", fil, ", Produto: ", produto, ") - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no estoque atual " + "(ID: " + id + ", Filial: " + fil + ", Produto: " + produto + ") - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncCarga_Tributaria()
        {
            // Holds the NCM of the tax-load row being saved. The error line reports that value.
            String carga = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = Carga_TributariaBLL.countCargasTributarias();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Carga_Tributaria> ListCarga = Carga_TributariaBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Carga_Tributaria c in ListCarga)
                    {
                        carga = c.NCM;
                        // Saved through saveToBridge, as CEST and stock rows are.
                        Carga_TributariaBLL.saveToBridge(c);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CARGA TRIBUTARIA sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na carga tributária (ordem) ", carga, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na carga tributária (ordem) " + carga + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncCidades()
        {
            // Holds the city name of the row being saved, for the error line.
            String cid = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = CidadesBLL.countCidades();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Cidades> ListCidade = CidadesBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Cidades cidade in ListCidade)
                    {
                        cid = cidade.Cidade;
                        // Saved through saveToBridge on the local connection.
                        CidadesBLL.saveToBridge(cidade);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CIDADES sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na cidade ", cid, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na cidade " + cid + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncNcm()
        {
            // Holds the NCM code being saved.
            String ncm = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = NcmBLL.countNcm();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Ncm> ListNcm = NcmBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Ncm variavel in ListNcm)
                    {
                        ncm = variavel.Codigo;
                        // Plain save here, while CEST uses saveToBridge.
                        NcmBLL.save(variavel);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela Ncm sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no Ncm ", ncm, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no Ncm " + ncm + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncCest()
        {
            // Holds the CEST code being saved.
            String cest = String.Empty;
            resetValues();

            try
            {
                Connection.Instance.changeToBridge();
                // Counted on the server before paging. With TAKE 500, a count of 501 reads two
                // pages, the second holding a single row.
                Int32 countRegisters = CESTBLL.countCest();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<CEST> ListCest = CESTBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (CEST variavel in ListCest)
                    {
                        cest = variavel.Codigo;
                        CESTBLL.saveToBridge(variavel);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela Cest sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no Cest ", cest, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no Cest " + cest + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Supplier links are read in one request without paging, and SKIP is not reset here.
        /// </summary>
        public static void syncProduto_Fornecedores()
        {
            // Ide of the supplier link being saved. It stays Guid.Empty if the read itself fails.
            Guid ide = Guid.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Produto_Fornecedores> listFornecedores = Produto_FornecedoresBLL.listByBridge();
                // Taken from the list just read, so it equals the number of rows the loop
                // attempts.
                Int32 count = listFornecedores.Count;

                Connection.Instance.changeToLocal();
                foreach (Produto_Fornecedores fornecedores in listFornecedores)
                {
                    ide = fornecedores.Ide;
                    Produto_FornecedoresBLL.save(fornecedores);
                }
				logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO FORNECEDORES sincronizada com sucesso! (" + count + " registros) ", Environment.NewLine);
			}
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no produto fornecedor (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no produto fornecedor (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncProduto_Promocao()
        {
            String ide = String.Empty;
            // Product code of the promotion being saved, used in both error lines.
            String produtoCodigo = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = ProdutoPromocaoBLL.countProdutoPromocao();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<ProdutoPromocao> listPromocoes = ProdutoPromocaoBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (ProdutoPromocao promocao in listPromocoes)
                    {
                        produtoCodigo = promocao.Produto__Codigo;
                        // Passes null as the second argument, where syncProduto_Preco passes a
                        // shared product object.
                        ProdutoPromocaoBLL.save(promocao, null);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO PROMOÇÃO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no fornecedor do produto (código) ", produtoCodigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na promoção do produto (código) " + produtoCodigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncAdicional()
        {
            String codigo = String.Empty;
            // Ide of the add-on being saved, as text.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = AdicionalBLL.countAdicional();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Adicional> listAdicional = AdicionalBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Adicional add in listAdicional)
                    {
                        ide = add.Ide.ToString();
                        AdicionalBLL.save(add);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela ADICIONAL sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no adicional ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no adicional " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// One Produto object is shared across all pages and handed to every save. The save can use
        /// it as a cache, so consecutive prices of the same product avoid reloading it.
        /// </summary>
        public static void syncProduto_Preco()
        {
            // Product code of the price being saved. The error line names it.
            String produto = String.Empty;
            resetValues();

            try
            {
                Connection.Instance.changeToBridge();
                Int32 countRegisters = ProdutoPrecoBLL.countProdutoPrecos();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                // Otimização para produto preço
                Produto produtoCacheObj = new Produto();
                // The page loop runs inside the try, so a failure on any page stops the remaining
                // pages too.
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<ProdutoPreco> listProdutoValores = ProdutoPrecoBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (ProdutoPreco valor in listProdutoValores)
                    {
                        produto = valor.Produto__Codigo;
                        ProdutoPrecoBLL.save(valor, produtoCacheObj);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO PREÇO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no preço do produto (código) ", produto, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no preço do produto (código) " + produto + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Clients are saved locally without the client-registration validation, so server records
        /// that would fail local form rules still arrive.
        /// </summary>
        public static void syncClientes()
        {
            // Client code of the row being saved, as text.
            String codigo = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				// Counted on the server. upClientes uses the same count call on the local
				// connection.
				Int32 countRegisters = Cli_ForBLL.countCliFor();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Cli_For> listCliFor = Cli_ForBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Cli_For cliFor in listCliFor)
                    {
                        codigo = cliFor.Codigo.ToString();
                        //Não valida cadastro cliente
                        Cli_ForBLL.save(cliFor, Cli_For.VALIDACAO_CADASTRO_CLIENTE.NAO);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CLI_FOR sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no cliente/fornecedor ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no cliente/fornecedor " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncEnderecoPessoa()
        {
            // Ide of the address being saved, as text.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = EnderecoPessoaBLL.countEnderecoPessoa();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<EnderecoPessoa> listEnderecoPessoa = EnderecoPessoaBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (EnderecoPessoa endpess in listEnderecoPessoa)
                    {
                        ide = endpess.Ide.ToString();
                        // Saved with the plain save. upEnderecoPessoa uses the same call to write
                        // to the server.
                        EnderecoPessoaBLL.save(endpess);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela EnderecoPessoa sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no endereço ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no endereço " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncContaCorrente()
        {
            // Code of the bank account being handled, kept for the error line.
            String codigo = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = ContaBancariaBLL.countContaCorrente();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<ContaBancaria> listContaBancaria = ContaBancariaBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (ContaBancaria contaBanco in listContaBancaria)
                    {
                        codigo = contaBanco.Codigo.ToString();
                        // Bank accounts use saveOrDelete, so the server row decides whether the
                        // local account is kept or removed.
                        ContaBancariaBLL.saveOrDelete(contaBanco);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CONTA CORRENTE sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na conta corrente ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na conta corrente " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncPermissao_Grupo()
        {
            // Code of the permission group being saved.
            String codigo = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = Permissao_GrupoBLL.countPermissaoGrupo();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Permissao_Grupo> listPermissaoGrupo = Permissao_GrupoBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Permissao_Grupo pg in listPermissaoGrupo)
                    {
                        codigo = pg.Codigo.ToString();
                        Permissao_GrupoBLL.save(pg, false, true);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PERMISSÃO GRUPO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na permissão grupo ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na permissão grupo " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncMoedas()
        {
            // Name of the currency being saved, used as its key in error lines.
            String mnome = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = MoedaBLL.countMoedas();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Moeda> listMoeda = MoedaBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Moeda m in listMoeda)
                    {
                        mnome = m.Nome;
                        MoedaBLL.save(m);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOEDA sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na moeda ", mnome, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na moeda " + mnome + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncMotivoCancelamento()
        {
            // Code of the reason being saved. It is still zero if the count or read fails.
            Int32 codigo = 0;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = MotivoCancelamentoBLL.count();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    // Paged by count, although listAllBridge is the call used per page.
                    List<MotivoCancelamento> listMotivoCancelamento = MotivoCancelamentoBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (MotivoCancelamento motivo in listMotivoCancelamento)
                    {
                        codigo = motivo.Codigo;
                        // Saved through saveTransaction on the local connection.
                        MotivoCancelamentoBLL.saveTransaction(motivo);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOTIVO CANCELAMENTO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no motivo ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no motivo " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        // Filial
        public static void syncFilial()
        {
            // Code of the branch being saved. It is zero until the first row, which also marks a
            // failure in the read itself.
            Int32 numero = 0;

            try
            {
				Connection.Instance.changeToBridge();
				// Read with false here, while syncFirstLogin reads the same list with true.
				List<Filial> filiais = FilialBLL.listAllBridge(false);
                // totalReg is a shared static overwritten by every unpaged table. It is valid only
                // until the next table runs.
                totalReg = filiais.Count;

                Connection.Instance.changeToLocal();
                foreach (Filial filial in filiais)
                {
                    numero = filial.Codigo;
					FilialBLL.saveFilialBridge(filial, false);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FILIAL sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na filial ", numero, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na filial " + numero + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// First-login setup copies branches and license keys from the server into the local
        /// database. DateRangeToSync is set to the default date, so later reads cover all records.
        /// No errors are caught here; they reach the caller.
        /// </summary>
        public static void syncFirstLogin()
        {
			#region Verificar Keys e Filiais
			// Must run on the server before the branch read. There is no try here, so a failure
			// leaves the connection wherever it was when the call failed.
			Connection.Instance.changeToBridge();
			DateRangeToSync = Util.Tool.setDateRange(Util.Tool.getDefaultDateTime());
			// Branches are read with true, and each is saved below with true. The regular branch
			// sync uses false for both calls.
			List<Filial> filiais = FilialBLL.listAllBridge(true);

			Connection.Instance.changeToLocal();
			foreach (Filial filial in filiais)
				FilialBLL.saveFilialBridge(filial, true);

			Connection.Instance.changeToBridge();
			// Keys are read only after every branch has been saved locally.
			List<Keys> keysBridge = KeysBLL.listAllBridge();

			Connection.Instance.changeToLocal();
			// Keys are written with the plain save here. syncKeys instead matches them against a
			// snapshot of local keys through saveToBridge.
			foreach (Keys key in keysBridge)
				KeysBLL.save(key);
			#endregion
		}

        // Layout de Impressao
        public static void syncLayoutImpressao()
        {
            // Ide of the layout being saved, as text.
            String ide = string.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<LayoutImpressao> layouts = LayoutImpressaoBLL.listAllBridge();
				// Count of the list just read, shown in the success line.
				totalReg = layouts.Count;

                Connection.Instance.changeToLocal();
                foreach (LayoutImpressao layout in layouts)
                {
                    ide = layout.Ide.ToString();
                    LayoutImpressaoBLL.saveTransaction(layout);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela LAYOUT IMPRESSÃO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na layout ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na layout " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncOperacoes()
        {
            // Operation code of the row being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Operacao> operacoes = OperacaoBLL.listAllBridge();
				totalReg = operacoes.Count;

                Connection.Instance.changeToLocal();
                foreach (Operacao operacao in operacoes)
                {
                    codigo = operacao.Codigo;
                    OperacaoBLL.save(operacao);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela OPERACOES sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na operação ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na operação " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        // Funcionario
        public static void syncFuncionarios()
        {
            // Code of the employee being saved. It is zero if the read fails.
            int id = 0;
            try
            {
                Connection.Instance.changeToBridge();
                List<Funcionario> funcionarios = FuncionarioBLL.listAllBridge();
                totalReg = funcionarios.Count;

                // The connection is switched to local inside the loop, once per employee. The list
                // was read from the server before.
                foreach (Funcionario func in funcionarios)
                {
                    Connection.Instance.changeToLocal();
                    id = func.Codigo;
                    // Saved with false and false as flags. The upload in upFuncionarios passes
                    // false and true to the same call.
                    FuncionarioBLL.saveTransaction(func, false, false);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FUNCIONARIOS sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no funcionário ", id, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no funcionário " + id + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        // Caixa
        public static void syncCaixas()
        {
            // Code of the cash register being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Caixa> caixas = CaixaBLL.listAllBridge();
				totalReg = caixas.Count;

                Connection.Instance.changeToLocal();
                foreach (Caixa caixa in caixas)
                {
                    codigo = caixa.Codigo;
                    CaixaBLL.save(caixa);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CAIXA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no caixa ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no caixa " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        // Administradora Cartão
        public static void syncAdmin_Cartao()
        {
            // Code of the card administrator being saved. This is the value the error lines
            // report.
            int codigo = 0;
            String nome = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<AdministradoraCartao> admCartoes = AdministradoraCartaoBLL.listAllBridge();
				totalReg = admCartoes.Count;

                Connection.Instance.changeToLocal();
                foreach (AdministradoraCartao admCartao in admCartoes)
                {
                    codigo = admCartao.Codigo;
                    nome = admCartao.Nome;
                    AdministradoraCartaoBLL.save(admCartao);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela ADMIN CARTÃO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na administradora de cartão ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na administradora de cartão " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        // Classes de Impostos
        public static void syncClassesImposto()
        {
            // Code of the tax class being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<ClasseImposto> classesImpostos = ClasseImpostoBLL.listAllBridge();
				totalReg = classesImpostos.Count;

                Connection.Instance.changeToLocal();
                foreach (ClasseImposto ci in classesImpostos)
                {
                    codigo = ci.Codigo;
                    // Saved through saveForBridge, as the per-UF rules are.
                    ClasseImpostoBLL.saveForBridge(ci);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CLASSES IMPOSTO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na classe de imposto ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na classe de imposto " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncClassesImpostoOperacao()
        {
            // Operation code of the link being saved. Rows sharing an operation report the same
            // value.
            Int32 operacao = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<ClasseImpostoOperacao> classesImpostosOperacao = ClasseImpostoOperacaoBLL.listAllBridge();
				totalReg = classesImpostosOperacao.Count;

                Connection.Instance.changeToLocal();
                foreach (ClasseImpostoOperacao cio in classesImpostosOperacao)
                {
                    operacao = cio.Operacao__Codigo;
                    ClasseImpostoOperacaoBLL.save(cio, false);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CLASSE IMPOSTO OPERACAO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na classe imp. operação (operação) ", operacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na classe imp. operação (operação) " + operacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncClassesImpostoOperacaoUf()
        {
            // Ide of the parent tax-class operation. This is what the error line reports for a
            // failing UF rule.
            Guid cioIde = Guid.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<ClasseImpostoOperacaoUf> classesImpostosOperacaoUf = ClasseImpostoOperacaoUfBLL.listAllBridge();
				totalReg = classesImpostosOperacaoUf.Count;

                Connection.Instance.changeToLocal();
                foreach (ClasseImpostoOperacaoUf cioUf in classesImpostosOperacaoUf)
                {
                    cioIde = cioUf.ClasseImpostoOperacao__Ide;
                    ClasseImpostoOperacaoUfBLL.saveForBridge(cioUf);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CLASSE IMPOSTO OPERACAO UF sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na classe imp. operação uf (Classe imp operação) ", cioIde, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na classe imp. operação uf (Classe imp operação) " + cioIde + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncGrupoMalaDireta()
        {
            // Code of the mailing group being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Grupo_Mala_Direta> grupos = Grupo_Mala_DiretaBLL.listAllBridge();
				totalReg = grupos.Count;

                Connection.Instance.changeToLocal();
                foreach (Grupo_Mala_Direta gp in grupos)
                {
                    codigo = gp.Codigo;
                    Grupo_Mala_DiretaBLL.save(gp);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela GRUPO MALA DIRETA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no grupo mala direta ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no grupo mala direta " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncConfiguracao()
        {
            // Config name of the row being saved.
            String config = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Configuracao> configuracoes = ConfiguracaoBLL.listAllBridge();

                // A configuração do usuário e da máquina do bridge não é trafegada
				Bridge_Config bridgeConfig = new Bridge_Config();
				// Both config objects are created only to read their TELA values for the filter
				// below.
				BuscaPreco_Config buscaPrecoConfig = new BuscaPreco_Config();

				// Counted before filtering, so the success line includes rows that were skipped.
				totalReg = configuracoes.Count;

                Connection.Instance.changeToLocal();
                foreach (Configuracao c in configuracoes)
                {
					config = c.Config;
					// A row is saved only when its screen matches neither of the two excluded
					// screens.
					if (c.Tela != bridgeConfig.TELA && c.Tela != buscaPrecoConfig.TELA)
						ConfiguracaoBLL.save(c, true);
				}
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CONFIGURACAO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na configuração ", config, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na configuração " + config + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncKeys()
        {
            // Type and branch of the key being saved, both reported in the error line, as in tipo:
            // 2, filial: 1.
            Int32 tipo = 0;
            Int32 filial = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Keys> keys = KeysBLL.listAllBridge();
				totalReg = keys.Count;

                Connection.Instance.changeToLocal();
                // Local keys are loaded once and passed to every save, so each server key is
                // matched against the same snapshot.
                List<Keys> keysLocal = KeysBLL.listAll();
                foreach (Keys key in keys)
                {
                    tipo = key.Tipo;
                    filial = key.Filial;
                    KeysBLL.saveToBridge(key, keysLocal);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela KEYS sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4}{5}{6} {7}", step, ">------ Erro: Falha na key tipo: ", tipo, ", filial: ", filial, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na key tipo: " + tipo + ", filial: " + filial + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncNFeWebservices()
        {
            // ID of the web service row being saved.
            Int32 id = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<NFe_WebService> nfeWebservices = NFe_WebServicesBLL.listAllBridge();
				totalReg = nfeWebservices.Count;

                Connection.Instance.changeToLocal();
                foreach (NFe_WebService nfe in nfeWebservices)
                {
                    id = nfe.ID;
                    NFe_WebServicesBLL.save(nfe);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela NFe_WebServicesBLL sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no WebService (ID) ", id, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no WebService (ID) " + id + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncUnidades()
        {
            // Description of the unit being handled. The delete below uses the Unidade field
            // instead.
            String unidade = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Unidades> unidades = UnidadeBLL.listAllBridge();

				totalReg = unidades.Count;

                Connection.Instance.changeToLocal();
                //Delete em tabela de point-of-sale
                foreach (Unidades uni in unidades)
                {
                    unidade = uni.Descricao;
                    // Each unit is deleted locally before being saved again, replacing it rather
                    // than merging it.
                    UnidadeBLL.del(uni.Unidade);
                    // Saved with false, after del removed the local row keyed by the same Unidade
                    // value.
                    UnidadeBLL.save(uni, false);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela UNIDADES sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na unidade ", unidade, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na unidade " + unidade + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncArea_Impressao()
        {
            // Code of the print area being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Area_Impressao> areas = Area_ImpressaoBLL.listAllBridge();
				totalReg = areas.Count;

                Connection.Instance.changeToLocal();
                foreach (Area_Impressao imp in areas)
                {
                    codigo = imp.Codigo;
                    Area_ImpressaoBLL.save(imp);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela AREA IMPRESSAO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na área de impressão (código) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na área de impressão (código) " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncSetor()
        {
            // Code of the sector being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Setor> setores = SetorBLL.listAllBridge();
				totalReg = setores.Count;

                Connection.Instance.changeToLocal();
                foreach (Setor setor in setores)
                {
                    codigo = setor.Codigo;
                    SetorBLL.save(setor);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela SETOR sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no setor (código) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no setor (código) " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncMesa()
        {
            // Number of the mesa row being saved, reported as número.
            Int32 numero = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Mesa> mesas = MesaBLL.listAllBridge();
				totalReg = mesas.Count;

                Connection.Instance.changeToLocal();
                foreach (Mesa mesa in mesas)
                {
                    numero = mesa.Numero;
                    MesaBLL.save(mesa);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MESA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na mesa (número) ", numero, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na mesa (número) " + numero + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncBanco()
        {
            // Code of the bank being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Banco> bancos = BancoBLL.listAllBridge();
				totalReg = bancos.Count;

                Connection.Instance.changeToLocal();
                foreach (Banco banco in bancos)
                {
                    codigo = banco.Codigo;
                    BancoBLL.save(banco);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela BANCO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no banco (código) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no banco (código) " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncPlanoContaUm()
        {
            // Code of the level-1 account-plan row being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<PlanoConta1> planoContas1 = PlanoConta1BLL.listAllBridge();
				totalReg = planoContas1.Count;

                Connection.Instance.changeToLocal();
                foreach (PlanoConta1 pc1 in planoContas1)
                {
                    codigo = pc1.Codigo;
                    // Level 1 is the last of the three levels that downloadTabelas calls, after
                    // levels 3 and 2.
                    PlanoConta1BLL.save(pc1);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PLANO CONTAS 1 sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no plano conta 1 (código) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no plano conta 1 (código) " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncPlanoContaDois()
        {
            // Code of the level-2 account-plan row being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<PlanoConta2> planoContas2 = PlanoConta2BLL.listAllBridge();
				totalReg = planoContas2.Count;

                Connection.Instance.changeToLocal();
                foreach (PlanoConta2 pc2 in planoContas2)
                {
                    codigo = pc2.Codigo;
                    PlanoConta2BLL.save(pc2);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PLANO CONTAS 2 sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no plano conta 2 (código) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no plano conta 2 (código) " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

		public static void syncPlanoContaTres()
		{
			// Code of the level-3 account-plan row, the first level downloadTabelas saves.
			Int32 codigo = 0;

			try
			{
				Connection.Instance.changeToBridge();
				List<PlanoConta3> planoContas3 = PlanoConta3BLL.listAllBridge();
				totalReg = planoContas3.Count;

				Connection.Instance.changeToLocal();
				foreach (PlanoConta3 pc3 in planoContas3)
				{
					codigo = pc3.Codigo;
					PlanoConta3BLL.save(pc3);
				}
				logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PLANO CONTAS 3 sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
			}
			catch (Exception ex)
			{
				logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no plano conta 3 (código) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
				errorHistory += "Erro: Falha no plano conta 3 (código) " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
			}
			finally
			{
				worker.ReportProgress(10);
			}
		}

		public static void syncFormaPagamento()
        {
            // Description of the payment form being saved.
            String descricao = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<FormaPagamento> listPagto = FormaPagamentoBLL.listAllBridge();
				totalReg = listPagto.Count;

                Connection.Instance.changeToLocal();
                foreach (FormaPagamento pagto in listPagto)
                {
                    descricao = pagto.Descricao;
                    // No installments are written here. syncFormaPagamentoParcela, which
                    // downloadTabelas calls next, saves them.
                    FormaPagamentoBLL.saveOnlyFormaPagamento(pagto);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FORMA PAGAMENTO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na forma de pagamento ", descricao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na forma de pagamento " + descricao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFormaPagamentoParcela()
        {
            // Composite key of the installment being saved.
            String identificacao = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<FormaPagamentoParcela> listPagtoParcela = FormaPagamentoParcelaBLL.listAllBridge();
				totalReg = listPagtoParcela.Count;

                Connection.Instance.changeToLocal();
                foreach (FormaPagamentoParcela pagtoparcela in listPagtoParcela)
                {
                    // Builds a key such as Parcela: 2 Forma pagamento: followed by the form's Ide.
                    identificacao = "Parcela: " + pagtoparcela.Parcela + " Forma pagamento: " + pagtoparcela.FormaPagamento__Ide;
                    FormaPagamentoParcelaBLL.save(pagtoparcela);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PARCELA FORMA PAGAMENTO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na parcela da forma de pagamento: ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na parcela da forma de pagamento: " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncVeiculos()
        {
            // Code of the vehicle being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Veiculo> veiculos = VeiculoBLL.listAllBridge();
				totalReg = veiculos.Count;
                // As with employees, the local connection is set inside the loop for every
                // vehicle.
                foreach (Veiculo veiculo in veiculos)
                {
                    Connection.Instance.changeToLocal();
                    codigo = veiculo.Codigo;
                    VeiculoBLL.save(veiculo, false, false);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela VEICULO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no veículo ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no veículo " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncPessoaReceituario()
        {
            // Id of the prescription being saved.
            Int32 id = 0;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = PessoaReceituarioBLL.countPessoaReceituario();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    // Paged through listAllBridge. upPessoaReceituario uses the same call on the
                    // local connection.
                    List<PessoaReceituario> listPessRecei = PessoaReceituarioBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (PessoaReceituario pessRecei in listPessRecei)
                    {
                        id = pessRecei.Id;
                        PessoaReceituarioBLL.save(pessRecei);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PESSOA RECEITUARIO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na pessoa com Id: ", id, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na pessoa com Id: " + id + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncPessoaReceituarioDetalhes()
        {
            // Id of the prescription detail being saved.
            Int32 id = 0;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = PessoaReceituarioDetalhesBLL.countPessoaReceituarioDetalhes();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<PessoaReceituarioDetalhes> listPessReceiDetalhes = PessoaReceituarioDetalhesBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (PessoaReceituarioDetalhes pessDetalhes in listPessReceiDetalhes)
                    {
                        id = pessDetalhes.Id;
                        PessoaReceituarioDetalhesBLL.save(pessDetalhes);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PESSOA RECEITUARIO DETALHES sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no detalhes de receituario com Id: ", id, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no detalhes de receituario com Id: " + id + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncProdutoValidade()
        {
            // Id of the product validity row being saved.
            Int32 id = 0;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = ProdutoValidadeBLL.countProdutoValidade();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<ProdutoValidade> listProdutoValidade = ProdutoValidadeBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (ProdutoValidade prodVal in listProdutoValidade)
                    {
                        id = prodVal.Id;
                        ProdutoValidadeBLL.save(prodVal);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO VALIDADE sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na validade: ", id, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na validade: " + id + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncBudget()
        {
            // Ide of the budget being saved.
            Guid ide = Guid.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = BudgetBLL.countBudget();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<Budget> listBudget = BudgetBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (Budget bdg in listBudget)
                    {
                        ide = bdg.Ide;
                        BudgetBLL.save(bdg);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela BUDGET sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no Budget: ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no Budget: " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncProdutoCodigoAdicional()
        {
            // Ide of the additional product code being saved.
            Guid ide = Guid.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				// Counted through countByBridge on the server.
				Int32 countRegisters = ProdutoCodigoAdicionalBLL.countByBridge();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<ProdutoCodigoAdicional> listProdutoCodigoAdicional = ProdutoCodigoAdicionalBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (ProdutoCodigoAdicional prod in listProdutoCodigoAdicional)
                    {
                        ide = prod.Ide;
                        ProdutoCodigoAdicionalBLL.save(prod);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO CODIGO ADICIONAL sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no Budget: ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no Budget: " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFuncionarioRelatorioFavorito()
        {
            // Ide of the favorite-report link being saved.
            Guid ide = Guid.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToBridge();
				Int32 countRegisters = FuncionarioRelatorioFavoritoBLL.countByBridge();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToBridge();
                    List<FuncionarioRelatorioFavorito> listFunRelFav = FuncionarioRelatorioFavoritoBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToLocal();
                    foreach (FuncionarioRelatorioFavorito funRelFav in listFunRelFav)
                    {
                        ide = funRelFav.Ide;
                        FuncionarioRelatorioFavoritoBLL.save(funRelFav);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FUNCIONARIO RELATORIO FAVORITO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no Relatorio favorito: ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no Relatorio favorito: " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncCustomReport()
        {
            // Name of the custom report being saved.
            String nome = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<CustomReport> lstCustomReport = CustomReportBLL.listAllBridge();
				totalReg = lstCustomReport.Count;

                Connection.Instance.changeToLocal();
                foreach (CustomReport customReport in lstCustomReport)
                {
                    nome = customReport.Nome;
                    CustomReportBLL.save(customReport);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CUSTOM REPORT sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no custom report ", nome, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no custom report " + nome + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Uploads local employees to the server. Then, back on local, each employee's code is
        /// updated, so the station takes the code assigned on the server. Both loops use the same
        /// list, so every employee is saved remotely before any local code changes.
        /// </summary>
        public static void upFuncionarios()
        {
            String codigo = String.Empty;
            // Count of local employees read, shown in the success line.
            Int32 countReg = 0;

            try
            {
				Connection.Instance.changeToLocal();
				// Called with the local connection active, so the same listAllBridge used for
				// download reads the station's employees here.
				List<Funcionario> funcionarios = FuncionarioBLL.listAllBridge();
				countReg = funcionarios.Count;

                foreach (Funcionario func in funcionarios)
                {
                    // Switched to the server inside the loop, once for each employee.
                    Connection.Instance.changeToBridge();
                    codigo = func.Codigo.ToString();
                    // Saved on the server with false and true as flags. The download passes false
                    // and false.
                    FuncionarioBLL.saveTransaction(func, false, true);
                }
                // Codes are updated only after every employee was saved on the server. A failure
                // midway leaves all local codes unchanged.
                Connection.Instance.changeToLocal();
                foreach (Funcionario func in funcionarios)
                {
                    codigo = func.Codigo.ToString();
                    FuncionarioBLL.upCodigo(func);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FUNCIONARIOS sincronizada com sucesso! (" + countReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no funcionário ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no funcionário " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
				worker.ReportProgress(10);
				// Ends on local because the loop above leaves the connection pointing at the
				// server.
				Connection.Instance.changeToLocal();
            }
        }

        public static void syncProdutoGrade()
        {
            // Product code of the grade row being saved.
            String produto = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<ProdutoGrade> listProdutoGrade = ProdutoGradeBLL.listAllBridge();
				totalReg = listProdutoGrade.Count;

                Connection.Instance.changeToLocal();
                foreach (ProdutoGrade grade in listProdutoGrade)
                {
                    produto = grade.Produto__Codigo;
                    //Usa o método de saveTransaction que salva no banco local sem mexer no update
                    ProdutoGradeBLL.saveTransaction(grade);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO GRADE sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na grade do produto (código) ", produto, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na grade do produto (código) " + produto + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

		public static void syncProdutoInsumo()
		{
			// Code of the input product being saved.
			String codigo = string.Empty;

			try
			{
				Connection.Instance.changeToBridge();
                List<ProdutoInsumo> listProdutoInsumo = ProdutoInsumoBLL.listAllBridge();
                totalReg = listProdutoInsumo.Count;

				Connection.Instance.changeToLocal();
				foreach (ProdutoInsumo insumo in listProdutoInsumo)
				{
                    codigo = insumo.ProdutoInsumo__Codigo;
					ProdutoInsumoBLL.save(insumo);
				}
				logHistory += string.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO INSUMO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
			}
			catch (Exception ex)
			{
				logHistory += string.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no produto insumo (código) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
				errorHistory += "Erro: Falha no produto insumo (código) " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
			}
			finally
			{
				worker.ReportProgress(10);
			}
		}

        public static void syncProdutoComposicao()
        {
            // Product code of the composition row being saved.
            String produto = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<ProdutoComposicao> listProdutoComposicao = ProdutoComposicaoBLL.listAllBridge();
				totalReg = listProdutoComposicao.Count;

                Connection.Instance.changeToLocal();
                foreach (ProdutoComposicao composicao in listProdutoComposicao)
                {
                    produto = composicao.Produto__Codigo;
                    //Usa o método de saveOnlyComposicao que salva no banco local sem mexer no update
					ProdutoComposicaoBLL.saveOnlyComposicao(composicao, false);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO COMPOSICAO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na composição do produto (código) ", produto, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na composição do produto (código) " + produto + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncTabela_Preco()
        {
            // Name of the price table being saved.
            String nome = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<TabelaPreco> lstTabelasPreco = TabelaPrecoBLL.listAllBridge();
				totalReg = lstTabelasPreco.Count;

                Connection.Instance.changeToLocal();
                foreach (TabelaPreco tpreco in lstTabelasPreco)
                {
                    nome = tpreco.Nome;
                    TabelaPrecoBLL.save(tpreco);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela TABELA DE PREÇOS sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na tabela de preço ", nome, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na tabela de preço " + nome + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncProduto_Comissao()
        {
            // Product code of the commission row being saved.
            String produto = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Produto_Comissao> lstProdutoComissao = Produto_ComissaoBLL.listAllBridge();
				totalReg = lstProdutoComissao.Count;

                Connection.Instance.changeToLocal();
                foreach (Produto_Comissao comissao in lstProdutoComissao)
                {
                    produto = comissao.Produto__Codigo;
                    Produto_ComissaoBLL.save(comissao);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO COMISSAO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na comissão do produto (código) ", produto, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na comissão do produto (código) " + produto + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncClassificacao_Mercadologica()
        {
            // Composite key of the classification being saved.
            String cod = string.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Classificacao_Mercadologica> lstClassificacaoMercadologica = Classificacao_MercadologicaBLL.listAllBridge();
				totalReg = lstClassificacaoMercadologica.Count;

                Connection.Instance.changeToLocal();
                // A lambda is needed because save takes the item by ref, and a foreach variable
                // cannot be passed by ref.
                lstClassificacaoMercadologica.ForEach(i =>
                {
                    // Key built from the four ids, for example 1 - 2 - 3 - 4.
                    cod = i.ClasseId + " - " + i.SubclasseId + " - " + i.GrupoId + " - " + i.FamiliaId;
                    Classificacao_MercadologicaBLL.save(ref i);
                });
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CLASSIFICACAO MERCADOLOGICA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na classificação mercadológica (código) ", cod, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na classificação mercadológica (código) " + cod + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncOS_Tipo()
        {
            // Ide of the service-order type being saved.
            String ide = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<OS_Tipo> lstOsTipo = OS_TipoBLL.listAllBridge();
				totalReg = lstOsTipo.Count;

                Connection.Instance.changeToLocal();
                foreach (OS_Tipo ostipo in lstOsTipo)
                {
                    ide = ostipo.Ide.ToString();
                    OS_TipoBLL.save(ostipo);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela OS Tipo sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na OS Tipo ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na OS Tipo " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncOS_Situacao()
        {
            // Ide of the service-order situation being saved.
            String ide = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<OS_Situacao> lstOsSituacao = OS_SituacaoBLL.listAllBridge();
				totalReg = lstOsSituacao.Count;

                Connection.Instance.changeToLocal();
                foreach (OS_Situacao ossit in lstOsSituacao)
                {
                    ide = ossit.Ide.ToString();
                    OS_SituacaoBLL.save(ossit);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela OS Situação sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na OS Situação ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na OS Situação " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncClasses()
        {
            // Code of the class being saved, also used for the filter below.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Classe> classes = ClasseBLL.listAllBridge();
				totalReg = classes.Count;

                Connection.Instance.changeToLocal();
                foreach (Classe c in classes)
                {
                    codigo = c.Codigo;
                    // Codes 9999 and 0 are skipped for classes, subclasses, groups, families,
                    // brands, colors and sizes. Those rows stay as the local database has them.
                    if ((!codigo.Equals(9999)) && (codigo.isNotZero()))
                        //Usa o método de saveTransaction que salva no banco local sem mexer no update
                        ClasseBLL.saveTransaction(c);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CLASSES sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na classe ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na classe " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncSubClasses()
        {
            // Code of the subclass being saved and filtered.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Subclasse> subclasses = SubclasseBLL.listAllBridge();
				totalReg = subclasses.Count;

                Connection.Instance.changeToLocal();
                foreach (Subclasse sc in subclasses)
                {
                    codigo = sc.Codigo;
                    if ((!codigo.Equals(9999)) && (codigo.isNotZero()))
                        //Usa o método de saveTransaction que salva no banco local sem mexer no update
                        SubclasseBLL.saveTransaction(sc);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela SUBCLASSES sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na subclasse ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na subclasse " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncGrupo()
        {
            // Code of the group being saved and filtered.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Grupo> grupos = GrupoBLL.listAllBridge();
				totalReg = grupos.Count;

                Connection.Instance.changeToLocal();
                foreach (Grupo g in grupos)
                {
                    codigo = g.Codigo;
                    if ((!codigo.Equals(9999)) && (codigo.isNotZero()))
                        //Usa o método de saveTransaction que salva no banco local sem mexer no update
                        GrupoBLL.saveTransaction(g);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela GRUPO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no grupo ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no grupo " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFamilia()
        {
            // Code of the family being saved and filtered.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Familia> familias = FamiliaBLL.listAllBridge();
				totalReg = familias.Count;

                Connection.Instance.changeToLocal();
                foreach (Familia f in familias)
                {
                    codigo = f.Codigo;
                    if ((!codigo.Equals(9999)) && (codigo.isNotZero()))
                        //Usa o método de saveTransaction que salva no banco local sem mexer no update
                        FamiliaBLL.saveTransaction(f);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FAMILIA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na família ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na família " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncMarca()
        {
            // Code of the brand being saved and filtered.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Marca> marcas = MarcaBLL.listAllBridge();
				totalReg = marcas.Count;

                Connection.Instance.changeToLocal();
                foreach (Marca m in marcas)
                {
                    codigo = m.Codigo;
                    if ((!codigo.Equals(9999)) && (codigo.isNotZero()))
                        //Usa o método de saveTransaction que salva no banco local sem mexer no update
                        MarcaBLL.saveTransaction(m);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MARCA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na marca ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na marca " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFinanceiroCaixa()
        {
            // Ide of the cash entry being saved, as text.
            String identificacao = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Financeiro_Caixa> finCaixa = Financeiro_CaixaBLL.listAllBridge();
				totalReg = finCaixa.Count;

                Connection.Instance.changeToLocal();
                foreach (Financeiro_Caixa fc in finCaixa)
                {
                    identificacao = fc.Ide.ToString();
                    Financeiro_CaixaBLL.save(fc);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FINANCEIRO CONTA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no registro ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no registro " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncPartner()
        {
            // Ide of the partner being saved, as text.
            String identificacao = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Partner> partners = PartnerBLL.listAllBridge();
				totalReg = partners.Count;

                Connection.Instance.changeToLocal();
                foreach (Partner partner in partners)
                {
                    identificacao = partner.Ide.ToString();
                    PartnerBLL.save(partner);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PARTNER sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na partner ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no partner " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncCor()
        {
            // Code of the color being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Cor> cores = CorBLL.listAllBridge();
				totalReg = cores.Count;

                Connection.Instance.changeToLocal();
                foreach (Cor c in cores)
                {
                    codigo = c.Codigo;
                    // Filtered rows are not saved, but they are still counted in totalReg and in
                    // the success line.
                    if ((!codigo.Equals(9999)) && (codigo.isNotZero()))
                        CorBLL.save(c);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela COR sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na cor ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na cor " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncTamanho()
        {
            // Code of the size being saved.
            Int32 codigo = 0;

            try
            {
                Connection.Instance.changeToBridge();
                List<Tamanho> listTamanho = TamanhoBLL.listAllBridge();
                totalReg = listTamanho.Count;

                Connection.Instance.changeToLocal();
                foreach (Tamanho tamanho in listTamanho)
                {
                    codigo = tamanho.Codigo;
                    if ((!codigo.Equals(9999)) && (codigo.isNotZero()))
                        TamanhoBLL.save(tamanho);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela TAMANHO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no tamanho ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no tamanho " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncProducao()
        {
            // Order of the production row being saved.
            String ordem = String.Empty;

            try
            {
                Connection.Instance.changeToBridge();
                List<Producao> listProducao = ProducaoBLL.listAllBridge();
                totalReg = listProducao.Count;

                Connection.Instance.changeToLocal();
                foreach (Producao producao in listProducao)
                {
                    ordem = producao.Ordem;
                    ProducaoBLL.saveOnlyProducao(producao, true, true);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FABRICACAO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na fabricação (código) ", ordem, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na fabricação (código) " + ordem + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncProducaoProduto()
        {
            // Code of the production product being saved.
            String codigo = String.Empty;

            try
            {
                Connection.Instance.changeToBridge();
                List<ProducaoProduto> listProducaoProduto = ProducaoProdutoBLL.listAllBridge();
                totalReg = listProducaoProduto.Count;

                Connection.Instance.changeToLocal();
                foreach (ProducaoProduto producaoProduto in listProducaoProduto)
                {
                    codigo = producaoProduto.ProducaoProduto__Codigo;
                    ProducaoProdutoBLL.save(producaoProduto);
                }
                logHistory += string.Format("{0}{1}{2}", step, ">------ Tabela PRODUTO INSUMO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += string.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no produto insumo (código)) ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no produto insumo (código) " + codigo + "  - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncCentroCusto()
        {
            // Code of the cost center being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<CentroCusto> ccs = CentroCustoBLL.listAllBridge();
				totalReg = ccs.Count;

                Connection.Instance.changeToLocal();
                foreach (CentroCusto cc in ccs)
                {
                    codigo = cc.Codigo;
                    // Zero codes are skipped for cost centers, countries and gardens. Unlike
                    // classes, 9999 is accepted here.
                    if (codigo.isNotZero())
                        CentroCustoBLL.save(cc);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CENTROS DE CUSTO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no centro de custo ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no centro de custo " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncPais()
        {
            // Code of the country being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Pais> paises = PaisBLL.listAllBridge();
				totalReg = paises.Count;

                Connection.Instance.changeToLocal();
                foreach (Pais pais in paises)
                {
                    codigo = pais.Codigo;
                    if (codigo.isNotZero())
                        PaisBLL.save(pais);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela País sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no país ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no país " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncJardim()
        {
            // Code of the garden being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Jardim> jardins = JardimBLL.listAllBridge();
				totalReg = jardins.Count;

                Connection.Instance.changeToLocal();
                foreach (Jardim j in jardins)
                {
                    codigo = j.Codigo;
                    if (codigo.isNotZero())
                        //Usa o método de saveTransaction que salva no banco local sem mexer no update
                        JardimBLL.saveTransaction(j);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela Jardim sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no jardim ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no jardim " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncCFOP()
        {
            // Code of the CFOP being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Cfop> cfops = CfopBLL.listAllBridge();
				totalReg = cfops.Count;

                Connection.Instance.changeToLocal();
                foreach (Cfop cfop in cfops)
                {
                    codigo = cfop.Codigo;
                    CfopBLL.save(cfop);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CFOP sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no CFOP ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no CFOP " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncRomaneio()
        {
            // Numero of the romaneio being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Romaneio> romaneios = RomaneioBLL.listAllBridge();
				totalReg = romaneios.Count;

				Connection.Instance.changeToLocal();
				foreach (Romaneio r in romaneios)
				{
					codigo = r.Numero;
					RomaneioBLL.save(r);
				}
				logHistory += string.Format("{0}{1}{2}", step, ">------ Tabela ROMANEIO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
			}
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no ROMANEIO ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no ROMANEIO " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncMovimentoEmprestimo()
        {
            // Sequencia of the loan movement being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<MovimentoEmprestimo> movimentosEmprestimo = MovimentoEmprestimoBLL.listAllBridge();
				totalReg = movimentosEmprestimo.Count;

                Connection.Instance.changeToLocal();
                foreach (MovimentoEmprestimo movimentoEmprestimo in movimentosEmprestimo)
                {
                    codigo = movimentoEmprestimo.Sequencia;
                    // Saved through saveToBridge on the local connection.
                    MovimentoEmprestimoBLL.saveToBridge(movimentoEmprestimo);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO EMPRESTIMO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no MOVIMENTO EMPRESTIMO ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no MOVIMENTO EMPRESTIMO " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncMovimentoEmprestimoAcerto()
        {
            // Ide of the loan settlement being saved, as text.
            String codigo = String.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<MovimentoEmprestimoAcerto> movimentosEmprestimoAcerto = MovimentoEmprestimoAcertoBLL.listAllBridge();
				totalReg = movimentosEmprestimoAcerto.Count;

                Connection.Instance.changeToLocal();
                foreach (MovimentoEmprestimoAcerto movimentoEmprestimoAcerto in movimentosEmprestimoAcerto)
                {
                    codigo = movimentoEmprestimoAcerto.Ide.ToString();
                    MovimentoEmprestimoAcertoBLL.save(movimentoEmprestimoAcerto);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO EMPRESTIMO ACERTO sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no MOVIMENTO EMPRESTIMO ACERTO ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no MOVIMENTO EMPRESTIMO ACERTO " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncObrigacaoIcms()
        {
            // Ide of the ICMS obligation being saved.
            String identificacao = string.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<ObrigacaoIcms> obrigacaosIcms = ObrigacaoIcmsBLL.listAllBridge();
				totalReg = obrigacaosIcms.Count;

                Connection.Instance.changeToLocal();
                foreach (ObrigacaoIcms objIcms in obrigacaosIcms)
                {
                    identificacao = objIcms.Ide.ToString();
                    ObrigacaoIcmsBLL.saveTransaction(objIcms);
                }
                logHistory += string.Format("{0} >------ Tabela OBRIGAÇÃO ICMS sincronizada com sucesso! (" + totalReg + " registros) {1}", step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += string.Format("{0} >------ Erro: Falha na OBRIGAÇÃO ICMS {1} - {2}  {3}", step, identificacao, ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na OBRIGAÇÃO ICMS " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncTabelaSimplesNacional()
        {
            // Ide of the Simples Nacional row being saved.
            String identificacao = string.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<TabelaSimplesNacional> tabelaSimplesNacionals = TabelaSimplesNacionalBLL.listAllBridge();
				totalReg = tabelaSimplesNacionals.Count;

                Connection.Instance.changeToLocal();
                foreach (TabelaSimplesNacional tabSimp in tabelaSimplesNacionals)
                {
                    identificacao = tabSimp.Ide.ToString();
                    TabelaSimplesNacionalBLL.save(tabSimp);
                }
                logHistory += string.Format("{0} >------ Tabela TABELA SIMPLES NACIONAL sincronizada com sucesso! (" + totalReg + " registros) {1}", step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += string.Format("{0} >------ Erro: Falha na TABELA SIMPLES NACIONAL {1} - {2}  {3}", step, identificacao, ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na TABELA SIMPLES NACIONAL " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncTabelaSimplesNacionalFaturamento()
        {
            // Ide of the Simples Nacional revenue row being saved.
            String identificacao = string.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<TabelaSimplesNacionalFaturamento> tabelaSimplesNacionalFaturamentos = TabelaSimplesNacionalFaturamentoBLL.listAllBridge();
				totalReg = tabelaSimplesNacionalFaturamentos.Count;

                Connection.Instance.changeToLocal();
                foreach (TabelaSimplesNacionalFaturamento tabSimpFat in tabelaSimplesNacionalFaturamentos)
                {
                    identificacao = tabSimpFat.Ide.ToString();
                    TabelaSimplesNacionalFaturamentoBLL.save(tabSimpFat);
                }
                logHistory += string.Format("{0} >------ Tabela TABELA SIMPLES NACIONAL FATURAMENTO sincronizada com sucesso! (" + totalReg + " registros) {1}", step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += string.Format("{0} >------ Erro: Falha na TABELA SIMPLES NACIONAL FATURAMENTO {1} - {2}  {3}", step, identificacao, ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na TABELA SIMPLES NACIONAL FATURAMENTO " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFoto()
        {
            // Ide of the photo being saved.
            String identificacao = string.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<Foto> fotos = FotoBLL.listAllBridge();
				totalReg = fotos.Count;

                Connection.Instance.changeToLocal();
                foreach (Foto foto in fotos)
                {
                    identificacao = foto.Ide.ToString();
                    // Photos are saved by Ide. Photos that no longer match a product are removed
                    // later, in syncProdutos.
                    FotoBLL.save(foto);
                }
                logHistory += string.Format("{0} >------ Tabela Foto sincronizada com sucesso! (" + totalReg + " registros) {1}", step, Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += string.Format("{0} >------ Erro: Falha na Foto {1} - {2}  {3}", step, identificacao, ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na Foto " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFuncionarioFuncao()
        {
            // Code of the employee function being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<FuncionarioFuncao> funcionariosFuncao = FuncionarioFuncaoBLL.listAllBridge();
				totalReg = funcionariosFuncao.Count;

                Connection.Instance.changeToLocal();
                foreach (FuncionarioFuncao funcionarioFuncao in funcionariosFuncao)
                {
                    codigo = funcionarioFuncao.Codigo;
                    // Saved through saveComLogTransaction, as the sector, schedule and variation
                    // tables are.
                    FuncionarioFuncaoBLL.saveComLogTransaction(funcionarioFuncao);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FuncionarioFuncao sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na função ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na função " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFuncionarioSetor()
        {
            // Code of the employee sector being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<FuncionarioSetor> funcionariosSetor = FuncionarioSetorBLL.listAllBridge();
				totalReg = funcionariosSetor.Count;

                Connection.Instance.changeToLocal();
                foreach (FuncionarioSetor funcionarioSetor in funcionariosSetor)
                {
                    codigo = funcionarioSetor.Codigo;
                    FuncionarioSetorBLL.saveComLogTransaction(funcionarioSetor);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FuncionarioSetor sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no setor ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no setor " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncFilialSocio()
        {
            // Ide of the partner and code of its branch, both shown in the error line, as in Falha
            // no socio <ide> da filial 1.
            String identificacao = string.Empty;
            Int32 filialCodigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<FilialSocio> filialsSocio = FilialSocioBLL.listAllBridge();
				totalReg = filialsSocio.Count;

                Connection.Instance.changeToLocal();
                foreach (FilialSocio filialSocio in filialsSocio)
                {
                    identificacao = filialSocio.Ide.ToString();
                    filialCodigo = filialSocio.Filial__Codigo;
                    FilialSocioBLL.saveTransaction(filialSocio);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FilialSocio sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2} da filial {3} - {4} {5}", step, ">------ Erro: Falha no socio ", identificacao, filialCodigo, ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no socio " + identificacao + " da filial " + filialCodigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncJornadaTrabalho()
        {
            // Code of the work schedule being saved, as text.
            string codigo = String.Empty;

            try
            {
                Connection.Instance.changeToBridge();
                List<JornadaTrabalho> listJornadaTrabalho = JornadaTrabalhoBLL.listAllBridge();
                totalReg = listJornadaTrabalho.Count;

                Connection.Instance.changeToLocal();
                foreach (JornadaTrabalho jornadaTrabalho in listJornadaTrabalho)
                {
                    codigo = jornadaTrabalho.Codigo.ToString();
                    JornadaTrabalhoBLL.saveComLogTransaction(jornadaTrabalho);
                }

                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela JornadaTrabalho sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na jornada ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na jornada " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncTipoJornadaTrabalho()
        {
            // Code of the schedule type being saved, as text.
            string codigo = String.Empty;

            try
            {
                Connection.Instance.changeToBridge();
                List<TipoJornadaTrabalho> listTipoJorndanda = TipoJornadaTrabalhoBLL.listAllBridge();
                totalReg = listTipoJorndanda.Count;

                Connection.Instance.changeToLocal();
                foreach (TipoJornadaTrabalho tipoJornadaTrabalho in listTipoJorndanda)
                {
                    codigo = tipoJornadaTrabalho.Codigo.ToString();
                    TipoJornadaTrabalhoBLL.saveComLogTransaction(tipoJornadaTrabalho);
                }

                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FuncionarioFuncao sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no tipo da jornada ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no tipo da jornada " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncTipoVariacao()
        {
            // Code of the variation type being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<TipoVariacao> tiposVariacao = TipoVariacaoBLL.listAllBridge();
				totalReg = tiposVariacao.Count;

                Connection.Instance.changeToLocal();
                foreach (TipoVariacao tipoVariacao in tiposVariacao)
                {
                    codigo = tipoVariacao.Codigo;
                    TipoVariacaoBLL.saveComLogTransaction(tipoVariacao);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela TipoVariacao sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no tipo ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no tipo " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncVariacao()
        {
            // Code of the variation being saved.
            Int32 codigo = 0;

            try
            {
				Connection.Instance.changeToBridge();
				List<Variacao> variacoes = VariacaoBLL.listAllBridge();
				totalReg = variacoes.Count;

                Connection.Instance.changeToLocal();
                foreach (Variacao variacao in variacoes)
                {
                    codigo = variacao.Codigo;
                    VariacaoBLL.saveComLogTransaction(variacao);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela Variacao sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na Variacao ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na Variacao " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void syncProdutoVariacao()
        {
            // Ide of the product-variation link being saved.
            string identificacao = string.Empty;

            try
            {
				Connection.Instance.changeToBridge();
				List<ProdutoVariacao> produtosVariacao = ProdutoVariacaoBLL.listAllBridge();
				totalReg = produtosVariacao.Count;

                Connection.Instance.changeToLocal();
                foreach (ProdutoVariacao produtoVariacao in produtosVariacao)
                {
                    identificacao = produtoVariacao.Ide.ToString();
                    ProdutoVariacaoBLL.saveComLogTransaction(produtoVariacao);
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela ProdutoVariacao sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no ProdutoVariacao ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na ProdutoVariacao " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

		//Upload
        public static void upTransferencias()
        {
			// Cleared before the first half, which fills it with the station's own count.
			totalReg = 0;
            // Holds the Ide while sending and the sequence while updating or receiving, so an
            // error names whichever key the failing step used.
            string sequence = String.Empty;
            // Offset 0 for the first half, which reads the station's own transfers.
            resetValues();

            try
            {
				#region Busca transferências do próprio BDE
				Connection.Instance.changeToLocal();
				// Counted on the local connection with true. The server half below counts with
				// false.
				totalReg = TransferenciaBLL.countTransferencia(true);
				Int32 loops = (totalReg % TAKE).isZero() ? totalReg / TAKE : totalReg / TAKE + 1;

				logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload das transferências e atualizando as da estação ", Environment.NewLine);
				worker.ReportProgress(10);
				for (Int32 i = 0; i < loops; i++)
				{
                    Connection.Instance.changeToLocal();
                    // Reads a page of local transfers with the same flag as the count.
                    List<Transferencia> listTransf = TransferenciaBLL.listByBridge(true);
                    SKIP += TAKE;

                    // Each page is written to the server before any local sequence is touched.
                    Connection.Instance.changeToBridge();
					foreach (Transferencia transferencia in listTransf)
					{
						sequence = transferencia.Ide.ToString();
						// saveToBridge is called here with the server connection active.
						TransferenciaBLL.saveToBridge(transferencia);
					}
					// Sequences are updated only after the whole page reached the server. A
					// failure mid-page leaves every local sequence of that page unchanged.
					Connection.Instance.changeToLocal();
					foreach (Transferencia transferencia in listTransf)
					{
						sequence = transferencia.Sequencia.ToString();
						TransferenciaBLL.upSequencia(transferencia);
					}
				}
				#endregion

				#region Busca todas as transferências feitas no servidor
				// Offset back to 0, because the server half pages its own list from the start.
				resetValues();
				Connection.Instance.changeToBridge();
				// Counted on the server with false. This overwrites the local count in totalReg.
				totalReg = TransferenciaBLL.countTransferencia(false);
				loops = (totalReg % TAKE).isZero() ? totalReg / TAKE : totalReg / TAKE + 1;

				for (Int32 i = 0; i < loops; i++)
				{
					Connection.Instance.changeToBridge();
					List<Transferencia> listTransf = TransferenciaBLL.listByBridge(false);
					SKIP += TAKE;

					Connection.Instance.changeToLocal();
					foreach (Transferencia transferencia in listTransf)
					{
						sequence = transferencia.Sequencia.ToString();
						// The same saveToBridge call as in the first half, now with the local
						// connection active.
						TransferenciaBLL.saveToBridge(transferencia);
					}
				}
				#endregion
				// The count reported is that of the second half only, the transfers read from the
				// server.
				logHistory += string.Format("{0}{1}{2}", step, ">------ Tabela TRANSFERENCIA sincronizada com sucesso! (" + totalReg + " registros) ", Environment.NewLine);
			}
			catch (Exception ex)
            {
				logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha na transferência ", sequence, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha na transferência " + sequence + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Uploads local clients without registration validation. The station then takes the
        /// server-assigned code of each client.
        /// </summary>
        public static void upClientes()
        {
            // Holds the Ide while saving on the server and the code while updating locally.
            String codigo = String.Empty;
            resetValues();

            try
            {
                Connection.Instance.changeToLocal();
                // Counted on the local connection, so the page count reflects the station's
                // clients.
                Int32 countRegisters = Cli_ForBLL.countCliFor();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                // Logged before the first page, with its own progress tick.
                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload dos clientes e atualizando os da estação ", Environment.NewLine);
                worker.ReportProgress(10);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Cli_For> listCliFor = Cli_ForBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Cli_For cliFor in listCliFor)
                    {
                        codigo = cliFor.Ide.ToString();
                        //Não valida cadastro cliente
                        Cli_ForBLL.save(cliFor, Cli_For.VALIDACAO_CADASTRO_CLIENTE.NAO);
                    }

                    // Codes are updated only after the whole page reached the server. A failure in
                    // the loop above leaves that page's local codes unchanged.
                    Connection.Instance.changeToLocal();
                    foreach (Cli_For cliFor in listCliFor)
                    {
                        codigo = cliFor.Codigo.ToString();
                        Cli_ForBLL.upCodigo(cliFor);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela CLI_FOR sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no cliente/fornecedor ", codigo, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no cliente/fornecedor " + codigo + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void upEnderecoPessoa()
        {
            // Ide of the address being sent.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				// Counted on local, with the same count call the download uses on the server.
				Int32 countRegisters = EnderecoPessoaBLL.countEnderecoPessoa();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<EnderecoPessoa> listEndPessoa = EnderecoPessoaBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (EnderecoPessoa endpessoa in listEndPessoa)
                    {
                        ide = endpessoa.Ide.ToString();
                        // The plain save writes to the server here because the bridge connection
                        // is active.
                        EnderecoPessoaBLL.save(endpessoa);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela EnderecoPessoa sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no endereço ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no endereço " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // No switch back to local in this finally. The next upload, upMovimento, switches
                // to local at its start.
                worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Pages local movements up to the server. Then, on local, each movement is marked as sent
        /// and its products are settled. The products are settled last because that step removes
        /// the movement's local items.
        /// </summary>
        public static void upMovimento()
        {
            // Sequence or Ide of the movement, whichever getSeqOrIde returns, kept for the error
            // lines.
            String seqOrIde = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				// Counted with false on the local connection.
				Int32 countRegisters = MovimentoBLL.countMovimentos(false);
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload dos movimentos e atualizando os da estação ", Environment.NewLine);
                worker.ReportProgress(10);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Movimento> listMov = MovimentoBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Movimento mov in listMov)
                    {
                        seqOrIde = mov.getSeqOrIde;
                        // Saved on the server with false as the flag.
                        MovimentoBLL.saveToBridge(mov, false);
                    }

                    // Station updates for the page start only after every movement of the page was
                    // saved on the server.
                    Connection.Instance.changeToLocal();
                    foreach (Movimento mov in listMov)
					{
						seqOrIde = mov.getSeqOrIde;
                        MovimentoBLL.upMovimentoEstacao(mov);
						//Deve passar a efetivação dos produtos por último, pois ele remove os itens do movimento local
						mov.ProdutosOnlyEntradaSaidaMaisEstorno.ForEach(movProduto => Movimento_ProdutoBLL.upEfetivacaoBridge(movProduto));
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                // Whether seqOrIde is a sequence or an Ide is resolved by MovimentoBLL, so the
                // error names the right kind of key.
                logHistory += String.Format("{0}{1}", step, ">------ Erro: Falha no movimento ("+MovimentoBLL.getTypeSeqOrIde(seqOrIde));
                logHistory += String.Format("{0}{1}{2}{3} {4}", ") ", seqOrIde, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento (" + MovimentoBLL.getTypeSeqOrIde(seqOrIde) + ") " + seqOrIde + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				// Every upload ends on local, so the next step never starts on the server by
				// accident.
				Connection.Instance.changeToLocal();
            }
        }

        public static void upMovimento_Financeiro()
        {
            // Ide of the financial line being sent.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				// Counted on local to size the paging.
				Int32 countRegisters = Movimento_FinanceiroBLL.countMovimentoFinanceiro();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Movimento_Financeiro> listMovFin = Movimento_FinanceiroBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Movimento_Financeiro movFin in listMovFin)
                    {
                        ide = movFin.Ide.ToString();
                        // Each financial record is sent through old_save with a null second
                        // argument.
                        Movimento_FinanceiroBLL.old_save(movFin, null);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO FINANCEIRO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no movimento financeiro (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento financeiro (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        public static void upMovimento_TEF()
        {
            // Ide of the TEF row being sent.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				// Counted on local to size the paging.
				Int32 countRegisters = MovimentoTEFBLL.countMovimentoTEF();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Movimento_TEF> listMovTEF = MovimentoTEFBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Movimento_TEF movTef in listMovTEF)
                    {
                        ide = movTef.Ide.ToString();
                        MovimentoTEFBLL.save(movTef);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO TEF sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no movimento tef (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento tef (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        /// <summary>
        /// Two rounds per page. The first saves each NFe on the server and keeps those returned
        /// with a non-empty Ide. The second saves the kept ones again with the local connection
        /// active, because the server-side save has to return to the local base to finish. The
        /// existing comment says this matters for NFC-e.
        /// </summary>
        public static void upMovimento_NFe()
        {
            String ide = String.Empty;
			// Collects the rows that the server save returned with a non-empty Ide.
			List<Movimento_NFe> movimentosNfeAtualizadoMovimento = new List<Movimento_NFe>();
			resetValues();

            try
            {
                Connection.Instance.changeToLocal();
				// Counted on local with false. The page read below uses the same flag.
				Int32 countRegisters = Movimento_NFeBLL.countMovimentoNFe(false);
				Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Movimento_NFe> listMovNfe = Movimento_NFeBLL.listByBridge(false);

                    Connection.Instance.changeToBridge();
                    foreach (Movimento_NFe movNfe in listMovNfe)
                    {
                        ide = movNfe.Ide.ToString();

                        // The first round saves with false on the server and keeps what the call
                        // returns, not the row that was sent.
                        Movimento_NFe movimentoNfeAtualizadoMovimento = Movimento_NFeBLL.saveToBridge(movNfe, false);
						if (movimentoNfeAtualizadoMovimento.Ide.isNotEmpty())
							movimentosNfeAtualizadoMovimento.Add(movimentoNfeAtualizadoMovimento);
                    }

					//DEVE FAZER ESSE PROCEDIMENTO EM SEGUIDA POIS O BLL DO BRIDGE USA O executeScriptBridgeReturningIda E ELE TEM QUE RETORNAR A BASE LOCAL PARA EXECUTAR O EXECUTO
					//DENTRO DELE É IMPORTANTE CASO SEJA NFCE
					Connection.Instance.changeToLocal();
					foreach (Movimento_NFe movNfe in movimentosNfeAtualizadoMovimento)
					{
						// Error lines from this round carry the note number, not the Ide.
						ide = movNfe.Numero_Nota.ToString();
						Movimento_NFeBLL.saveToBridge(movNfe, true);
					}

					// Unlike the other uploads, SKIP moves only after both rounds of the page are
					// done.
					SKIP += TAKE;
				}
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO NFe sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no movimento nfe (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento nfe (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        public static void upMovimento_NFe_Evento()
        {
            // Ide of the NF-e event being sent.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				// Counted on local to size the paging.
				Int32 countRegisters = Movimento_NFe_EventoBLL.countMovimentoNFeEvento();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Movimento_NFe_Evento> listMovNfeEvento = Movimento_NFe_EventoBLL.listByBridge(false);
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Movimento_NFe_Evento movNfeEv in listMovNfeEvento)
                    {
                        ide = movNfeEv.Ide.ToString();
                        Movimento_NFe_EventoBLL.save(movNfeEv);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO NFE EVENTO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no movimento nfe evento (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento nfe evento (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        public static void upMovimento_Mesa()
        {
            // Ide of the mesa movement being sent.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				// Counted on local to size the paging.
				Int32 countRegisters = Movimento_MesaBLL.countMovimentoMesa();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Movimento_Mesa> listMovMesa = Movimento_MesaBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Movimento_Mesa movMesa in listMovMesa)
                    {
                        ide = movMesa.Ide.ToString();
                        Movimento_MesaBLL.save(movMesa, false, false, true);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO MESA sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no movimento mesa (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento mesa (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        public static void upMovimento_OS()
        {
            // Ide of the service-order movement being sent or updated.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				Int32 countRegisters = Movimento_OSBLL.countMovimentoOS();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Movimento_OS> listMovOs = Movimento_OSBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Movimento_OS movOs in listMovOs)
                    {
                        ide = movOs.Ide.ToString();
                        Movimento_OSBLL.saveToBridge(movOs, false);
                    }

					// Station updates run only after the whole page reached the server.
					Connection.Instance.changeToLocal();
					foreach (Movimento_OS movOs in listMovOs)
					{
						ide = movOs.Ide.ToString();
						Movimento_OSBLL.upMovimento_OSEstacao(movOs);
					}
				}
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO OS sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no movimento OS (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento OS (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        public static void upFinanceiroConta()
        {
            // Ide of the account being handled.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				Int32 countRegisters = Financeiro_ContaBLL.countFinanceiroContas();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Financeiro_Conta> listFinConta = Financeiro_ContaBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    // Walks the page through Reverse, which LINQ buffers into a separate sequence.
                    // RemoveAll on listFinConta inside the loop therefore does not disturb the
                    // iteration.
                    foreach (Financeiro_Conta finConta in listFinConta.Reverse<Financeiro_Conta>())
                    {
                        ide = finConta.Ide.ToString();

						// Reads the server copy of the same account, which decides whether this
						// account is sent or taken from the server.
						Financeiro_Conta financeiroContaServidor = Financeiro_ContaBLL.get(finConta.Ide);

						// When the server already has the account as transferred, the server
						// version overwrites the local copy. It is then dropped from the list, so
						// the local save below does not undo it.
						if (financeiroContaServidor.Status.Equals(Util.Enumerators.Registro.Status.Transferido.toInt()))
						{
							Connection.Instance.changeToLocal();
							Financeiro_ContaBLL.save(financeiroContaServidor, false);

							Connection.Instance.changeToBridge();
							listFinConta.RemoveAll(conta => conta.Ide.Equals(financeiroContaServidor.Ide));
						}
						else
							Financeiro_ContaBLL.saveToBridge(finConta, financeiroContaServidor);
                    }

					Connection.Instance.changeToLocal();
					// Accounts that were uploaded are saved again locally to record their synced
					// state.
					foreach (Financeiro_Conta finConta in listFinConta)
					{
						ide = finConta.Ide.ToString();
						Financeiro_ContaBLL.save(finConta, false);
					}
				}
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FINANCEIRO CONTA sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no financeiro conta (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no financeiro conta (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        public static void upFinanceiroCaixa()
        {
            // Ide of the cash entry being sent.
            String ide = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				Int32 countRegisters = Financeiro_CaixaBLL.countFinanceiroCaixas();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
					// Links are collected anew for each page.
					List<Financeiro_Caixa_Link> listFinCaixaLink = new List<Financeiro_Caixa_Link>();

					Connection.Instance.changeToLocal();
                    // The page is read on local, and its links are read on local too, before the
                    // switch to the server.
                    List<Financeiro_Caixa> listFinCaixa = Financeiro_CaixaBLL.listByBridge();
                    SKIP += TAKE;

					//Pega os links de cada movimento financeiro para ir junto com a entidade, não podendo ir apenas os links que foram alterados
					foreach (Financeiro_Caixa finCaixa in listFinCaixa)
					{
						// Links are gathered from local before switching to the server. Both the
						// child and parent links of each cash entry are sent, not just changed
						// ones.
						listFinCaixaLink.AddRange(Financeiro_Caixa_LinkBLL.listLinkFilho(finCaixa.Ide));
                        listFinCaixaLink.AddRange(Financeiro_Caixa_LinkBLL.listLinkPai(finCaixa.Ide));
					}

					Connection.Instance.changeToBridge();
					foreach (Financeiro_Caixa finCaixa in listFinCaixa)
                    {
                        ide = finCaixa.Ide.ToString();
                        // Entries are saved one by one before the links, which setLinkBridge
                        // writes for the whole page at once.
                        Financeiro_CaixaBLL.saveToBridge(finCaixa);
                    }

					//Salva os links no servidor, pois o save do espelhamento os exclui
					Financeiro_Caixa_LinkBLL.setLinkBridge(listFinCaixaLink);
				}
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FINANCEIRO CAIXA sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no financeiro caixa (Ide) ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no financeiro caixa (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

		public static void upFinanceiroCaixaMov()
        {
            // Ide of the cash session being sent or updated.
            String ide = String.Empty;
            Int32 caixaMov = 0;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				Int32 countRegisters = Financeiro_Caixa_MovBLL.countFinanceiroCaixaMov();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                // Logged without a progress report, unlike the other upload header lines.
                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload dos movimentos financeiros e atualizando os da estação ", Environment.NewLine);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<Financeiro_Caixa_Mov> listFinCaixaMov = Financeiro_Caixa_MovBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (Financeiro_Caixa_Mov finCaixa in listFinCaixaMov)
                    {
                        ide = finCaixa.Ide.ToString();
                        // A server cash-session number is assigned to each session before saving
                        // it there. The local copy is then updated so the station uses the same
                        // number.
                        Financeiro_Caixa_MovBLL.nextCaixaMovNumeroForBridge(finCaixa);
                        Financeiro_Caixa_MovBLL.save(finCaixa);
                    }

                    // Local sessions are updated only after the whole page was saved on the
                    // server.
                    Connection.Instance.changeToLocal();
                    foreach (Financeiro_Caixa_Mov finCaixa in listFinCaixaMov)
                    {
                        ide = finCaixa.Ide.ToString();
                        caixaMov = finCaixa.Mov_Caixa;
                        Financeiro_Caixa_MovBLL.upCaixaMov(finCaixa);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela FINANCEIRO CAIXA MOV sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}", step, ">------ Erro: Falha no financeiro caixa mov (Ide) ");
                logHistory += String.Format("{0} - {1} {2}", ide, ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no financeiro caixa mov (Ide) " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        /// <summary>
        /// Copies the local branch's last NF-e, NFC-e and CF-e numbers and series onto every bridge
        /// activation record on the server. Nothing happens when the branch code is zero.
        /// </summary>
        public static void upLastNF()
        {
            String identificacao = String.Empty;

            try
            {
				Connection.Instance.changeToLocal();
				// The branch is read on the local connection, before the switch to the server.
				Filial filial = FilialBLL.getToBridge();

				// A zero branch code skips the server update, but the success line is still
				// written.
				if (filial.Codigo.isNotZero())
				{
					Connection.Instance.changeToBridge();
					// Read on the server and updated in place, each record saved with old_save and
					// true.
					List<Usuarios_Ativos_Log> usuarioAtivos = Usuarios_Ativos_LogBLL.getAllBridge();
					foreach (Usuarios_Ativos_Log ativo in usuarioAtivos)
					{
						ativo.NFCe_Numero = filial.NFCe_Numero;
						ativo.NFCe_Serie = filial.NFCe_Serie;
						ativo.NFe_Numero = filial.NFe_Numero;
						ativo.NFe_Serie = filial.NFe_Serie;
						ativo.CFeNumero = filial.CFeNumero;
						ativo.CFeSerie = filial.CFeSerie;
						Usuarios_Ativos_LogBLL.old_save(ativo, true);
					}
				}

                logHistory += String.Format("{0}{1}{2}", step, ">------ Dados da última NFe e NFCe sincronizados com sucesso! ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}", step, ">------ Erro: Falha na sincronização da NFe/NFCe - " + ex.getExceptionMessage() + " ", Environment.NewLine);
                errorHistory += "Erro: Falha na sincronização da NFe/NFCe - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        /// <summary>
        /// Uploads recipient manifests, forcing all BLOB fields to be sent. The connection is set
        /// back to the server after each save, because the save may leave it elsewhere.
        /// </summary>
        public static void upManifestosDestinatario()
        {
            // Ide of the manifest being sent.
            Guid ide = Guid.Empty;
            resetValues();

            try
            {
				//A primeira tabela a ser enviada, CASO tenha transmitido, tem uma trigger que preenche a chave a ser enviada no evento, para não precisar trafegar a tabela
				//de chaves dos manifestos e nem seus e-mails, devido ao problema de segurança
				Connection.Instance.changeToLocal();
				// Counted on local to size the paging.
				Int32 countRegisters = ManifestoDestinatarioBLL.countManifestoDestinatario();
				Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload dos manifestos e atualizando os da estação ", Environment.NewLine);
                worker.ReportProgress(10);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<ManifestoDestinatario> listManifestosDestinatario = ManifestoDestinatarioBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (ManifestoDestinatario manifestoDestinatario in listManifestosDestinatario)
                    {
                        ide = manifestoDestinatario.Ide;
						//Aqui está sendo forçado a enviar todos os campos BLOB para que não haja perda de informação, o que vinha ocorrendo
						ManifestoDestinatarioBLL.saveByBridge(manifestoDestinatario);

						Connection.Instance.changeToBridge();
					}
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MANIFESTO DESTINATÁRIO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no manifesto ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no manifesto " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
				Connection.Instance.changeToLocal();
            }
        }

        /// <summary>
        /// Events are sent after manifests, since a server trigger fills the key each event relies
        /// on. An event not sent is picked up again on the next run.
        /// </summary>
        public static void upManifestosDestinatarioEvento()
        {
            // Ide of the manifest event being sent.
            Guid ide = Guid.Empty;
            resetValues();

            try
            {
                Connection.Instance.changeToLocal();
                // Counted on local to size the paging.
                Int32 countRegisters = ManifestoDestinatarioEventoBLL.countManifestoDestinatarioEvento();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload dos manifestos e atualizando os da estação ", Environment.NewLine);
                worker.ReportProgress(10);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<ManifestoDestinatarioEvento> listManifestosDestinatarioEvento = ManifestoDestinatarioEventoBLL.listByBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (ManifestoDestinatarioEvento manifestoDestinatarioEvento in listManifestosDestinatarioEvento)
                    {
                        ide = manifestoDestinatarioEvento.Ide;
                        //Caso aconteça algo de errado ele irá na próxima iteração pegar o evento novamente e fazer o save, garantindo o envio
                        ManifestoDestinatarioEventoBLL.saveByBridge(manifestoDestinatarioEvento);

                        Connection.Instance.changeToBridge();
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MANIFESTO DESTINATÁRIO EVENTO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no evento de manifesto ", ide, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no evento de manifesto " + ide + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }

        public static void upPessoaReceituario()
        {
            // Ide of the prescription being sent, as text.
            String identificacao = String.Empty;
            resetValues();

            try
            {
                Connection.Instance.changeToLocal();
                Int32 countRegisters = PessoaReceituarioBLL.countPessoaReceituario();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload das pessoas receituarios e atualizando os da estação ", Environment.NewLine);
                worker.ReportProgress(10);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
					// listAllBridge on the local connection reads the station's rows page by page.
					List<PessoaReceituario> listPessoaReceituario = PessoaReceituarioBLL.listAllBridge();
					SKIP += TAKE;

					Connection.Instance.changeToBridge();
					foreach (PessoaReceituario pessoarecei in listPessoaReceituario)
					{
						identificacao = pessoarecei.Ide.ToString();
						PessoaReceituarioBLL.save(pessoarecei);
					}
				}
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PESSOA RECEITUARIO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no PESSOA RECEITUARIO ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no PESSOA RECEITUARIO " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // No switch to local here. upPessoaReceituarioDetalhes, the next upload, switches
                // at its start.
                worker.ReportProgress(10);
            }
        }

        public static void upPessoaReceituarioDetalhes()
        {
            // Ide of the prescription detail being sent, as text.
            String identificacao = String.Empty;
            resetValues();

            try
            {
                Connection.Instance.changeToLocal();
                Int32 countRegisters = PessoaReceituarioDetalhesBLL.countPessoaReceituarioDetalhes();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload das pessoas receituarios detalhes e atualizando os da estação ", Environment.NewLine);
                worker.ReportProgress(10);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<PessoaReceituarioDetalhes> listPessoaReceituarioDetalhes = PessoaReceituarioDetalhesBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (PessoaReceituarioDetalhes pessoarecei in listPessoaReceituarioDetalhes)
                    {
                        identificacao = pessoarecei.Ide.ToString();
                        PessoaReceituarioDetalhesBLL.save(pessoarecei);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela PESSOA RECEITUARIO DETALHES sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no PESSOA RECEITUARIO DETALHES ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no PESSOA RECEITUARIO DETALHES " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
            }
        }

        public static void upMovimentoDocumentoReferenciado()
        {
            // Ide of the referenced document being sent, as text.
            String identificacao = String.Empty;
            resetValues();

            try
            {
                Connection.Instance.changeToLocal();
                Int32 countRegisters = MovimentoDocumentoReferenciadoBLL.countMovimentoDocumentoReferenciado();
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;

                logHistory += String.Format("{0}{1}{2}", step, ">------ Fazendo upload dos documentos referenciados", Environment.NewLine);
                worker.ReportProgress(10);
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<MovimentoDocumentoReferenciado> listMovimentoDocumentoReferenciado = MovimentoDocumentoReferenciadoBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (MovimentoDocumentoReferenciado movimentoDocumentoReferenciado in listMovimentoDocumentoReferenciado)
                    {
                        identificacao = movimentoDocumentoReferenciado.Ide.ToString();
                        MovimentoDocumentoReferenciadoBLL.save(movimentoDocumentoReferenciado);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO DOCUMENTO REFERENCIADO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no MOVIMENTO DOCUMENTO REFERENCIADO ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no MOVIMENTO DOCUMENTO REFERENCIADO " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // No switch to local here. upMovimentoNFeCartaCorrecao, called next, switches to
                // local first.
                worker.ReportProgress(10);
            }
        }

        public static void upMovimentoNFeCartaCorrecao()
        {
            // Ide of the correction letter being sent.
            String identificacao = String.Empty;
            resetValues();

            try
            {
				Connection.Instance.changeToLocal();
				// Counted on local with false to size the paging.
				Int32 countRegisters = MovimentoNFeCartaCorrecaoBLL.countMovimentoNFeCartaCorrecao(false);
                Int32 loops = (countRegisters % TAKE).isZero() ? countRegisters / TAKE : countRegisters / TAKE + 1;
                for (Int32 i = 0; i < loops; i++)
                {
                    Connection.Instance.changeToLocal();
                    List<MovimentoNFeCartaCorrecao> listMovimentoNFeCartaCorrecao = MovimentoNFeCartaCorrecaoBLL.listAllBridge();
                    SKIP += TAKE;

                    Connection.Instance.changeToBridge();
                    foreach (MovimentoNFeCartaCorrecao movEspecie in listMovimentoNFeCartaCorrecao)
                    {
                        identificacao = movEspecie.Ide.toString();
                        MovimentoNFeCartaCorrecaoBLL.save(movEspecie);
                    }
                }
                logHistory += String.Format("{0}{1}{2}", step, ">------ Tabela MOVIMENTO NFe CARTA CORREÇÂO sincronizada com sucesso! (" + countRegisters + " registros) ", Environment.NewLine);
            }
            catch (Exception ex)
            {
                logHistory += String.Format("{0}{1}{2}{3}{4} {5}", step, ">------ Erro: Falha no movimento nfe carta correção (Ide) ", identificacao, " - ", ex.getExceptionMessage(), Environment.NewLine);
                errorHistory += "Erro: Falha no movimento nfe  carta correção (Ide) " + identificacao + " - " + ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }
		#endregion

		#region Métodos Auxiliares
		/// <summary>
		/// When bridge mode is on, switches to the server and marks BridgeServer.
		/// changeToLocalIfBridgeOn uses that flag, so only a switch made here is undone.
		/// </summary>
		public static void changeToBridgeIfBridgeOn()
		{
			try
			{
				// Nothing changes when bridge mode is off, and BridgeServer keeps its value.
				if (Login.get.ModoBridge)
				{
					Connection.Instance.changeToBridge();
					Login.get.BridgeServer = true;
				}
			}
			catch { throw; }
		}

		/// <summary>
		/// Returns to local only if bridge mode is on and the connection was switched by
		/// changeToBridgeIfBridgeOn. Otherwise the connection is left as it is.
		/// </summary>
		public static void changeToLocalIfBridgeOn()
		{
			try
			{
                if (Login.get.ModoBridge && Login.get.BridgeServer)
				{
					Connection.Instance.changeToLocal();
					Login.get.BridgeServer = false;
				}
			}
			catch { throw; }
		}
		#endregion

		/// <summary>
		/// Start message for the log. A default start date means all records; otherwise it names
		/// the day as dd/MM/yyyy, for example 05/03/2024.
		/// </summary>
		public static string getMensagemInicioSincronia()
        {
            // Only StartDate is checked. The end of the range never appears in the message.
            if (DateRangeToSync.StartDate.isDefaultDate())
                return "> Iniciando sincronia de todos os registros... " + Environment.NewLine;
            else
                return "> Iniciando sincronia de registros referentes ao dia " + DateRangeToSync.StartDate.ToString("dd/MM/yyyy") + " " + Environment.NewLine;
        }

        /// <summary>
        /// End message matching the start message, using the same default-date rule.
        /// </summary>
        public static string getMensagemFimSincronia()
        {
            if (DateRangeToSync.StartDate.isDefaultDate())
                return "> Finalizada sincronia de todos os registros. " + Environment.NewLine;
            else
                return "> Finalizada sincronia de registros referentes ao dia " + DateRangeToSync.StartDate.ToString("dd/MM/yyyy") + " " + Environment.NewLine;
        }
	}
}
