/*
 * Keeps the MDFe movement records that belong to a movement: saving, reading, listing and deleting
 * them through MovimentoMDFeDAL. Each query sets the DAL's where text and a matching SqlParameter
 * list before calling it, so values go in as parameters and not as SQL text. Soft-deleted rows
 * carry Status Excluido; get and listByMovimento hide them by default, while listAll_Bridge
 * returns every changed row. Whether a delete removes the row or only marks it depends on
 * Login.get.BridgeOn.
 */
using System;
using System.Collections.Generic;
using DAL;
using DAL.DataRecords;
using Entity;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Enumerators;
using System.Data.SqlClient;
using System.Data;
using static DALCore.Databases.SqlRecords.SqlJoin;
using Expressionable = System.Linq.Expressions.Expression<System.Func<int>>;

namespace BLL
{
    public class MovimentoMDFeBLL
    {
        public static void isValid(MovimentoMDFe obj)
        {
        }

        public static void isValidDelete(Guid pk)
        {
        }

        /// <summary>
        /// Upsert keyed on Ide: an object whose Ide already exists updates that row, and any other
        /// object is inserted.
        /// </summary>
        public static void save(MovimentoMDFe obj)
        {
            // Assigning the key first lets valNotExists and the insert use the same Ide.
            if (obj.Ide.isEmpty())
                obj.Ide = Guid.NewGuid();

            isValid(obj);

            // Records saved while IsSyncBridge is set keep the audit values they arrived with
            // instead of this machine's.
            if (!Login.get.IsSyncBridge)
            {
                // This timestamp is what listAll_Bridge filters on, so every local save shows up
                // in later bridge listings.
                obj.DataAlteracao = DateTime.Now;
                obj.SaveMachineName = Login.get.Machine_Name;
                obj.SaveMachineMac = Login.get.Machine_Mac;
                obj.SaveVersao = Login.get.AppVersion;
            }

            MovimentoMDFeDAL db = new MovimentoMDFeDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Runs save inside its own transaction; any exception rolls it back and is rethrown
        /// unchanged.
        /// </summary>
        public static void saveTransaction(MovimentoMDFe obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                save(obj);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Returns true when no row has obj.Ide, whatever its Status, so a soft-deleted row is
        /// updated rather than inserted again.
        /// </summary>
        public static bool valNotExists(MovimentoMDFe obj)
        {
            var db = new MovimentoMDFeDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        /// <summary>
        /// Failures roll back and are rethrown to the caller.
        /// </summary>
        public static void del(Guid pk)
        {
            try
            {
                isValidDelete(pk);


                // Without the bridge the row is removed outright; with it the row is kept and
                // marked Excluido so the change can still be listed by date.
                if (!Login.get.BridgeOn)
                {
                    var db = new MovimentoMDFeDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>() {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk)
                    };
                    db.del();
                }
                else
                {
                    // get skips rows already marked Excluido, so this reads only a row that is
                    // still active.
                    var movProduto = get(pk);
                    movProduto.Status = (int)Registro.Status.Excluido;
                    // save also stamps DataAlteracao unless IsSyncBridge is set, which puts the
                    // soft delete into later listAll_Bridge results.
                    save(movProduto);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delAll()
        {
            new MovimentoMDFeDAL().delAll();
        }

        /// <summary>
        /// Looks up one record by Ide and treats soft-deleted rows as absent.
        /// </summary>
        public static MovimentoMDFe get(Guid pk)
        {
            var db = new MovimentoMDFeDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.Excluido)
            };

            return db.get();
        }


        /// <summary>
        /// The bound is inclusive: a row changed exactly at data_alteracao is returned. Status is
        /// not filtered, so soft deletes are included.
        /// </summary>
        public static List<MovimentoMDFe> listAll_Bridge(DateTime data_alteracao)
        {
            var db = new MovimentoMDFeDAL();
            db.where = "(" + SqlFilter.greaterEqual(() => db.tbl.DataAlteracao) + ")";

            db.param = new List<SqlParameter>() {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), SqlDbType.DateTime, data_alteracao)
            };
            return db.list();
        }
        /// <summary>
        /// Lists the MDFe records of one movement, with their loading and unloading cities and the
        /// related movement's client, client city and NFe data in the same query.
        /// </summary>
        public static List<MovimentoMDFe> listByMovimento(Guid ide, bool filtraExcluidos = true)
        {

            MovimentoMDFeDR tbl = new MovimentoMDFeDR();
            tbl.MovimentoRelacionadoDR.Movimento_ProdutoDR = new Movimento_ProdutoDR();
            // The city columns are prefixed with their field names because both city records are
            // selected in one row.
            var fieldsHeader = tbl.allFields() + ", " +
                                               tbl.CidadeCarregamentoDR.allFields(SqlField.onlyField(() => tbl.CidadeCarregamentoDR)) + ", " +
                                               tbl.CidadeDescarregamentoDR.allFields(SqlField.onlyField(() => tbl.CidadeDescarregamentoDR)) + ", " +
                                               tbl.MovimentoRelacionadoDR.allFieldsForSearchWithNFe();

            // Every join is a LEFT JOIN, so an MDFe row is still returned, with nulls, when its
            // related movement, NFe or a city has no match.
            var heard = SqlJoin.join(TIPO_JOIN.LEFT_JOIN, tbl.MovimentoRelacionadoDR.TABLE_ALIAS, () => tbl.MovimentoRelacionadoDR.Ide, () => tbl.MovimentoRelacionado__Ide, tbl.TABLE_ALIAS) + @"
                             " + SqlJoin.join(TIPO_JOIN.LEFT_JOIN,
                        tbl.MovimentoRelacionadoDR.Cli_ForDR.TABLE_ALIAS, () => tbl.MovimentoRelacionadoDR.Cli_For__Ide, () => tbl.MovimentoRelacionadoDR.Cli_ForDR.Ide, "") + @"
                             " + SqlJoin.join(TIPO_JOIN.LEFT_JOIN,
                        tbl.MovimentoRelacionadoDR.NFeDR.TABLE_ALIAS, () => tbl.MovimentoRelacionadoDR.NFeDR.Ide, () => tbl.MovimentoRelacionadoDR.NFe_Identificador, "") + @"
                             " + SqlJoin.join(TIPO_JOIN.LEFT_JOIN,
                        tbl.MovimentoRelacionadoDR.Cli_ForDR.CidadesDR.TABLE_ALIAS, new List<Expressionable>() { () => tbl.MovimentoRelacionadoDR.Cli_ForDR.UF, () => tbl.MovimentoRelacionadoDR.Cli_ForDR.Cidade },
                                                                                 new List<Expressionable>() { () => tbl.MovimentoRelacionadoDR.Cli_ForDR.CidadesDR.UF, () => tbl.MovimentoRelacionadoDR.Cli_ForDR.CidadesDR.Cidade }, "", null, null, false) + @"

