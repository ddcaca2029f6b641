using ElasticEmail.Api;
using ElasticEmail.ApiTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class Servidor_EmailBLL
    {

        /// <summary>
        /// Realiza a verificação dos campos antes de gravar (Inclusão ou Alteração) e dispara uma exceção com mensagem personalizada durante o Throw
        /// </summary>
        /// <param name="obj">Objeto Servidor_Email carregado com os dados a serem gravados</param>
        public static void isValid(Entity.Servidor_Email obj)
        {
            if(obj.Configuracao.isEmpty())
                throw new ExceptionFP("Nome da configuração é obrigatório");
            if(obj.Servidor.isEmpty())
                throw new ExceptionFP("Servidor SMTP é obrigatório");
            if(obj.Nome.isEmpty())
                throw new ExceptionFP("Nome do e-mail é obrigatório");
            if(obj.Email.isEmpty())
                throw new ExceptionFP("E-mail resposta é obrigatório");
            if(obj.Porta.isZero())
                throw new ExceptionFP("A porta envio é obrigatória");

            // The duplicate check runs last, after all required fields pass, so a missing field is
            // always reported before a name clash. Records marked EXCLUIDO and the record's own
            // Codigo are ignored, so re-saving an unchanged record never counts as a duplicate of
            // itself.
            if(valExistsNome(obj))
                throw new ExceptionFP("Este servidor de e-mail já foi cadastrado");
        }

        /// <summary>
        /// Realiza a verificação dos campos antes de excluir e dispara uma exceção com mensagem personalizada durante o Throw
        /// </summary>
        /// <param name="pk">Código da entidade: Servidor_Email</param>
        public static void isValidDelete(int pk)
        {
        }

        private static DAL.Repositorys.Servidor_EmailRepository db = new DAL.Repositorys.Servidor_EmailRepository();

        /// <summary>
        /// Verificar se não existe o registro através do ID
        /// </summary>
        /// <param name="obj">Objeto da entidade: Servidor_Email</param>
        public static bool valNotExists(Entity.Servidor_Email obj)
        {
            var db = new DAL.Servidor_EmailDAL();
            db.where = @"(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo),
            };

            return db.notExists();
        }

        /// <summary>
        /// Verificar se existe o registro no banco de dados através do nome informado 
        /// </summary>
        public static bool valExistsNome(Entity.Servidor_Email obj)
        {
            var db = new DAL.Servidor_EmailDAL();
            // Three filters: status is not EXCLUIDO, a different Codigo, and the same Nome. The
            // parameters below must stay in the same order as these filters.
            db.where = @"(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + @") AND
                          (" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Codigo) + @") AND
                          (" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Nome) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>(){
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, obj.Nome)};

            return db.exists();
        }

        /// <summary>
        /// Valida se o e-mail esta em branco e se o tamanho do arquivo ultrapassa o limite estabelecido.
        /// </summary>
        private static void validEnviarEmail(string email, List<Attachment> files)
        {
            // Converts each attachment's stream length to megabytes (bytes / 1024 / 1024) and sums
            // them, so a null list counts as 0 MB. For example, attachments of 6,291,456 and
            // 4,194,304 bytes give 6 + 4 = 10 MB, which is rejected.
            decimal tamanhoArquivos = files == null ? 0 : files.Sum(i => i.ContentStream.Length.toDecimal(",", ".") / 1024 / 1024);
            decimal tamanhoLimite = (decimal)9.9;

            // This is checked before the size test, so an empty address is reported even when the
            // attachments are also too large.
            if (email.isEmpty())
                throw new ExceptionFP("E-mail não configurado.");
            // The check uses >=, so a total of exactly 9.9 MB is already refused; only totals
            // strictly below the limit pass.
            if (tamanhoArquivos >= tamanhoLimite)
                throw new ExceptionFP("O tamanho do arquivo ultrapassa o máximo para o envio de e-mail.");
        }

        /// <summary>
        /// Realiza a alteração caso exista a chave primária na tabela, caso não exista faz a inclusão de um novo registro
        /// </summary>
        /// <param name="obj">Objeto Servidor_Email com os dados a serem gravados no banco de dados</param>
        public static void save(Entity.Servidor_Email obj)
        {
            isValid(obj);

            var db = new DAL.Servidor_EmailDAL();
            // A new record comes without a code (0) and gets the next one here.
            if(obj.Codigo.isZero())
                obj.Codigo = nextCodigo();
            // Insert or update is decided by whether the Codigo is already in the table, with no
            // status filter. A logically deleted row therefore gets updated rather than
            // re-inserted.
            if(valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Realiza a alteração caso exista a chave primária na tabela, caso não exista faz a inclusão de um novo registro
        /// </summary>
        /// <param name="obj">Objeto Servidor_Email com os dados a serem gravados no banco de dados</param>
        public static void saveTransaction(Entity.Servidor_Email obj)
        {
            try
            {
                DALCore.Databases.DbHelper.get.BeginTransaction();
                // Permission and audit logging are skipped when the session is a sync bridge. The
                // save itself still runs inside the transaction.
                if (!Entity.Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Entity.Tela.Servidor_Email, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Entity.Tela.Servidor_Email.logGravou(obj.Codigo.ToString()), Entity.Tela.Servidor_Email);
                }
                // isValid runs inside save, so a validation exception here also rolls back the log
                // entry written above.
                save(obj);
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                // The rollback runs before the rethrow so that the open transaction is never left
                // pending when validation or the database fails.
                throw;
            }
        }

        /// <summary>
        /// Exclui um registro através do ID
        /// </summary>
        /// <param name="pk">Código da entidade: Servidor_Email</param>
        public static void del(int pk)
        {
            try
            {
                isValidDelete(pk);
                // Permission is checked before the transaction starts, so a denied user never
                // opens a transaction.
                CommonBLL.valPermissao(Entity.Tela.Servidor_Email, Tipo.Apagar);
                DALCore.Databases.DbHelper.get.BeginTransaction();

                // The log entry is written inside the transaction and disappears if the delete
                // fails.
                LogBLL.save(Tipo.Apagar, Entity.Tela.Servidor_Email.logApagou(pk.ToString()), Entity.Tela.Servidor_Email);

                // Without the bridge the row is physically deleted. With the bridge the row is
                // kept and only marked EXCLUIDO, and every query in this class filters that status
                // out.
                if (!Entity.Login.get.BridgeOn)
                {
                    var db = new DAL.Servidor_EmailDAL();
                    db.where = @"(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + @") AND
                                  (" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
                    db.param = new List<System.Data.SqlClient.SqlParameter>(){
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, pk)};
                    db.del();
                }

                else
                {
                    // get excludes EXCLUIDO rows, so this path expects the record to still be
                    // active.
                    var sel = get(pk);
                    sel.Status = Util.Enumerators.Registro.Status.EXCLUIDO.toInt();
                    // This goes through save and therefore isValid. A record with a missing
                    // required field or a name clash cannot be marked as deleted this way.
                    save(sel);
                }

                DALCore.Databases.DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Deleta todos os registros da tabela
        /// </summary>
        public static void delAll()
        {
            // This bypasses validation, permission checks, logging and the transaction, and it
            // removes rows whatever their status.
            new DAL.Servidor_EmailDAL().delAll();
        }

        /// <summary>
        /// Próximo código a ser utilizado em uma inclusão de um novo registro
        /// </summary>
        /// <returns>Novo código da inclusão</returns>
        public static int nextCodigo()
        {
            var db = new DAL.Servidor_EmailDAL();
            db.field = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            // The new code is the last Codigo plus 1. For example, if the last code is 7, the
            // result is 8. Rows marked EXCLUIDO count too, as save would update such a row.
            return db.getLastAll() + 1;
        }

        /// <summary>
        /// Trata o retorno do método Get carregando os dados no objeto Servidor_Email retornando o ponteiro do objeto com estes dados
        /// </summary>
        /// <param name="pk">Código da entidade: Servidor_Email</param>
        /// <returns>Retorna um objeto tipo Servidor_Email com os dados carregados</returns>
        public static Entity.Servidor_Email get(int pk)
        {
            var db = new DAL.Servidor_EmailDAL();
            db.where = @"(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + @") AND
                          (" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, pk)
            };

            return db.get();
        }

        /// <summary>
        /// Trata o retorno do método Get carregando os dados no objeto Servidor_Email retornando o ponteiro do objeto com estes dados
        /// </summary>
        /// <param name="nome">Nome do servidor de e-mail</param>
        /// <returns>Retorna um objeto tipo Servidor_Email com os dados carregados</returns>
        public static Entity.Servidor_Email get(string nome)
        {
            var db = new DAL.Servidor_EmailDAL();
            db.where = @"(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + @") AND
                          (" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Nome) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, nome)
             };

            return db.get();
        }


        /// <summary>
        /// Retorna tabela e seu dados
        /// </summary>
        /// <param name="skip">A tabela começa no zero, primeiro registro</param>
        /// <param name="take">Quantidade de registro a serem exibidos</param>
        public static List<Entity.Servidor_Email> list(string search_criteria, string order_by, int skip, int take)
        {
            var db = new DAL.Servidor_EmailDAL();
            db.where = @"(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")";
            // An empty order_by falls back to ascending Codigo. Any other value is passed through
            // as given.
            db.orderby = order_by.isEmpty() ? DALCore.Databases.SqlRecords.SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "" : order_by;
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt())
            };

            // A null or empty criterion lists every active record, paged by skip and take.
            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading "*" switches to multi-term search. For example, "*ab*cd" becomes the
                // terms ["AB", "CD"], which are matched against Nome (with true) and against
                // Codigo (with false).
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    // Upper-casing is applied only in this branch. The prefix branch below uses
                    // search_criteria as typed.
                    var pesquisas = search_criteria.ToUpper().Substring(1).Split('*').ToList();

                    db.where += @" AND ((" + DALCore.Databases.SqlRecords.SqlFilter.likeAll(() => db.tbl.Nome, pesquisas, true) + @")
                        OR (" + DALCore.Databases.SqlRecords.SqlFilter.likeAll(() => db.tbl.Codigo, pesquisas, false) + "))";
                }
                else
                {
                    db.where += @" AND ((" + DALCore.Databases.SqlRecords.SqlFilter.like(() => db.tbl.Nome) + @")
                        OR (" + DALCore.Databases.SqlRecords.SqlFilter.like(() => db.tbl.Codigo) + "))";
                    // This is a prefix match. For example, "ab" is sent as "ab%".
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            // skip starts at zero for the first record, and take is the page size.
            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }

        /// <summary>
        /// Retorna a lista do servidor de email
        /// </summary>
        /// <returns>retorna a lista do servidor de email</returns>
        public static List<Entity.Servidor_Email> listServidorEmail()
        {
            var db = new DAL.Servidor_EmailDAL();
            db.where = @"(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt())
            };
            return db.list();
        }

        /// <summary>
        /// Chama a função de enviarEmail e envia uma mensagem de teste configurada pelo usuario.
        /// </summary>
        public static void sendMailTeste(Entity.Servidor_Email selEmail, string destinatarios)
        {
            var body = @"Teste envio e-mail E-Trade: <br>
                             Configuração: " + selEmail.Configuracao + " <br>";
            var subject = "Teste envio e-mail E-Trade: Configuração: " + selEmail.Configuracao;

            // Test messages always go through the user's own SMTP server, never through the hosted
            // API.
            sendMailServidorProprio(selEmail, body, subject, destinatarios);
        }

        /// <summary>
        /// Envia o e-mail através da Api do Elastic Email
        /// </summary>
        /// <returns>Id da transação da Elastic e-mail</returns>
        public static string sendMailServidorPadrao(string body, string bodyText, string subject, string destinatarios, Entity.Filial filial, List<Attachment> files = null)
        {
            // Destinations are validated before any attachment stream is read, so an oversized set
            // is rejected without copying.
            validEnviarEmail(destinatarios, files);

            string emailFrom = "noreply@mailer.example";
            List<FileData> fileData = new List<FileData>();

            if (files != null)
            {
                foreach (Attachment item in files)
                {
                    // Each attachment is copied into a byte array because FileData carries the
                    // content itself. Copying starts at the stream's current position.
                    MemoryStream ms = new MemoryStream();
                    item.ContentStream.CopyTo(ms);

                    FileData data = new FileData
                    {
                        FileName = item.Name,
                        Content = ms.ToArray(),
                        ContentType = item.ContentType.MediaType
                    };

                    fileData.Add(data);
                }
            }

            // Recipients are split only on commas here, whereas the SMTP path also accepts
            // semicolons. The sender name falls back to Razao when Fantasia is empty, and replies
            // go to the branch's e-mail.
            var emailSend = Email.Send(
                        to: destinatarios.Split(','),
                        subject: subject,
                        from: emailFrom,
                        fromName: string.IsNullOrEmpty(filial.Fantasia) ? filial.Razao : filial.Fantasia,
                        replyTo: filial.Email,
                        replyToName: filial.Fantasia,
                        bodyHtml: body,
                        bodyText: bodyText,
                        attachmentFiles: fileData.AsEnumerable(),
                        isTransactional: true
                    );

            // The returned TransactionID is the only handle to this send in the hosted API.
            return emailSend.TransactionID;

        } 
        /// <summary>
        /// Envia o e-mail através do servidor externo, configurado pelo usuaio no banco de dados E-Trade Server
        /// </summary>
        public static void sendMailServidorProprio(Entity.Servidor_Email serv, string body, string subject, string destinatarios, List<Attachment> files = null)
        {
            //Inicializa a variável que faz a comunicação com o servidor de envio de email informado.
            SmtpClient enviador = new SmtpClient(serv.Servidor);
            // Host and port come from the saved settings, and isValid guarantees that both are
            // non-empty and non-zero when the record was saved.
            enviador.Host = serv.Servidor;
            enviador.Port = serv.Porta;
            enviador.EnableSsl = serv.SSL;
            enviador.DeliveryMethod = SmtpDeliveryMethod.Network;
            // Default Windows credentials are never sent. Without Autenticacao the connection is
            // made with no credentials at all.
            enviador.UseDefaultCredentials = false;
            // The timeout is in milliseconds, so 20000 means 20 seconds.
            enviador.Timeout = 20000;

            if (serv.Autenticacao)
            {
                //Passa os dados de autenticação do servidor para envio de email.
                NetworkCredential nc = new NetworkCredential(serv.Usuario, serv.Senha);
                enviador.Credentials = nc;
            }

            //Inicia a criação da mensagem de email (from, to, bodyHtml)
            MailMessage email = new MailMessage();
            // The sender address is Usuario, not the Email field. Usuario must be set even when
            // Autenticacao is off, or building the address fails.
            email.From = new MailAddress(serv.Usuario.Replace(';', ','), serv.Nome);
            // Semicolons are turned into commas so that "a@x;b@y" adds two recipients.
            email.To.Add(destinatarios.Replace(';', ','));

            // Cc and Bcc are taken from the server settings and added to every message sent
            // through it.
            if (serv.Cc.isNotEmpty())
                email.CC.Add(serv.Cc);
            if (serv.Bcc.isNotEmpty())
                email.Bcc.Add(serv.Bcc);

            email.Subject = subject;
            email.SubjectEncoding = Encoding.UTF8;
            email.Body = body;
            email.BodyEncoding = Encoding.UTF8;
            email.IsBodyHtml = true;
            

            // Unlike sendMailServidorPadrao, this path runs no size or empty-address check before
            // sending.
            if(files != null)
            {
                foreach (Attachment file in files)
                    email.Attachments.Add(file);
            }

            //Envia o e-mail pelo servidor configurado.
            enviador.Send(email);
        }
    }
}
