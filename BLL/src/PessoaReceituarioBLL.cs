/*
 * Validates, saves, deletes and reads PessoaReceituario records together with their
 * PessoaReceituarioDetalhes. Saving validates first, fills an empty Ide, stamps DataAlteracao
 * unless running as the sync bridge, inserts or updates by existence, then saves each valid detail
 * under the parent's Ide. Deleting runs in a DbHelper transaction: with the bridge off the row is
 * removed, otherwise it is marked EXCLUIDO and its details are deleted. Normal reads skip EXCLUIDO
 * records. The bridge count and list filter only on DataAlteracao within
 * BridgeBLL.DateRangeToSync, so they include EXCLUIDO records.
 */
using DAL;
using DAL.Repositorys;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util.Enumerators;
using Entity.Enumerators;
using System.Dynamic;
using System.Data.SqlClient;
using System.Data;
using Util.Exceptions;
using DALCore.Databases;
using DAL.DataRecords;
using System.Security.Principal;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class PessoaReceituarioBLL
    {
        /// <summary>
        /// Throws ExceptionFP on the first rule that fails, checked in the order written.
        /// </summary>
        public static void isValid(PessoaReceituario obj)
        {
            if (obj.Data.isDefaultDate())
                throw new ExceptionFP("A data é um campo obrigatório.");

            if (obj.Num.isZero())
                throw new ExceptionFP("O número do serviço é obrigatório.");
            
            // A delivery date earlier than Data fails only when one is set; for example Data on
            // the 10th with DataEntrega on the 5th throws, while a default DataEntrega passes.
            if (obj.Data > obj.DataEntrega && obj.DataEntrega.isNotDefaultDate())
                throw new ExceptionFP("A data de entrega não pode ser anterior a data de hoje.");
        }

        /// <summary>
        /// Matches on Ide alone with no status filter, so a record already marked EXCLUIDO still
        /// counts as existing and is updated rather than inserted again.
        /// </summary>
        public static bool valNotExists(PessoaReceituario obj)
        {
            var db = new PessoaReceituarioDAL();
            db.where = $@"({SqlFilter.equal<int>(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.notExists();
        }

        public static void save(PessoaReceituario obj)
        {
            BLL.PessoaReceituarioBLL.isValid(obj);
            // The Ide has to be filled before the existence check and before the details are
            // linked through PessoaReceituario__Ide.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            // Under the sync bridge, the DataAlteracao carried by the object is kept as received.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            var db = new PessoaReceituarioDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);

            // Details that fail isValid are skipped without error, and stored details missing from
            // this list are left untouched.
            foreach (PessoaReceituarioDetalhes detalhe in obj.Detalhes)
            {
                if (detalhe.isValid())
                {
                    detalhe.PessoaReceituario__Ide = obj.Ide;
                    PessoaReceituarioDetalhesBLL.save(detalhe);
                }
            }
        }

        public static void del(Guid pk)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                // With the bridge on, the record is kept but marked EXCLUIDO; save then refreshes
                // DataAlteracao unless IsSyncBridge, and the bridge count and list filter on that
                // date.
                if (!Login.get.BridgeOn)
                {
                    var db = new PessoaReceituarioDAL();
                    db.where = $@"({SqlFilter.equalOnlyField<int>(() => db.tbl.Ide)})";
                    db.param = new List<SqlParameter>
                    {
                        SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                    };
                    db.del();
                }
                else
                {
                    // get excludes records already marked EXCLUIDO.
                    PessoaReceituario pessoaReceituario = get(pk);
                    pessoaReceituario.Status = (int)Registro.Status.EXCLUIDO;
                    save(pessoaReceituario);

                    List<PessoaReceituarioDetalhes> listDetalhes = new List<PessoaReceituarioDetalhes>();
                    listDetalhes = PessoaReceituarioDetalhesBLL.listByPessoaReceituario(pessoaReceituario.Ide);

                    foreach (PessoaReceituarioDetalhes detalhe in listDetalhes)
                    {
                        // Each detail is deleted through its own BLL inside the same transaction,
                        // so a failure there also undoes the status change.
                        PessoaReceituarioDetalhesBLL.del(detalhe.Ide);
                    }
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static PessoaReceituario get(Guid pk)
        {
            var db = new PessoaReceituarioDAL();
            // Requires both a matching Ide and a status other than EXCLUIDO.
            db.where = $@"{SqlFilter.equal<int>(() => db.tbl.Ide)} AND
                          {SqlFilter.notEqual<int>(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO),
            };
            return db.get();
        }

        /// <summary>
        /// Loads the records for a person, then fetches the details of all of them in one call and
        /// hands them out by parent Ide; a record with no details gets an empty list.
        /// </summary>
        public static List<PessoaReceituario> list(Guid ideCliFor)
        {
            List<PessoaReceituario> list = new List<PessoaReceituario>();
            List<PessoaReceituarioDetalhes> listDetalhes = new List<PessoaReceituarioDetalhes>();

            var db = new PessoaReceituarioDAL();
            db.where = $@"({SqlFilter.notEqual<int>(() => db.tbl.Status)}) AND
                          ({SqlFilter.equal<int>(() => db.tbl.Pessoa__Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, (int)Registro.Status.EXCLUIDO),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Pessoa__Ide), SqlDbType.UniqueIdentifier, ideCliFor),
            };
            list = db.list();

            listDetalhes = PessoaReceituarioDetalhesBLL.listByPessoaReceituario(list.Select(i => i.Ide).ToList());

            foreach (PessoaReceituario pessoa in list)
            {
                pessoa.Detalhes = listDetalhes.Where(i => i.PessoaReceituario__Ide.Equals(pessoa.Ide)).ToList();
            }
            
            return list;
        }

        public static int countPessoaReceituario()
        {
            var db = new PessoaReceituarioDAL();
            // The range runs from StartDate to EndDate, passed as the IN and FN parameters of the
            // between filter; status is not filtered, so EXCLUIDO records are counted too.
            db.where = $@"({SqlFilter.between<int>(() => db.tbl.DataAlteracao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, SqlFilter.IN), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, SqlFilter.FN), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            return db.count();
        }

        public static List<PessoaReceituario> listAllBridge()
        {
            var db = new PessoaReceituarioDAL();
            // Same date-range filter as countPessoaReceituario, including EXCLUIDO records;
            // details are not loaded here.
            db.where = $@"({SqlFilter.between<int>(() => db.tbl.DataAlteracao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, SqlFilter.IN), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, SqlFilter.FN), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            return db.list();
        }
    }
}