                             " + SqlJoin.join(TIPO_JOIN.LEFT_JOIN,
                        tbl.CidadeCarregamentoDR.TABLE_ALIAS, new List<Expressionable>() { () => tbl.UFCarregamento, () => tbl.CidadeNomeCarregamento },
                                                                                 new List<Expressionable>() { () => tbl.CidadeCarregamentoDR.UF, () => tbl.CidadeCarregamentoDR.Cidade }, "", null, SqlField.onlyField(() => tbl.CidadeCarregamentoDR), false) + @"

                             " + SqlJoin.join(TIPO_JOIN.LEFT_JOIN,
                        tbl.CidadeDescarregamentoDR.TABLE_ALIAS, new List<Expressionable>() { () => tbl.UFDescarregamento, () => tbl.CidadeNomeDescarregamento },
                                                                                 new List<Expressionable>() { () => tbl.CidadeDescarregamentoDR.UF, () => tbl.CidadeDescarregamentoDR.Cidade }, "", null, SqlField.onlyField(() => tbl.CidadeDescarregamentoDR), false) + @"
                        ";

            var where = "(" + SqlFilter.equal(() => tbl.Movimento__Ide) + ")";
            var param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(()=>tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, ide)
            };

            // With filtraExcluidos false the list also contains soft-deleted records.
            if (filtraExcluidos)
            {
                where += " AND (" + SqlFilter.notEqual(() => tbl.Status) + ")";
                param.Add(SqlDbParameter.create(SqlFilter.get(() => tbl.Status), SqlDbType.Int, Registro.Status.Excluido));
            }


            return new MovimentoMDFeDAL().listJoinMovimentos(fieldsHeader, heard, where, param);
        }


    }
}
