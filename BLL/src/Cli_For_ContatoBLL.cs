/*
 * Applies the business rules for contact records that belong to a Cli_For record: validation,
 * upsert, deletion and several filtered reads. Every method builds a fresh Cli_For_ContatoDAL,
 * sets a where string from SqlFilter fragments plus a parameter list whose names come from
 * SqlFilter.get on the same columns, and then calls one DAL operation. Login.get decides two
 * behaviours: IsSyncBridge keeps the incoming Data_Alteracao on save, and BridgeOn switches
 * deletion from a physical delete to a Status change. Most reads skip rows whose Status equals
 * Status.Deletado; listAll_Bridge is the exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Entity;
using DAL;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using Util.Enumerators;
using Util.Exceptions;
using System.Linq.Expressions;
using DAL.DataRecords;
using Status = Util.Enumerators.Registro.Status;

namespace BLL
{
    public class Cli_For_ContatoBLL
    {
        /// <summary>
        /// Runs CommonBLL.verifBlockedByModoBridge before the field check, so that call's outcome
        /// applies even when Nome is filled; an empty Nome raises ExceptionFP.
        /// </summary>
        public static void isValid(Cli_For_Contato obj)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (obj.Nome.isEmpty())
                throw new ExceptionFP ("Nome é obrigatório");


        }
        

        /// <summary>
        /// Returns true only when no row has obj.Ide. Status is not filtered here, so a row already
        /// marked Deletado still counts as existing and leads save to update it rather than insert
        /// a duplicate.
        /// </summary>
        public static bool valNotExists(Cli_For_Contato obj)
        {
            var db = new Cli_For_ContatoDAL();
            db.where = "("
             + SqlFilter.equal<int>(() => db.tbl.Ide)
          + ")";
            db.param = new List<SqlParameter>() {
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                     };

            return db.notExists();
        }
        /// <summary>
        /// Saves each contact under the same owner ide in list order; an exception from one contact
        /// stops the loop at that contact.
        /// </summary>
        internal static void saveListContatos(List<Cli_For_Contato> contatos, Guid ide)
        {
            foreach (var contato in contatos)
            {
               
                save(contato, ide);
            }
            
        }
        public static void save(Cli_For_Contato obj, Guid clienteIde)
        {
            var db = new Cli_For_ContatoDAL();

            isValid(obj);
            // Overwrites whatever owner the contact carried, so every contact saved through this
            // overload is tied to clienteIde.
            obj.Cli_For__Ide = clienteIde;
            // During a bridge sync the timestamp arriving with the record is kept; otherwise the
            // local time is stamped, which is the column listAll_Bridge and list(DateTime) filter
            // on.
            if (!Login.get.IsSyncBridge)
            {
                obj.Data_Alteracao = DateTime.Now;
            }

            // The upsert choice depends only on whether the Ide is already present, so the caller
            // must set Ide before saving.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Same upsert as the overload above, but keeps obj.Cli_For__Ide as given and handles
        /// deletion afterwards.
        /// </summary>
        public static void save(Cli_For_Contato obj)
        {
            var db = new Cli_For_ContatoDAL();
            isValid(obj);

            if (!Login.get.IsSyncBridge)
            {
                obj.Data_Alteracao = DateTime.Now;
            }

            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);

            // A contact saved with Status Deletado is handed to del after the write; with the
            // bridge off this physically removes the row that was just written.
            if (obj.Status.Equals(Status.Deletado.toInt()))
                del(obj.Ide);
        }


        /// <summary>
        /// With BridgeOn false the row is deleted by Ide; with it on, the contact is reloaded,
        /// marked Deletado and saved under its existing owner, so the row stays and gets a new
        /// Data_Alteracao unless a sync is running.
        /// </summary>
        public static void del(Guid ide)
        {
            var db = new Cli_For_ContatoDAL();
            try
            {
                if (!Login.get.BridgeOn)
                {

                    db.where = "("
                            + SqlFilter.equal<int>(() => db.tbl.Ide)
                          + ")";
                    db.param = new List<SqlParameter>()
                    {
                         SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier,ide),
                     };

                    db.del();
                }
                else
                {
                    // get filters out rows already marked Deletado, so only a live contact is
                    // loaded here.
                    Cli_For_Contato c = get(ide);
                    c.Status = Status.Deletado.toInt();
                    save(c, c.Cli_For__Ide);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes every contact through the DAL; unlike del it does not check BridgeOn.
        /// </summary>
        public static void delAll()
        {
            var db = new Cli_For_ContatoDAL();
            db.delAll();

        }


        /// <summary>
        /// Works only on the in-memory list: the matching contact is marked Deletado and nothing is
        /// written, so a later save of the list does the actual delete. An ide not in the list
        /// falls back to an empty contact whose Ide is empty, so nothing happens.
        /// </summary>
        public static void delAndValidar(List<Cli_For_Contato> contatos, Guid ideContato)
        {
            Cli_For_Contato c = contatos.FirstOrDefault(i => i.Ide.Equals(ideContato)) ?? new Cli_For_Contato();
            if (c.Ide.isNotEmpty())
            {
                // Blocks the deletion while a Movimento that is not Deletado still references this
                // contact in PessoaContatoRecebedor__Ide.
                if (hasAnyMovimentoByPessoaContatoRecebedor(c.Ide))
                    throw new ExceptionFP("Contato está relacionado a um movimento como Recebedor.");


                c.Status = Status.Deletado.toInt();
            }
        }

        /// <summary>
        /// True when at least one Movimento that is not Deletado references the contact as
        /// recebedor.
        /// </summary>
        public static bool hasAnyMovimentoByPessoaContatoRecebedor(Guid idePessoaContatoRecebedor)
        {
            var db = new MovimentoDAL();
            db.where = "("
                + SqlFilter.equal<int>(() => db.tbl.PessoaContatoRecebedor__Ide)
                + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status)
                + ")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.PessoaContatoRecebedor__Ide), System.Data.SqlDbType.UniqueIdentifier, idePessoaContatoRecebedor),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Status.Deletado.toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// Pages through contacts that are not Deletado, ordered by order_by or by Nome ascending
        /// when it is empty, with skip and take passed straight to the DAL.
        /// </summary>
        public static List<Cli_For_Contato> list(string search_criteria, string order_by, int skip, int take)
        {
            var db = new Cli_For_ContatoDAL();
            db.where = "(" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending<int>(() => db.tbl.Nome) ?? "" : order_by;
            db.param = new List<SqlParameter>(){
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int,  Status.Deletado.toInt())
                };

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // The IsNullOrEmpty check above guarantees at least one character, so Substring(0,
                // 1) cannot fail.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    // Example: "*ab*cd" is uppercased to "*AB*CD", the leading star is dropped and
                    // the rest split on '*', giving ["AB", "CD"] for the likeAll filters on Nome
                    // and Cli_For__Ide.
                    var cpfs = search_criteria.ToUpper().Substring(1).Split('*').ToList();

                    db.where += @" AND ((" + SqlFilter.likeAll<int>(() => db.tbl.Nome, cpfs, true, upper: true) + @")
                        OR (" + SqlFilter.likeAll<int>(() => db.tbl.Cli_For__Ide, cpfs, upper: true) + "))";
                }
                else
                {
                    // Without a leading star the text becomes a prefix match: "ana" is bound as
                    // "ana%" to both Nome and Id.
                    db.where += @" AND ((" + SqlFilter.like<int>(() => db.tbl.Nome) + @")
                        OR (" + SqlFilter.like<int>(() => db.tbl.Id) + "))";

                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Id), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }

        /// <summary>
        /// Returns rows changed at or after data_alteracao with no Status filter, so rows marked
        /// Deletado are included.
        /// </summary>
        public static List<Cli_For_Contato> listAll_Bridge(DateTime data_alteracao)
        {


            var db = new Cli_For_ContatoDAL();
            db.where = "("
             + SqlFilter.greaterEqual<int>(() => db.tbl.Data_Alteracao)
          + ")";

            db.param = new List<SqlParameter>() {
                     SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao), System.Data.SqlDbType.DateTime, data_alteracao),
            };

            return db.list();

        }

        /// <summary>
        /// Matches Data_Alteracao exactly rather than as a lower bound, and leaves out rows marked
        /// Deletado.
        /// </summary>
        public static List<Cli_For_Contato> list(DateTime dataAlteracao)
        {
            var db = new Cli_For_ContatoDAL();
            db.where = $@"(({SqlFilter.equal<int>(() => db.tbl.Data_Alteracao)}) AND ({SqlFilter.notEqual<int>(() => db.tbl.Status)}))";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao), System.Data.SqlDbType.DateTime,dataAlteracao),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Status.Deletado.toInt()),
            };


            return db.list();

        }

        /// <summary>
        /// All non-deleted contacts whose Cli_For__Ide equals clienteIde.
        /// </summary>
        public static List<Cli_For_Contato> listByCliFor(Guid clienteIde)
        {
            var db = new Cli_For_ContatoDAL();
            db.where = $@"(({SqlFilter.equal<int>(() => db.tbl.Cli_For__Ide)}) AND ({SqlFilter.notEqual<int>(() => db.tbl.Status)}))";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, clienteIde),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Status.Deletado.toInt()),
            };


            return db.list();
        }

        /// <summary>
        /// Restricts to the given owner ides and to rows that are not Deletado; the birth filter is
        /// added only when nascimentoDependente is not the default date.
        /// </summary>
        public static List<Cli_For_Contato> listByCliForAndNascimento(List<Guid> clienteIdes, DateTime nascimentoDependente)
        {
            var db = new Cli_For_ContatoDAL();
            db.where = $@"({SqlFilter.inForGuid<int>(() => db.tbl.Cli_For__Ide, clienteIdes)}) AND 
                           ({SqlFilter.notEqual<int>(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Status.Deletado.toInt()),
            };

            if (nascimentoDependente.isNotDefaultDate())
            {
                db.where += $" AND ({SqlFilter.monthEqual<int>(() => db.tbl.NascimentoDependente)})";
                // Only the month of the argument is bound: for 2010-05-14 the parameter is 5, and
                // the year 2010 is never used.
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NascimentoDependente), System.Data.SqlDbType.Int, nascimentoDependente.Month));

                // The year comparison uses a separate parameter named yearNasc so it does not
                // collide with the month parameter on the same column; its value is fixed at 1900.
                db.where += $" AND ({SqlFilter.yearGreater<int>(() => db.tbl.NascimentoDependente, null, "yearNasc")})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NascimentoDependente, "yearNasc"), System.Data.SqlDbType.Int, 1900));
            }

            return db.list();
        }

        /// <summary>
        /// Returns what db.get yields for this Ide among rows that are not Deletado, so a
        /// soft-deleted contact is looked up the same way as one that does not exist.
        /// </summary>
        public static Cli_For_Contato get(Guid pk)
        {
            var db = new Cli_For_ContatoDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>() {
                 SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                 SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Status.Deletado.toInt())
            };

            return db.get();
        }
    }
}
