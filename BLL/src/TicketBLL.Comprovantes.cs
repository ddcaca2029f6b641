/*
 * Prints thermal-printer receipts for cash-drawer withdrawals, deposits, opening change funds and
 * customer credit, plus a helper that lists a kit's sub-items. Each public method builds a
 * PrintDocument aimed at Impressoras.printTicket and attaches a PrintPage handler. That handler
 * first sets the shared static drawing fields (g, marginWidth, marginLeft, height, width), then
 * writes lines through printDefault, printCenter and printDash, so those fields must be set before
 * any of those calls. A missing printer name surfaces as ExceptionFP. Other exceptions are mostly
 * rewrapped into a generic message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using Zen.Barcode;
using PrintDialog = System.Windows.Controls.PrintDialog;

namespace BLL {
	public partial class TicketBLL : PrintDocument {

		/// <summary>
		/// Draws through printDefault, so it belongs inside a page handler that has already set the
		/// shared drawing fields. Prints the kit's sub-items, then under each sub-item its
		/// combinations (with their own additionals) and its own additionals. With cancelamento
		/// true, each level uses the children whose Cancelado_Data is at or after the parent's
		/// Cancelado_Data instead of the not-cancelled lists.
		/// </summary>
		private static void printItensKitAreaImpressao(Movimento_Produto item, int fontSize, bool cancelamento = false) {
			var itensKitNaoCancelados = item.ItensKitNaoCancelados;
			// In cancellation mode, if the kit item was cancelled at 10:00, sub-items cancelled at
			// 10:00 or later are listed and one cancelled at 09:50 is not.
			if (cancelamento) itensKitNaoCancelados = item.ItensKit.Where(i => i.Cancelado_Data >= item.Cancelado_Data).ToList();

			// When nothing qualifies, the method returns before printing the blank line and "Itens
			// do Kit:" header, so no empty section appears.
			if(!itensKitNaoCancelados.Any()) return;

			printDefault("\n", FontStyle.Bold);
			printDefault("Itens do Kit:", fontSize);
			foreach (var itemKit in itensKitNaoCancelados) {
				printDefault("- " + itemKit.getFullNomeComplementoCombinado(), fontSize);
				// Notes are printed two points smaller than the item line, so fontSize must stay
				// above 2 for a usable font.
				if (!string.IsNullOrWhiteSpace(itemKit.Complemento)) printDefault("  Obs: " + itemKit.Complemento, fontSize - 2);

				var adicionaisNaoCancelados = itemKit.AdicionaisNaoCancelados;
				var combinacoesNaoCanceladas = itemKit.CombinacoesNaoCanceladas;
				if (cancelamento) {
					adicionaisNaoCancelados = itemKit.Adicionais.Where(i => i.Cancelado_Data >= itemKit.Cancelado_Data).ToList();
					combinacoesNaoCanceladas = itemKit.Combinacoes.Where(i => i.Cancelado_Data >= itemKit.Cancelado_Data).ToList();
				}

				// Combinations are printed before the sub-item's own additionals, and their
				// additionals get one extra space of indentation.
				if (combinacoesNaoCanceladas.Any()) {
					printDefault(" Combinações:", fontSize);
					foreach (var combinacoes in combinacoesNaoCanceladas) {
						// In cancellation mode each combination line carries "1/N", where N is the
						// count of selected combinations; with 3 of them every line reads " - 1/3
						// " plus the name.
						if (!cancelamento) printDefault(" - " + combinacoes.getFullNomeComplementoCombinado(), fontSize);
						else printDefault($" - 1/{ combinacoesNaoCanceladas.Count} " + combinacoes.getFullNomeComplementoCombinado(), fontSize);

						var adicionaisComNaoCancelados = combinacoes.AdicionaisNaoCancelados;
						if (cancelamento) adicionaisComNaoCancelados = combinacoes.Adicionais.Where(i => i.Cancelado_Data >= combinacoes.Cancelado_Data).ToList();

						if (adicionaisComNaoCancelados.Any()) {
							foreach (var add in adicionaisComNaoCancelados) {
								// The line starts with the additional's type description in upper
								// case, taken by casting Adicional__Tipo to the TIPO_ADICIONAL
								// enum.
								string infoAdd = "  * " + ((Adicional.TIPO_ADICIONAL)add.Adicional__Tipo).toStringDescription().ToUpper() + " ";
								// Because && binds tighter than ||, an ADICIONAL always shows its
								// quantity, while an INGREDIENTE shows it only when Qtde is
								// greater than 1. For example, an ingredient with Qtde 1 prints
								// just type and name.
								if (add.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.ADICIONAL) || add.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.INGREDIENTE) && add.Qtde > 1) infoAdd += add.getQtde_str + " ";
								infoAdd += add.Produto.getNome;
								printDefault(infoAdd, fontSize);
								if (!string.IsNullOrWhiteSpace(add.Complemento)) printDefault("   Obs: " + add.Complemento, fontSize - 2);
							}
						}
					}
				}

				// The sub-item's own additionals use the same format as the combination
				// additionals, one space less indented.
				if (adicionaisNaoCancelados.Any()) {
					foreach (var add in adicionaisNaoCancelados) {
						string infoAdd = " * " + ((Adicional.TIPO_ADICIONAL)add.Adicional__Tipo).toStringDescription().ToUpper() + " ";
						if (add.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.ADICIONAL) || add.Adicional__Tipo.Equals((int)Adicional.TIPO_ADICIONAL.INGREDIENTE) && add.Qtde > 1) infoAdd += add.getQtde_str + " ";
						infoAdd += add.Produto.getNome;
						printDefault(infoAdd, fontSize);
						if (!string.IsNullOrWhiteSpace(add.Complemento)) printDefault("  Obs: " + add.Complemento, fontSize - 2);
					}
				}
			}
		}
		/// <summary>
		/// Imprime ticket de retirada de caixa
		/// <para>Mapeamento da impressora ticket: Impressoras.printTicket</para>
		/// </summary>
		/// <param name="obj">Financeiro_Caixa_Mov da retirada</param>
		/// <param name="func">Funcionario da retirada</param>
		/// <param name="dinheiro">Valor da retirada</param>
		/// <param name="descricao">Destino/Descrição da retirada</param>
		public static void printTermica_ComprovanteRetiradaCaixa(Financeiro_Caixa_Mov obj, Funcionario func,decimal dinheiro,string descricao = "",PlanoConta1 planoConta = null, Cli_For fornecedor = null) {
			// The receipt has a header with the branch address, a large centered amount, and a
			// block naming branch, box, movement, responsible, operator, optional supplier, print
			// time, optional chart-of-accounts line and optional description.
			try {
				Font fontBold = new Font("Courier New", 8, FontStyle.Bold);
				Font fontTitulo = new Font("Courier New", 14, FontStyle.Bold);

				PrintDocument p = new PrintDocument();
				PrinterSettings i = new PrinterSettings();
				string printTicket = Impressoras.printTicket;
				// Checked before anything is queued; the ExceptionFP passes through the first
				// catch unchanged so the caller sees this message.
				if (string.IsNullOrEmpty(printTicket)) throw new ExceptionFP("Não existe impressora padrão configurada");
				p.PrinterSettings.PrinterName = printTicket;

				// The handler runs again on every Print call, and resetting height to 10 makes
				// each copy start at the top of its page.
				p.PrintPage += delegate (object sender1, PrintPageEventArgs e) {
					g = e.Graphics;
					marginWidth = e.MarginBounds.Width;
					marginLeft = e.MarginBounds.Left;
					height = 10;
					width = Impressoras.widthTicket;

					printLogoDefault(true);
					
					printDefault(Login.get.Filial.Razao,FontStyle.Bold);
					printDefault(Login.get.Filial.Endereco+ "," + Login.get.Filial.Num+" - "+Login.get.Filial.Comp, FontStyle.Bold);
					printDefault(Login.get.Filial.Bairro+" - "+Login.get.Filial.Cidade+" - "+Login.get.Filial.UF, FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printCenter("*** RETIRADA CAIXA ***", fontBold);
					printDash(new string('.', width));
					printDefault("\n", FontStyle.Bold);
					// Only this receipt passes the amount through toPositiveValue before
					// formatting it with "n".
					printCenter("Valor: R$ " + dinheiro.toPositiveValue().ToString("n"), fontTitulo);
					printDash(new string('.', width));
					printDefault("Filial:   " + Login.get.Filial.Codigo + " - " + obj.FilialObj.Nome, FontStyle.Bold);
					printDefault("Caixa:    " + obj.CaixaObj.Codigo + " - " + obj.CaixaObj.Nome, FontStyle.Bold);
					printDefault("Mov:      " + obj.Mov_Caixa, FontStyle.Bold);
					printDefault("Resp.:    " + func.Codigo + " - " + func.Apelido, FontStyle.Bold);
					printDefault("Operador: " + obj.Abertura_UsuarioObj.Codigo + " - " + obj.Abertura_UsuarioObj.Nome, FontStyle.Bold);
					// The supplier line appears only when a supplier object is given and its Ide
					// is not empty.
					if (fornecedor != null && fornecedor.Ide.isNotEmpty()) printDefault("Fornecedor: " + fornecedor.getCodigoNomeFantasia, FontStyle.Bold);
					// The date is the moment of printing, not a date stored on the movement.
					printDefault("Data:     " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
					// A chart-of-accounts line is printed only for a plan with Codigo above zero.
					if (planoConta != null && planoConta.Codigo > 0) printDefault($"P. Conta: {planoConta.Codigo} - {planoConta.Nome}", FontStyle.Bold);
					if (descricao.isNotEmpty()) printDefault("Descrição:" + descricao, FontStyle.Bold);
					printDash(new string('.', width));

					// Adds a 10-unit gap between the last dotted line and the promotional footer.
					height +=10;
					printCenter(footerPromocional, fontPromocional);
				};

				// The copy count comes from the PDV setting, else the Gourmet setting, else 1. ??
				// only falls through on null, so a PDV value of 0 is kept rather than replaced by
				// Gourmet's.
				int viasImpressao = Login.get.PDV?.QtdViasEntradaRetiradaCaixa ?? Login.get.Gourmet?.QtdViasEntradaRetiradaCaixa ?? 1;
				// Zero or negative counts still print one copy. For example, a PDV value of 0
				// gives one print, and a null PDV with Gourmet 2 gives two.
				for (int v = 0; v < (viasImpressao.isLessThanEqualToZero() ? 1 : viasImpressao); v++)
					p.Print();

			} catch (ExceptionFP) {
				throw;
			}catch (Exception) {
				// Any non-ExceptionFP failure, including errors raised inside the page handler, is
				// replaced by this message and the original exception is not attached.
				throw new Exception("Não foi possível imprimir o comprovante de retirada");
			}
		}

		/// <summary>
		/// 	/// Imprime ticket de Entrada de caixa
		///	<para>Mapeamento da impressora ticket: Impressoras.printTicket</para>
		/// </summary>
		/// <param name="obj">Financeiro_Caixa_Mov da retirada</param>
		/// <param name="func">Funcionario da retirada</param>
		/// <param name="dinheiro">Valor da entrada Ex: 50.50</param>
		/// <param name="descricao">Origem da retirada</param>
		public static void printTermica_ComprovanteEntradaCaixa(Financeiro_Caixa_Mov obj, Funcionario func, decimal dinheiro, string descricao) {
			// Same layout and copy rule as the withdrawal receipt, but the amount is printed as
			// given. The date comes from obj.Data_Alteracao, and the description line is always
			// printed even when empty.
			try {
				Font fontBold = new Font("Courier New", 8, FontStyle.Bold);
				Font fontTitulo = new Font("Courier New", 14, FontStyle.Bold);

				PrintDocument p = new PrintDocument();
				PrinterSettings i = new PrinterSettings();
				string printTicket = Impressoras.printTicket;
				if (string.IsNullOrEmpty(printTicket)) throw new ExceptionFP("Não existe impressora padrão configurada"); 
				p.PrinterSettings.PrinterName = printTicket;

				p.PrintPage += delegate (object sender1, PrintPageEventArgs e) {
					g = e.Graphics;
					marginWidth = e.MarginBounds.Width;
					marginLeft = e.MarginBounds.Left;
					height = 10;
					width = Impressoras.widthTicket;

					printLogoDefault(true);
					
					printDefault(Login.get.Filial.Razao,FontStyle.Bold);
					printDefault(Login.get.Filial.Endereco+ "," + Login.get.Filial.Num+" - "+Login.get.Filial.Comp, FontStyle.Bold);
					printDefault(Login.get.Filial.Bairro+" - "+Login.get.Filial.Cidade+" - "+Login.get.Filial.UF, FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printCenter("*** ENTRADA DE CAIXA ***", fontBold);
					printDash(new string('.', width));
					printDefault("\n", FontStyle.Bold);
					printCenter("Valor: R$ " + dinheiro.ToString("n"), fontTitulo);
					printDash(new string('.', width));
					printDefault($"Filial:      {Login.get.Filial.Codigo} - {obj.FilialObj.Nome}", FontStyle.Bold);
					printDefault($"Caixa:       {obj.CaixaObj.Codigo} - {obj.CaixaObj.Nome}", FontStyle.Bold);
					printDefault("Mov:         " + obj.Mov_Caixa, FontStyle.Bold);
					printDefault($"Resp.:       {func.Codigo} - {func.Apelido}", FontStyle.Bold);
					printDefault($"Operador:    {obj.Abertura_UsuarioObj.Codigo} - {obj.Abertura_UsuarioObj.Nome}", FontStyle.Bold);
					printDefault("Data:        " + obj.Data_Alteracao.toStringDateTimeOrEmpty(), FontStyle.Bold);
					printDefault("Descrição:   " + descricao, FontStyle.Bold);
					printDash(new string('.', width));

					height +=10;
					printCenter(footerPromocional, fontPromocional);
				};

				int viasImpressao = Login.get.PDV?.QtdViasEntradaRetiradaCaixa ?? Login.get.Gourmet?.QtdViasEntradaRetiradaCaixa ?? 1;
				for (int v = 0; v < (viasImpressao.isLessThanEqualToZero() ? 1 : viasImpressao); v++)
					p.Print();

			} catch (ExceptionFP) {
				throw;
			}catch (Exception) {
				// Non-ExceptionFP failures are reported with this fixed message and without the
				// original exception.
				throw new Exception("Não foi possível imprimir o comprovante de crédito");
			}
		}

		/// <summary>
		/// Credit receipt for an existing Financeiro_Conta: prints conta.Valor large, a barcode of
		/// client code and value, and for clients other than code 1 the current credit balance.
		/// unitOfWork is forwarded to the balance lookup.
		/// </summary>
		public static void printTermica_ComprovanteCreditoCliente(Financeiro_Conta conta, Financeiro_Caixa_Mov movCaixa, DAL.Repositorys.UnitOfWork unitOfWork = null, string descricao = "") {
			try {
				Font fontBold = new Font("Courier New", 8, FontStyle.Bold);
				Font fontTitulo = new Font("Courier New", 18, FontStyle.Bold);

				var p = new PrintDocument();
				PrinterSettings i = new PrinterSettings();
				string printTicket = Impressoras.printTicket;
				if (string.IsNullOrEmpty(printTicket)) throw new ExceptionFP("Não existe impressora padrão configurada");
				p.PrinterSettings.PrinterName = printTicket;

				p.PrintPage += delegate (object sender1, PrintPageEventArgs e) {
					g = e.Graphics;
					marginWidth = e.MarginBounds.Width;
					marginLeft = e.MarginBounds.Left;
					height = 10;
					width = Impressoras.widthTicket;

					printLogoDefault(true);
					
					printDefault(Login.get.Filial.Razao,FontStyle.Bold);
					printDefault(Login.get.Filial.Endereco+ " , " + Login.get.Filial.Num+" - "+Login.get.Filial.Comp, FontStyle.Bold);
					printDefault(Login.get.Filial.Bairro+" - "+Login.get.Filial.Cidade+" - "+Login.get.Filial.UF, FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printCenter("*** CREDITO DE CLIENTE ***", fontBold);
					printDash(new string('.', width));
					printDefault("\n", FontStyle.Bold);
					printCenter("R$ " + conta.Valor.ToString("n"), fontTitulo);
					printDefault("\n", FontStyle.Bold);

					// The barcode text is produced from the client code and the amount, then drawn
					// as Code 128 with checksum at bar height 30.
					var codeBar = Financeiro_Conta.getCodeBar_CreditoCliente(conta.Cliente.Codigo, conta.Valor);
					var code128 = BarcodeDrawFactory.Code128WithChecksum;
					var image = code128.Draw(codeBar, 30);
					// Centers the image on the margin area, e.g. Left 10, Width 280, image 200
					// wide gives x = 10 + 140 - 100 = 50, drawn at the current height.
					e.Graphics.DrawImage(image, e.MarginBounds.Left +  (e.MarginBounds.Width / 2) - (image.Width/2), height);
					// The cursor moves only 10 units plus the following blank line after the
					// barcode, whatever the image's height.
					height += 10;
					printDefault("\n", FontStyle.Bold);
					printDash(new string('.', width));

					#region MyRegion

					// Client code 1 skips the client block, so no balance lookup is made for it.
					if (!conta.Cliente.Codigo.Equals(1L)) {
						// The balance is queried while the page is being rendered, once per
						// printed copy.
						decimal saldoDisponivel = Financeiro_ContaBLL.old_getTotalCredito(conta.Cliente, unitOfWork);
						printDefault("Cliente:   " + conta.Cliente.Codigo + " - " + conta.Cliente.Nome, FontStyle.Bold);
						printDefault("Saldo total: R$ " + saldoDisponivel.ToString("n"), FontStyle.Bold);
						printDash(new string('.', width));
					}
					#endregion

					printDefault("Filial:   " + conta.Filial.Codigo + " - " + conta.Filial.Nome, FontStyle.Bold);
					printDefault("Resp.:    " + conta.Vendedor.Codigo + " - " + conta.Vendedor.Apelido, FontStyle.Bold);
					// Box, movement and operator lines are printed only when movCaixa has a
					// non-empty Ide.
					if (movCaixa.Ide.isNotEmpty()) {
						printDefault("Caixa:    " + movCaixa.CaixaObj.Codigo + " - " + movCaixa.CaixaObj.Nome, FontStyle.Bold);
						printDefault("Mov:      " + movCaixa.getMov_CaixaOrIde, FontStyle.Bold);
						printDefault("Operador: " + movCaixa.Abertura_UsuarioObj.Codigo + " - " + movCaixa.Abertura_UsuarioObj.Nome, FontStyle.Bold);
					}
					printDefault("Data:     " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
					printDefault("Descrição:   " + descricao, FontStyle.Bold);
					printDash(new string('.', width));

					height +=10;
					printCenter(footerPromocional, fontPromocional);
				};

				int viasImpressao = Login.get.PDV?.QtdViasEntradaRetiradaCaixa ?? Login.get.Gourmet?.QtdViasEntradaRetiradaCaixa ?? 1;
				for (int v = 0; v < (viasImpressao.isLessThanEqualToZero() ? 1 : viasImpressao); v++)
					p.Print();

			} catch (ExceptionFP) {
				throw;
			}catch (Exception e) {
				// Unlike the other receipts, the wrapped message appends the original exception's
				// message.
				throw new Exception("Não foi possível imprimir o comprovante de credito\n" + e.getExceptionMessage());
			}
		}

		/// <summary>
		/// Credit receipt built from a sale Movimento; the credited value is computed from the
		/// change kept as credit and any exchange total, and only one copy is printed.
		/// </summary>
		public static void printTermica_ComprovanteCreditoCliente(Movimento mov, Financeiro_Caixa_Mov movCaixa = null, decimal totalTroca = 0) {
			try {
				Font fontBold = new Font("Courier New", 8, FontStyle.Bold);
				Font fontTitulo = new Font("Courier New", 18, FontStyle.Bold);
				// With V = change credited, T = Total_Final and X = totalTroca: when V and X both
				// exceed T the result is V + X; otherwise when X exceeds T it is V + X - T. For
				// example, V 0, T 80, X 100 gives 20, and V 120, T 80, X 100 gives 220.
				decimal valor = mov.getTotalTrocoEmCredito();
				if (valor > mov.Total_Final && totalTroca > mov.Total_Final) valor += totalTroca;
				else if (valor > 0 && totalTroca > mov.Total_Final) valor += totalTroca - mov.Total_Final;
				else if(totalTroca > mov.Total_Final) valor += totalTroca - mov.Total_Final;

				var p = new PrintDocument();
				PrinterSettings i = new PrinterSettings();
				string printTicket = Impressoras.printTicket;
				if (string.IsNullOrEmpty(printTicket)) throw new ExceptionFP("Não existe impressora padrão configurada");
				p.PrinterSettings.PrinterName = printTicket;

				p.PrintPage += delegate (object sender1, PrintPageEventArgs e) {
					g = e.Graphics;
					marginWidth = e.MarginBounds.Width;
					marginLeft = e.MarginBounds.Left;
					height = 10;
					width = Impressoras.widthTicket;

					printLogoDefault(true);
					
					printDefault(Login.get.Filial.Razao,FontStyle.Bold);
					printDefault(Login.get.Filial.Endereco+ "," + Login.get.Filial.Num+" - "+Login.get.Filial.Comp, FontStyle.Bold);
					printDefault(Login.get.Filial.Bairro+" - "+Login.get.Filial.Cidade+" - "+Login.get.Filial.UF, FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printCenter("*** CREDITO DE CLIENTE ***", fontBold);
					printDash(new string('.', width));
					printDefault("\n", FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printCenter("R$ " + valor.ToString("n"), fontTitulo);
					printDefault("\n", FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);

					// The barcode encodes the computed value, not mov.Total_Final.
					var codeBar = Financeiro_Conta.getCodeBar_CreditoCliente(mov.Cli_For.Codigo, valor);
					var code128 = BarcodeDrawFactory.Code128WithChecksum;
					var image = code128.Draw(codeBar, 30);
					e.Graphics.DrawImage(image, e.MarginBounds.Left +  (e.MarginBounds.Width / 2) - (image.Width/2), height);
					height += 10;
					printDefault("\n", FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printDash(new string('.', width));

					#region MyRegion

					if (!mov.Cli_For.Codigo.Equals(1L)) {
						// Balance comes from getTotalCreditoServer with the flag true, a different
						// lookup from the Financeiro_Conta overload.
						decimal saldoDisponivel = Financeiro_ContaBLL.getTotalCreditoServer(mov.Cli_For, true);
						printDefault("Cliente:   " + mov.Cli_For.Codigo + " - " + mov.Cli_For.Nome, FontStyle.Bold);
						printDefault("Saldo total: R$ " + saldoDisponivel.ToString("n"), FontStyle.Bold);
						printDash(new string('.', width));
					}
					#endregion

					printDefault("Filial:   " + mov.Filial.Codigo + " - " + mov.Filial.Nome, FontStyle.Bold);
					printDefault("Data:     " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
					printDefault("Resp.:    " + mov.Operador.Codigo + " - " + mov.Operador.Apelido, FontStyle.Bold);
					// Without movCaixa the box is taken from the sale itself and the movement and
					// operator lines are left out.
					if (movCaixa == null)
						printDefault("Caixa:    " + mov.Caixa.Codigo + " - " + mov.Caixa.Nome, FontStyle.Bold);
					else {
						printDefault("Caixa:    " + movCaixa.CaixaObj.Codigo + " - " + movCaixa.CaixaObj.Nome, FontStyle.Bold);
						printDefault("Mov:      " + movCaixa.getMov_CaixaOrIde, FontStyle.Bold);
						printDefault("Operador: " + movCaixa.Abertura_UsuarioObj.Codigo + " - " + movCaixa.Abertura_UsuarioObj.Nome, FontStyle.Bold);
					}

					printDash(new string('.', width));

					height +=10;
					printCenter(footerPromocional, fontPromocional);
				};
				// A single Print call, so this receipt ignores the configured copy count.
				p.Print();
			} catch (ExceptionFP) {
				throw;
			}catch (Exception) {
				throw new Exception("Não foi possível imprimir o comprovante de credito");
			}
		}

		/// <summary>
		/// 	/// Imprime ticket de Fundo de Troco Inicial
		///	<para>Mapeamento da impressora ticket: Impressoras.printTicket</para>
		/// </summary>
		/// <param name="obj">Financeiro_Caixa_Mov da retirada</param>
		/// <param name="func">Funcionario da retirada</param>
		/// <param name="dinheiro">Valor da entrada Ex: 50.50</param>
		public static void printTermica_ComprovanteFundoTroco(Financeiro_Caixa_Mov obj, Funcionario func, decimal dinheiro) {
			// Opening change-fund receipt with the same header and block as the withdrawal one,
			// but without description, supplier or plan lines, and printed once.
			try {
				Font fontBold = new Font("Courier New", 8, FontStyle.Bold);
				Font fontTitulo = new Font("Courier New", 14, FontStyle.Bold);

				PrintDocument p = new PrintDocument();
				string printTicket = Impressoras.printTicket;
				if (string.IsNullOrEmpty(printTicket)) throw new ExceptionFP("Não existe impressora padrão configurada");
				p.PrinterSettings.PrinterName = printTicket;

				p.PrintPage += delegate (object sender1, PrintPageEventArgs e) {
					g = e.Graphics;
					marginWidth = e.MarginBounds.Width;
					marginLeft = e.MarginBounds.Left;
					height = 10;
					width = Impressoras.widthTicket;

					printLogoDefault(true);
					
					printDefault(Login.get.Filial.Razao,FontStyle.Bold);
					printDefault(Login.get.Filial.Endereco+ "," + Login.get.Filial.Num+" - "+Login.get.Filial.Comp, FontStyle.Bold);
					printDefault(Login.get.Filial.Bairro+" - "+Login.get.Filial.Cidade+" - "+Login.get.Filial.UF, FontStyle.Bold);
					printDefault("\n", FontStyle.Bold);
					printCenter("*** FUNDO DE TROCO ***", fontBold);
					printDash(new string('.', width));
					printDefault("\n", FontStyle.Bold);
					printCenter("Valor: R$ " + dinheiro.ToString("n"), fontTitulo);
					printDash(new string('.', width));
					printDefault("Filial:   " + Login.get.Filial.Codigo + " - " + obj.FilialObj.Nome, FontStyle.Bold);
					printDefault("Caixa:    " + obj.CaixaObj.Codigo + " - " + obj.CaixaObj.Nome, FontStyle.Bold);
					printDefault("Mov:      " + obj.Mov_Caixa, FontStyle.Bold);
					printDefault("Resp.:    " + func.Codigo + " - " + func.Apelido, FontStyle.Bold);
					printDefault("Operador: " + obj.Abertura_UsuarioObj.Codigo + " - " + obj.Abertura_UsuarioObj.Nome, FontStyle.Bold);
					printDefault("Data:     " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), FontStyle.Bold);
					printDash(new string('.', width));

					height +=10;
					printCenter(footerPromocional, fontPromocional);
				};

				p.Print();
			} catch (ExceptionFP) {
				// ExceptionFP, including the missing-printer one, is replaced by this fixed
				// message; other exception types are not caught here and reach the caller
				// unchanged.
				throw new ExceptionFP("Não foi possível imprimir o comprovante de credito");
			}
		}
	}
}
