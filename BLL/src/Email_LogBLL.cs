/*
 * Validates, stores and reads Email_Log records through one static repository, and fills read
 * records with the related movement or client, the sending user and per-recipient delivery status.
 * save assigns an Ide when it is missing, validates, stamps Data_Alteracao unless running as the
 * sync bridge, then inserts or updates by Ide and commits. list filters by branch and date range
 * before fillList. listAll_Bridge returns records changed since a given time without filling them.
 * updateUsuario_Envio__Ide rewrites the sender reference through a separate DAL object.
 */
using Entity;
using Util;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DAL;
using DAL.Repositorys;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;

namespace BLL
{
    public class Email_LogBLL
    {
        /// <summary>
        /// Valida os dados do objeto lançando exception.
        /// </summary>
        /// <returns>Lança exception se inválido.</returns>
        public static void isValid(Email_Log obj)
        {
            if (obj.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Ide é obrigatório.");
            if (obj.Filial.Equals(0)) throw new ExceptionFP("Filial é obrigatório.");
            // Only the exact value 1900-01-01 counts as a missing date here.
            if (obj.Email_Data == new DateTime(1900, 1, 1)) throw new ExceptionFP("Data e-mail é obrigatório.");
            if (string.IsNullOrEmpty(obj.Email_De)) throw new ExceptionFP("E-mail De é obrigatório.");
            if (string.IsNullOrEmpty(obj.Email_Para)) throw new ExceptionFP("E-mail Para é obrigatório.");
            if (string.IsNullOrEmpty(obj.Assunto)) throw new ExceptionFP("Assunto é obrigatório.");
            if (string.IsNullOrEmpty(obj.Mensagem)) throw new ExceptionFP("Mensagem é obrigatório.");
            if (string.IsNullOrEmpty(obj.Mensagem_TXT)) throw new ExceptionFP("Mensagem TXT é obrigatório.");
            // The sender check passes if either the numeric code or the Ide is set.
            if (obj.Usuario_Envio.Equals(0) && obj.Usuario_Envio__Ide.Equals(Guid.Empty)) throw new ExceptionFP("Usuário que enviou é obrigatório.");
        }

        /// <summary>
        /// Salva os dados do objeto no banco (Insert ou Update).
        /// </summary>
        public static void save(Email_Log obj)
        {
            // Because the Ide is filled in before isValid runs, the Ide check never fails when
            // called from save.
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
            isValid(obj);
            // On the sync bridge the incoming Data_Alteracao is kept, and listAll_Bridge filters
            // on that value.
            if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;
            // Find by Ide decides between insert and update. Nothing is persisted until Commit.
            if (db.Find(obj.Ide) == null) db.Add(obj); else db.Update(obj);
            db.Commit();
        }

        /// <summary>
        /// Atualiza chaves estrangeiras em caso de repetição do ide.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            // Only the sender reference is updated when an employee Ide is replaced.
            updateUsuario_Envio__Ide(ideAntigo, ideNovo);
        }

        public static void updateUsuario_Envio__Ide(Guid ideAntigo, Guid ideNovo)
        {
            // All rows whose Usuario_Envio__Ide equals ideAntigo get ideNovo. The where clause
            // binds the "old" parameter to ideAntigo, and the field parameter binds ideNovo.
            Email_LogDAL db = new Email_LogDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Usuario_Envio__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Usuario_Envio__Ide, "old") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Usuario_Envio__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Usuario_Envio__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo),
            };
            db.updateField();
        }

        public static List<Email_Log> fillList(List<Email_Log> lo)
        {
            // Changes the given objects in place and returns the same list.
            foreach (Email_Log el in lo)
            {
                Common.setSplashScreenState("Capturando informações do e-mail: " + el.Ide.ToString());

                // preenche entities referenciadas
                if (el.Relacionado_Tipo.Equals(Email_Log.RELACIONADO_TIPO.NFE.toInt()) || el.Relacionado_Tipo.Equals(Email_Log.RELACIONADO_TIPO.MOVIMENTO.toInt()))
                    el.Movimento = MovimentoBLL.getOnlyMovimentoMesmoApagado(el.Relacionado_Ide);
                else if (el.Relacionado_Tipo.Equals(Email_Log.RELACIONADO_TIPO.CB.toInt()))
                    el.Cliente = Cli_ForBLL.get(el.Relacionado_Ide);

                // A sender code of -1 gets a placeholder Funcionario with Apelido "bot" and no
                // lookup.
                if (el.Usuario_Envio.Equals(-1))
                    el.Funcionario = new Funcionario() { Apelido = "bot" };
                else
                    el.Funcionario = FuncionarioBLL.get(el.Usuario_Envio__Ide);

                // Each log with a transaction id costs one GetStatus call plus one Status call per
                // message id. Each result is appended to Status_Email with its change date
                // converted to local time.
                if (!el.Transaction_ID.Equals(Guid.Empty))
                {
                    // obter status individual do email
                    var status = ElasticEmail.Api.Email.GetStatus(el.Transaction_ID.ToString(), false, false, false, false, false, false, false, false, false, true);
                    foreach (var msg_id in status.MessageIDs)
                    {
                        var m = ElasticEmail.Api.Email.Status(msg_id);
                        el.Status_Email.Add(new Email_Log_Status()
                        {
                            Para = m.To,
                            Status_Email = Convert.ToInt32(m.Status),
                            Status_Alteracao = m.StatusChangeDate.ToLocalTime()
                        });
                    }
                }
            }

            return lo;
        }

        public static List<Email_Log> list(int filial, DateTime datain, DateTime datafn)
        {
            // TruncateTime compares calendar dates only, so datafn's whole day is included; datain
            // and datafn on the same day return all of that day's logs, oldest first.
            return fillList(db.Get(i => DbFunctions.TruncateTime(i.Email_Data) >= datain.Date && DbFunctions.TruncateTime(i.Email_Data) <= datafn.Date && i.Filial.Equals(filial)).OrderBy(i => i.Email_Data).ToList());
        }

        public static List<Entity.Email_Log> listAll_Bridge(DateTime data_alteracao)
        {
            // Records are returned without fillList, so related entities and delivery statuses
            // stay empty.
            return db.Get(i => i.Data_Alteracao >= data_alteracao).ToList();
        }

        /// <summary>
        /// Shared by every static method and created once when the type is initialized.
        /// </summary>
        private static Email_LogRepository db = new Email_LogRepository();
    }
}
