/*
 * Adds movement operations for re-pricing items with a new price table and applying a new
 * customer's mandatory seller and table. It also finds a branch's latest effective movement date,
 * emails a ticket PDF either through the Elastic Email API or a configured SMTP server, and clones
 * an effective service order into a new outgoing movement for NF emission. Customer change is the
 * hub: changeClienteMovimento resets addresses and contacts, recalculates taxes on a UF change,
 * then calls alteraVendedorObrigatorio and alteraTabelaRecalcula, and can save the movement more
 * than once. sendMailTicket builds the subject and both bodies and picks one of the two senders by
 * the server code, and both senders write an Email_Log record.
 */
using BLL.ImpostoBLL;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using Util;
using Util.Exceptions;
using Util.Extensions;
using ElasticEmail.ApiTypes;
using ElasticEmail.Api;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Re-prices items in two passes over the same filtered list. The first pass only
        /// validates, on clones. The second applies the table to the real items. A price problem on
        /// any item therefore throws before a single item or the header has been changed.
        /// </summary>
        public static void alteraTabelaRecalcula(Movimento movimento, TabelaPreco novaTabela, bool verificaEstoque = false, bool saveMovimento = false)
        {
            // Effective movements are left untouched, with no exception.
            if (movimento.isEfetivado()) return;

            // Items whose product is both exported to the scale and sold by price are excluded, so
            // they keep their current price.
            var produtoItens = movimento.ProdutosOnlyEntradaSaida.Where(i => !(i.Produto.Exportar_Balanca && i.Produto.Venda_Por_Preco)).ToList();

            foreach (var i in produtoItens)
            {
                if (i.Produto.isValidForAlterarValorTotal())
                {
                    var valor = i.Produto.getPrecoTabela(novaTabela);

                    // A zero table price stops the whole operation, naming the item line and the
                    // table.
                    if (valor == 0) throw new ExceptionFP($"Item {i.Linha} sem preço unitário na tabela {novaTabela.Nome}");

                    // The clone takes the new unit price and its totals are computed in isolation,
                    // so the real item still holds its old values if this check throws.
                    var itemTemp = (Movimento_Produto)i.Clone();
                    itemTemp.Valor_Unit = valor;

                    new Movimento_ProdutoBLL().calcularTotais(movimento, itemTemp, true, false, false);

                    // Rejects a computed final value of zero or below. For example, a new unit
                    // price of 5 whose calculated total comes to 0 aborts here, before any item is
                    // changed.
                    if (itemTemp.Valor_Final <= 0) throw new ExceptionFP($"Item {i.Linha} com preço final menor ou igual a zero com a tabela {novaTabela.Nome}"); ;
                }
            }

            // Reached only when every eligible item passed the checks above. The same
            // isValidForAlterarValorTotal filter keeps both passes over the same items.
            foreach (var i in produtoItens)
            {
                if (i.Produto.isValidForAlterarValorTotal())
                {
                    i.Tabela_Preco = novaTabela;

                    var valorPedido = i.Produto.getPrecoTabela(novaTabela);
                    i.Valor_Unit = valorPedido;

                    new Movimento_ProdutoBLL().calcularTotais(movimento, i, true, false, false);
                }
            }

            // The header stores the table by name, while each item holds the table object itself.
            movimento.Tabela_Preco = novaTabela.Nome;

            // Header totals are rebuilt only after every item total has been recalculated.
            movimento.calcTotais();

            // Stock is verified on save only when the caller asked for it.
            if (saveMovimento)
                saveTransaction(movimento, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO, verifEstoque: verificaEstoque);
        }

        /// <summary>
        /// Copies the customer's mandatory seller to the header and every entry/exit item.
        /// Commission is recalculated only when the operation carries commission.
        /// </summary>
        public static void alteraVendedorObrigatorio(Movimento movimento, bool saveMovimento = true)
        {
            movimento.Vendedor = movimento.Cli_For.Vendedor_Obrigatorio;
            movimento.ProdutosOnlyEntradaSaida.ForEach(i =>
            {
                i.Vendedor = movimento.Cli_For.Vendedor_Obrigatorio;
                if (movimento.Operacao.Comissao)
                    i.calcComissao(i.getPercComissaoByProdutoTipo);
            });

            // Saving also requires an existing Ide and at least one item, so a new or empty
            // movement is not persisted from here.
            if (saveMovimento)
                if (movimento.Ide.isNotEmpty() && movimento.ProdutosOnlyEntradaSaida.Any())
                    saveTransaction(movimento, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO, verifEstoque: true);
        }

        public static bool isChangeUfCliente(Movimento movimento, Cli_For novoCliente)
        {
            // False for a movement with no items, even if the UF differs, so an empty movement
            // never triggers tax recalculation.
            return !movimento.Cli_For.UF.Equals(novoCliente.UF) && movimento.ProdutosOnlyEntradaSaida.Any();
        }

        /// <summary>
        /// Order matters. Addresses and contacts are reset first, then taxes follow the UF change.
        /// The mandatory seller and table come next, then the linked exchange movement, and finally
        /// a last save. With saveMovimento true, several of these steps save on their own.
        /// </summary>
        public static void changeClienteMovimento(Movimento movimento, Cli_For novoCliente, bool verificaEstoque = false, bool saveMovimento = true)
        {
            Cli_ForBLL.isValidSearchCliente(novoCliente, movimento);

            // When the customer is the same one, the current addresses and contact are kept as
            // they are.
            if (!movimento.Cli_For.Ide.Equals(novoCliente.Ide))
            {
                // Delivery and billing addresses, and the receiving contact, survive only if they
                // are among the new customer's active records. Otherwise each is replaced with an
                // empty instance.
                if (!novoCliente.EnderecosOnlyAtivo().Any(i => i.Ide.Equals(movimento.EnderecoEntrega.Ide)))
                    movimento.EnderecoEntrega = new EnderecoPessoa();

                if (!novoCliente.EnderecosOnlyAtivo().Any(i => i.Ide.Equals(movimento.EnderecoCobranca.Ide)))
                    movimento.EnderecoCobranca = new EnderecoPessoa();

                if (!novoCliente.ContatosOnlyAtivo().Any(i => i.Ide.Equals(movimento.Recebedor.Ide)))
                    movimento.Recebedor = new Cli_For_Contato();
            }

            // Must run before Cli_For is reassigned, because isChangeUfCliente compares the
            // current customer's UF with the new one.
            if (isChangeUfCliente(movimento, novoCliente))
            {
                // The new customer is assigned before the tax loop, so the movement passed to the
                // calculator already carries it.
                movimento.Cli_For = novoCliente;

                foreach (var item in movimento.ProdutosOnlyEntradaSaida)
                    new CalculadoraImpostoStrategyBLL().calcularImposto(movimento, item);

                calcTotais(true, movimento);

                // This path saves through save, while the other steps save through saveTransaction
                // or saveOnlyMovimentoWithGenSeq.
                if (saveMovimento)
                    save(movimento, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO, verifEstoque: true);
            }
            else
                movimento.Cli_For = novoCliente;

            // Applied only when the new customer has a mandatory seller set.
            if (movimento.Cli_For.Vendedor_Obrigatorio.Ide.isNotEmpty())
                alteraVendedorObrigatorio(movimento, saveMovimento);

            // Re-pricing runs only when a mandatory table is set, its name differs from the
            // movement's current table name, and items exist.
            if (movimento.Cli_For.Tabela_Obrigatoria.Ide.isNotEmpty() && !movimento.Tabela_Preco.Equals(movimento.Cli_For.Tabela_Obrigatoria.Nome) && movimento.ProdutosOnlyEntradaSaida.Any())
                alteraTabelaRecalcula(movimento, movimento.Cli_For.Tabela_Obrigatoria, verificaEstoque, saveMovimento);

            // A linked exchange movement is loaded and given the same customer, so both stay
            // consistent.
            if (movimento.Troca__Ide.isNotEmpty())
            {
                var movTroca = get(movimento.Troca__Ide);
                movTroca.Cli_For = movimento.Cli_For;
                if (saveMovimento)
                    saveOnlyMovimentoWithGenSeq(movTroca);
            }

            // Final save after the seller and table steps may have changed the items, again only
            // for an existing movement with items.
            if (saveMovimento)
                if (movimento.Ide.isNotEmpty() && movimento.ProdutosOnlyEntradaSaida.Any())
                    saveOnlyMovimentoWithGenSeq(movimento);
        }

        /// <summary>
        /// Reads Data from movements of the branch that are effective, not de-effected and not
        /// INVALIDO status. getLastDateTime then gives the latest of these dates.
        /// </summary>
        public static DateTime getDataUltimoMovimentoValido(Filial filial)
        {
            var db = new DAL.MovimentoDAL();

            db.field = SqlField.tableAndField(() => db.tbl.Data);
            db.where =
                $"({SqlFilter.equal(() => db.tbl.Efetivado)}) " +
                $"AND ({SqlFilter.equal(() => db.tbl.Desefetivado)}) " +
                $"AND ({SqlFilter.equal(() => db.tbl.Filial__Codigo)}) " +
                $"AND ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Util.Enumerators.Registro.Status.INVALIDO)
            };

            return db.getLastDateTime();
        }

        public static bool checkValidDataUltimoMovimento(Filial filial)
        {
            var data = getDataUltimoMovimentoValido(filial);

            // True when the latest date is now or earlier. A last movement dated tomorrow returns
            // false.
            return !(data > DateTime.Now);
        }

        /// <summary>
        /// With an empty message, it builds plain-text and HTML bodies from the branch data,
        /// customer name and total. With an empty subject, it uses branch name plus sequence. A
        /// zero server code then routes to the API sender, and any other code routes to SMTP.
        /// </summary>
        public static void sendMailTicket(Movimento mov, string destinatarios, byte[] pdf, Servidor_Email servidorEmail, string assuntoEmail = "", string mensagemEmail = "")
        {
            string body;
            string bodyTxt;

            if (mensagemEmail.isEmpty())
            {
                // The "n" format puts thousands separators and two decimals in the total, as in
                // 1,234.50 under an invariant-style culture; the actual separators depend on the
                // current culture.
                bodyTxt = $"Razão Social: {mov.Filial.Razao} " + Environment.NewLine +
                       $"\r\n                          Fantasia: {mov.Filial.Fantasia} " + Environment.NewLine +
                       $"\r\n                          CNPJ: {mov.Filial.CNPJ} " + Environment.NewLine + " " + Environment.NewLine +
                       $"\r\n                          Segue em anexo o PDF do Ticket. " + Environment.NewLine + " " + Environment.NewLine +
                       $"\r\n                          Destinatário: {mov.Cli_For.Nome}\r\n                          Valor total: R$ {mov.Total_Final.ToString("n")} " + Environment.NewLine + " " + Environment.NewLine + " " + Environment.NewLine +
                       $"\r\n                          Cordialmente, " + Environment.NewLine +
                       $"\r\n                          Departamento Comercial " + Environment.NewLine + " " + Environment.NewLine +
                       $"\r\n                          ps. E-mail enviado rallenormente pelo sistema, favor nao responder. " + Environment.NewLine;

                // Doubled braces in this interpolated string produce single-brace placeholders
                // such as {accountcompany}. These are the same text the non-interpolated footer in
                // the else branch holds literally. The footer table is styled display: none.
                body = $@"Razão Social: {mov.Filial.Razao} <br>
                        Fantasia: {mov.Filial.Fantasia} <br>
                        CNPJ: {mov.Filial.CNPJ} <br><br>
                        Segue em anexo o PDF do Ticket. <br><br>
                        Destinatário: {mov.Cli_For.Nome} <br>
                        Valor total: R$ {mov.Total_Final.ToString("n")} <br><br><br>
                        Cordialmente,<br>
                        Departamento Comercial<br><br><br>
                        ps. E-mail enviado rallenormente pelo sistema, favor não responder.<br><br> <table cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"" width=""100%"" style=""display: none; font-size: 15px; font-family: 'Helvetica Neue', Arial, Helvetica, Geneva, sans-serif; line-height: 1.4em;""><tr><td style=""color: #777; background: #ddd; font-size: 11px; padding: 0 10px; line-height: 1.3em;""><p style=""margin: 10px 0"">E-mail enviado por: <a style=""color: #555;"" href=""http://melletia.info"">{{accountcompany}}</a></p><p style=""margin: 10px 0"">{{accountaddress1}} - {{accountcity}} - {{accountstate}} - {{accountzip}} - {{accountcountry}} {{accountphone}}</p><p style=""margin: 10px 0; ""><center><img src=""http://melletia.info/assets/images/logo_tiny.png"" /></center></p></td></tr></table><p hidden><a href=""{{unsubscribe:http://redirect-to-your-own-unsubscribe}}"">Unsubscribe</a></p>";
            }
            else
            {
                bodyTxt = mensagemEmail;
                // A custom message is used verbatim as text. For HTML, each "\n" becomes <BR>, so
                // "a\nb" becomes "a<BR>b", and any "\r" stays in place.
                body = mensagemEmail.Replace("\n", "<BR>") + @"<br><br><table cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"" width=""100%"" style=""display: none; font-size: 15px; font-family: 'Helvetica Neue', Arial, Helvetica, Geneva, sans-serif; line-height: 1.4em;""><tr><td style=""color: #777; background: #ddd; font-size: 11px; padding: 0 10px; line-height: 1.3em;""><p style=""margin: 10px 0"">E-mail enviado por: <a style=""color: #555;"" href=""http://melletia.info"">{accountcompany}</a></p><p style=""margin: 10px 0"">{accountaddress1} - {accountcity} - {accountstate} - {accountzip} - {accountcountry} {accountphone}</p><p style=""margin: 10px 0; ""><center><img src=""http://melletia.info/assets/images/logo_tiny.png"" /></center></p></td></tr></table><p hidden><a href=""{unsubscribe:http://redirect-to-your-own-unsubscribe}"">Unsubscribe</a></p>";
            }

            var arrDest = destinatarios.Split(';');

            var fileData = new List<FileData>();

            // D9 pads the sequence to nine digits, so sequence 123 gives "TICKET 000000123.pdf".
            // The default subject below uses the unpadded number, for example "Loja - TICKET 123".
            var file = new FileData()
            {
                FileName = $"TICKET {mov.Sequencia.ToString("D9")}.pdf",
                Content = pdf.ToArray(),
                ContentType = "application/pdf"
            };

            fileData.Add(file);

            string assunto;
            if (assuntoEmail.isEmpty())
                assunto = mov.Filial.Fantasia + " - TICKET " + mov.Sequencia.ToString();
            else
                assunto = assuntoEmail;

            // The sender name falls back to the company name when the branch trade name is empty.
            var fromEmail = mov.Filial.Fantasia.isEmpty() ? mov.Filial.Razao : mov.Filial.Fantasia;

            if (servidorEmail.Codigo.isZero())
                sendMailTicketServidorProprio(mov, fromEmail, destinatarios, pdf, assunto, body, bodyTxt, fileData);
            else
                sendMailTicketByServidor(mov, destinatarios, pdf, servidorEmail, assunto, body, bodyTxt, fileData);
        }

        /// <summary>
        /// Sends through the Elastic Email API. The log is built before sending but saved only when
        /// the API returns a result whose TransactionID parses as a Guid. Otherwise nothing is
        /// logged and no exception is raised here.
        /// </summary>
        public static void sendMailTicketServidorProprio(Movimento mov, string fromEmail, string destinatarios, byte[] pdf, string assuntoEmail, string body, string bodyTxt, List<FileData> fileData)
        {
            var emailLog = new Email_Log()
            {
                Ide = Guid.NewGuid(),
                Filial = Login.get.Filial.Codigo,
                Relacionado_Tipo = (int)Email_Log.RELACIONADO_TIPO.MOVIMENTO,
                Relacionado_Ide = mov.Ide,
                Email_Data = DateTime.Now,
                Email_De = fromEmail,
                Email_Para = String.Join(", ", destinatarios.Split(';')),
                Assunto = assuntoEmail,
                Mensagem = body,
                Mensagem_TXT = bodyTxt,
                Usuario_Envio = Login.get.copyUser.Codigo,
                Usuario_Envio__Ide = Login.get.copyUser.Ide
            };

            // The reply-to address and name come from the logged-in branch, not from mov.Filial,
            // while the display name is the fromEmail value chosen by the caller.
            var email = Email.Send(
                assuntoEmail,
                "noreply@melletia.info",
                fromEmail,
                replyTo: Login.get.Filial.Email,
                replyToName: Login.get.Filial.Fantasia,
                to: destinatarios.Split(';'),
                bodyHtml: body,
                bodyText: bodyTxt,
                isTransactional: true,
                attachmentFiles: fileData.AsEnumerable<FileData>()
            );

            // TryParse guards the Guid.Parse below, so a non-Guid transaction id skips logging
            // instead of throwing.
            if (email != null && !string.IsNullOrEmpty(email.TransactionID))
                if (Guid.TryParse(email.TransactionID, out Guid teste))
                {
                    emailLog.Transaction_ID = Guid.Parse(email.TransactionID);
                    Email_LogBLL.save(emailLog);
                }
        }

        /// <summary>
        /// Sends over SMTP with the given server's host, port, SSL and optional credentials. The
        /// HTML body is sent and bodyTxt is only logged. The log is written after Send returns.
        /// </summary>
        public static void sendMailTicketByServidor(Movimento mov, string destinatarios, byte[] pdf, Servidor_Email servidorEmail, string assuntoEmail, string body, string bodyTxt, List<FileData> fileData)
        {
            // Whichever constructor runs, Host is set from servidorEmail on the lines below.
            var sendMail = new SmtpClient(Servidor_Email.VR_System.Servidor);

            if (servidorEmail.Codigo.isNotZero())
                sendMail = new SmtpClient(servidorEmail.Servidor);

            sendMail.Host = servidorEmail.Servidor;
            sendMail.Port = servidorEmail.Porta;
            sendMail.EnableSsl = servidorEmail.SSL;
            sendMail.DeliveryMethod = SmtpDeliveryMethod.Network;
            // The timeout is in milliseconds, so 20000 is 20 seconds.
            sendMail.Timeout = 20000;
            sendMail.UseDefaultCredentials = false;

            // Credentials are attached only when the server requires authentication; otherwise the
            // client sends without credentials.
            if (servidorEmail.Autenticacao)
                sendMail.Credentials = new NetworkCredential(servidorEmail.Usuario, servidorEmail.Senha);

            var message = new MailMessage();

            message.From = new MailAddress(servidorEmail.Usuario.Replace(';', ','), servidorEmail.Nome, Encoding.UTF8);
            // MailAddressCollection.Add accepts a comma-separated list, so "a@x;b@y" becomes
            // "a@x,b@y" and adds two recipients.
            message.To.Add(destinatarios.Replace(';', ','));

            if (servidorEmail.Cc.isNotEmpty())
                message.CC.Add(servidorEmail.Cc);

            if (servidorEmail.Bcc.isNotEmpty())
                //blind carbon copy
                message.Bcc.Add(servidorEmail.Bcc);

            message.Subject = assuntoEmail;
            message.SubjectEncoding = Encoding.UTF8;

            //set message is html
            message.IsBodyHtml = true;

            message.Body = body;
            message.BodyEncoding = Encoding.UTF8;

            // Adds one attachment per fileData entry, named by its FileName. Each attachment reads
            // from a new MemoryStream over pdf.
            foreach (var file in fileData)
                message.Attachments.Add(
                    new Attachment(
                        new MemoryStream(pdf),
                        file.FileName,
                        "application/pdf"
                    )
                );

            // SmtpClient.Send throws on failure, so the log below is written only after a
            // successful send.
            sendMail.Send(message);

            // Unlike the API path, the sender is logged as the server's Nome and the recipients as
            // the raw semicolon-separated string.
            var emailLog = new Email_Log()
            {
                Ide = Guid.NewGuid(),
                Filial = Login.get.Filial.Codigo,
                Relacionado_Tipo = (int)Email_Log.RELACIONADO_TIPO.MOVIMENTO,
                Relacionado_Ide = mov.Ide,
                Email_Data = DateTime.Now,
                Email_De = servidorEmail.Nome,
                Email_Para = destinatarios,
                Assunto = assuntoEmail,
                Mensagem = body,
                Mensagem_TXT = bodyTxt,
                Usuario_Envio = Login.get.copyUser.Codigo,
                Usuario_Envio__Ide = Login.get.copyUser.Ide
            };

            Email_LogBLL.save(emailLog);
        }

        /// <summary>
        /// Validates the source, then clones it into an unsaved movement under the given outgoing
        /// operation. The clone has effectuation state reset, service items removed, financial
        /// entries cleared and fresh NFe/NFCe documents. It is linked to the source through
        /// MovimentoRelacionadoPai__Ide.
        /// </summary>
        public static Movimento gerarMovimentoParaNF_OS(Movimento o, int codOperacao)
        {
            // Loaded before the checks. A Codigo of 0 from this lookup is rejected below.
            var newOperacao = OperacaoBLL.get(codOperacao);

            if (!o.isOrdemServico())
                throw new ExceptionFP("A operação selecionada não é de ordem de serviço");

            // A movement that is itself a child of another cannot generate a further child.
            if (!o.MovimentoRelacionadoPai__Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Operação bloqueada para movimentos gerados anteriormente por ordens de serviço");

            // Effectiveness is checked in the database, not on the in-memory flag.
            if (!isEfetivadoDb(o.Ide))
                throw new ExceptionFP("Movimento deve estar efetivado para emissão de NF dos produtos");

            if (newOperacao.Codigo.Equals(0))
                throw new ExceptionFP("É necessário informar uma operação para o movimento (Saídas/Configurar)");

            // An operation whose direction is entry is rejected, so only exit operations pass.
            if (newOperacao.Entrada_Saida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription()))
                throw new ExceptionFP("É necessário informar uma operação de saída para o movimento");

            // At least one non-service item must exist, because service items are removed from the
            // copy.
            if (!o.ProdutosOnlyEntradaSaida.Any(i => i.Produto.isNotServico()))
                throw new ExceptionFP("Só é possível gerar movimento para emissão de NF de itens que não sejam do tipo \"Serviço\"");

            // Allows only one live child per service order, as checked by hasMovimentoFilho.
            if (hasMovimentoFilho(o.Ide))
                throw new ExceptionFP("Este movimento já gerou um movimento filho para emissão de NF. Favor recarregar o movimento");

            var newMov = (Movimento)o.Clone();

            // Clears identity and sequence and points the copy at its parent. This is the link
            // hasMovimentoFilho looks for.
            newMov.Ide = Guid.Empty;
            newMov.Operacao = newOperacao;
            newMov.Sequencia = 0;
            newMov.MovimentoRelacionadoPai__Ide = o.Ide;

            // Every effectuation flag, date, user and machine field is reset so the new movement
            // can be effectuated on its own.
            newMov.Efetivado = false;
            newMov.EfetivadoEstoque = false;
            newMov.EfetivadoEstoqueData = Tool.getDefaultDateTime();
            newMov.EfetivadoEstoquePor = 0;
            newMov.EfetivadoFinanceiro = false;
            newMov.EfetivadoFinanceiroData = Tool.getDefaultDateTime();
            newMov.EfetivadoFinanceiroPor = 0;
            newMov.Efetivado_Data = Tool.getDefaultDateTime();

            //set false para poder efetivar
            newMov.Efetivado_Estoque_Bridge = false;
            newMov.Efetivado_Estoque_Por__Ide = Guid.Empty;
            newMov.Efetivado_Financeiro_Por__Ide = Guid.Empty;
            newMov.Efetivado_Machine_Mac = string.Empty;
            newMov.Efetivado_Machine_Name = string.Empty;
            newMov.Efetivado_Por = 0;
            newMov.Efetivado_Por__Ide = Guid.Empty;
            newMov.Efetivado_Versao = string.Empty;

            // Only non-service items stay. The financial entries and service-order data are not
            // carried over.
            newMov.Produtos.RemoveAll(i => i.Produto.isServico());
            newMov.Financeiro.Clear();
            newMov.Movimento_OS = new Movimento_OS();

            // Both fiscal identifiers are cleared. New NFe and NFCe documents carry only their
            // model, and NFCe gets Tipo_Documento 1.
            newMov.NFe_Identificador = newMov.NFCe_Identificador = Guid.Empty;
            newMov.NFe = new Movimento_NFe() { Modelo = (int)Movimento_NFe.MODELO.NFe };
            newMov.NFCe = new Movimento_NFe() { Modelo = (int)Movimento_NFe.MODELO.NFCe, Tipo_Documento = 1 };

            // Each item gets a new Ide, and items related to its old Ide are repointed. If item A
            // had Ide X and item B had Relacionado__Ide X, B now points at A's new Ide whichever
            // of them is visited first.
            newMov.Produtos.ForEach(i =>
            {
                var ideAntigo = i.Ide;

                i.Ide = Guid.NewGuid();
                newMov.Produtos.Where(j => j.Relacionado__Ide.Equals(ideAntigo)).ToList().ForEach(j => j.Relacionado__Ide = i.Ide);

                // Totals are recalculated against the new movement before its effectuation data is
                // set.
                new Movimento_ProdutoBLL().calcularTotais(newMov, i, true, false, false);

                Movimento_ProdutoBLL.setaDadosDeEfetivacao(i, true, true);
            });

            // Lines are renumbered after service items were removed, then header totals are
            // rebuilt.
            newMov.recalculeLinhas_Produtos();
            newMov.calcTotais();

            return newMov;
        }

        /// <summary>
        /// True when a movement that is not deleted was generated from the given one (its
        /// MovimentoRelacionadoPai__Ide points at it).
        /// </summary>
        public static bool hasMovimentoFilho(Guid ide)
        {
            var db = new DAL.MovimentoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.MovimentoRelacionadoPai__Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            // Status is compared with Apagado through notEqual, so deleted children are not
            // counted.
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoRelacionadoPai__Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }
    }
}
