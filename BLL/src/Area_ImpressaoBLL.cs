/*
 * Applies the business rules for print areas: validation, searching and paging, lookup, saving,
 * deleting with a product check, picking the next code, listing changes for sync, and sending
 * messages to configured printers. Records whose Status is OFF are treated as deleted, so most
 * queries add a Status-not-equal-OFF filter. Each method builds a fresh Area_ImpressaoDAL, fills
 * its where and param (plus orderby, skip, take or field as needed), then calls one query method.
 * The save and delete paths open and close a transaction on the shared DbHelper.get connection.
 */
using System.Linq;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Holds no state of its own; every member is static and works only through the DAL object it
    /// creates.
    /// </summary>
    public class Area_ImpressaoBLL
    {

        /// <summary>
        /// Checks run in order and the first failure throws. A Codigo of 0 gets the "required"
        /// message rather than the range one, while -5 or 10000 gets the range message. A null or
        /// empty Nome is rejected last.
        /// </summary>
        public static void isValid(Entity.Area_Impressao o)
        {
            if (o.Codigo == 0) throw new Util.Exceptions.ExceptionFP("Código é obrigatório.");
            if (o.Codigo < 1 || o.Codigo > 9999) throw new Util.Exceptions.ExceptionFP("Código deve ser entre 1 e 9999.");
            if (string.IsNullOrEmpty(o.Nome)) throw new Util.Exceptions.ExceptionFP("Nome é obrigatório.");
        }

        /// <summary>
        /// Returns true when no row with this Ide has a Status other than OFF. Save uses this to
        /// choose between insert and update, so a row with the same Ide but Status OFF counts as
        /// missing here.
        /// </summary>
        public static bool valNotExists(Entity.Area_Impressao obj)
        {
            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            // Each SqlParameter name comes from SqlFilter.get on the same column expression used
            // in the filter text, so filter and parameter list must be changed together.
            db.where = DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + " AND " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide),System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.OFF.toInt())
                };
            return db.notExists();
        }

        /// <summary>
        /// Paged search over active records; skip and take are passed straight to the DAL for
        /// listOrderByPagination.
        /// </summary>
        public static System.Collections.Generic.List<Entity.Area_Impressao> list(string search_criteria, string order_by, int skip, int take)
        {

            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            // An empty order_by falls back to ascending Codigo; any other value is used verbatim
            // as the ORDER BY text.
            db.orderby = string.IsNullOrEmpty(order_by) ? DALCore.Databases.SqlRecords.SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "" : order_by;
            db.where = DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) ?? "";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.OFF.toInt()),
                };

            db.skip = skip;
            db.take = take;
            // When criteria are given, one parenthesised group is appended after the Status
            // filter, so the name and code conditions are ANDed with it as a whole.
            if (search_criteria.isNotEmpty())
            {
                // Uppercases the text, drops its first character and splits on '*': "*PIZ*BAR"
                // becomes ["PIZ", "BAR"]. Only the '*' branch passes this list on.
                System.Collections.Generic.List<string> array_search_criteria = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                // A leading '*' selects the likeAll filter over the split pieces. The Nome
                // parameter then gets the whole original criteria wrapped in '%'.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    db.where += " AND (" + DALCore.Databases.SqlRecords.SqlFilter.likeAll(() => db.tbl.Nome, array_search_criteria, true);
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, "%" + search_criteria + "%"));
                }
                else
                {
                    // Without a leading '*', the name is matched by prefix: "Bar" becomes the
                    // value "Bar%".
                    db.where += " AND (" + DALCore.Databases.SqlRecords.SqlFilter.like(() => db.tbl.Nome);
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
                int codigo;
                // Purely numeric criteria also match the code exactly. For example, "12" gives
                // Nome LIKE "12%" OR Codigo = 12 inside the same group.
                if (int.TryParse(search_criteria, out codigo))
                {
                    db.where += " OR " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Codigo);
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo));
                }
                // Closes the group opened in either branch. The OR must stay inside it, or it
                // would bypass the Status filter.
                db.where += ")";
            }
            return db.listOrderByPagination();
        }
        /// <summary>
        /// Same search rules as the paged overload, but with no ordering, skip or take, and it
        /// returns every match through db.list().
        /// </summary>
        public static System.Collections.Generic.List<Entity.Area_Impressao> list(string search_criteria)
        {
            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            db.where = DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) ?? "";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.OFF.toInt()),
                };

            if (search_criteria.isNotEmpty())
            {
                System.Collections.Generic.List<string> array_search_criteria = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    db.where += " AND (" + DALCore.Databases.SqlRecords.SqlFilter.likeAll(() => db.tbl.Nome, array_search_criteria, true);
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, "%" + search_criteria + "%"));
                }
                else
                {
                    db.where += " AND (" + DALCore.Databases.SqlRecords.SqlFilter.like(() => db.tbl.Nome);
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
                int codigo;
                if (int.TryParse(search_criteria, out codigo))
                {
                    db.where += " OR " + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Codigo);
                    db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo));
                }
                db.where += ")";
            }
            return db.list();
        }

        /// <summary>
        /// Fetches the active record with this Ide; a record with Status OFF is not found here.
        /// </summary>
        public static Entity.Area_Impressao get(System.Guid ide)
        {

            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            db.where = DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + " AND " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide),System.Data.SqlDbType.UniqueIdentifier, ide),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.OFF.toInt())
                };

            return db.get();
        }

        /// <summary>
        /// Same as the Ide lookup, but keyed by Codigo.
        /// </summary>
        public static Entity.Area_Impressao get(int codigo)
        {

            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            db.where = DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Codigo) + " AND " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo),System.Data.SqlDbType.Int, codigo),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status),System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.OFF.toInt())
                };

            return db.get();
        }

        /// <summary>
        /// Mutates the object before validating it, so a rejected object may already carry a new
        /// Ide and timestamp.
        /// </summary>
        public static void save(Entity.Area_Impressao obj)
        {
            // A new Guid is assigned before valNotExists runs, so a new object finds no match and
            // is inserted.
            if (obj.Ide.Equals(System.Guid.Empty)) obj.Ide = System.Guid.NewGuid();

            // Sync-bridge saves keep the incoming Data_Alteracao. Other saves stamp local time,
            // which is the column listAllBridge filters on.
            if (!Entity.Login.get.IsSyncBridge)
                obj.Data_Alteracao = System.DateTime.Now;

            isValid(obj);

            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();

            // Insert when no active row has this Ide, otherwise update.
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        /// <summary>
        /// Runs permission check, log entry and save in one transaction. Any exception rolls back
        /// all of it and is rethrown unchanged.
        /// </summary>
        public static void saveTransaction(Entity.Area_Impressao obj)
        {
            try
            {
                DALCore.Databases.DbHelper.get.BeginTransaction();
                // Bridge-driven saves skip the permission check and the log entry.
                if (!Entity.Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Entity.Tela.Area_Impressao, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Entity.Tela.Area_Impressao.logGravou(obj.Codigo.ToString()), Entity.Tela.Area_Impressao);
                }
                save(obj);
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// True when any product whose Status is not OFF references this print area.
        /// </summary>
        public static bool valExistsAreaImpressaoInProduto(System.Guid ideAreaImpressao)
        {
            DAL.ProdutoDAL db = new DAL.ProdutoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Area_Impressao__Ide) + ") AND " + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Area_Impressao__Ide), System.Data.SqlDbType.UniqueIdentifier, ideAreaImpressao),
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.OFF.toInt())
                };
            return db.exists();
        }

        /// <summary>
        /// Blocks deletion while an active product still points at the area.
        /// </summary>
        static void isValidForDelete(System.Guid ideAreaImpressao)
        {
            if (valExistsAreaImpressaoInProduto(ideAreaImpressao))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar, pois existe produto relacionado");
        }

        /// <summary>
        /// Checks permission and product links first, then logs and deletes inside a transaction
        /// that is rolled back on any exception.
        /// </summary>
        public static void del(System.Guid ide)
        {
            try
            {
                CommonBLL.valPermissao(Entity.Tela.Area_Impressao, Tipo.Apagar);
                isValidForDelete(ide);

                DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();

                DALCore.Databases.DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Entity.Tela.Area_Impressao.logApagou(ide.ToString()), Entity.Tela.Area_Impressao);
                // With BridgeOn false the row is physically deleted by Ide, with no Status filter.
                // Otherwise it is kept with Status OFF and saved again, which also refreshes
                // Data_Alteracao unless IsSyncBridge is set.
                if (!Entity.Login.get.BridgeOn)
                {
                    db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                                    {
                                        DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide),System.Data.SqlDbType.UniqueIdentifier, ide)
                                    };
                    db.del();
                }
                else
                {
                    // get excludes OFF rows, so this finds the record only while it is still
                    // active.
                    var obj = get(ide);
                    obj.Status = Util.Enumerators.Registro.Status.OFF.toInt();
                    save(obj);
                }
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch (System.Exception)
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Passes straight to the DAL's delAll with no filter, permission check, log entry or
        /// transaction set here.
        /// </summary>
        public static void delAll()
        {
            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            db.delAll();
        }

        /// <summary>
        /// Returns the value getLast yields for Codigo among non-OFF rows, plus one. If that is 41,
        /// the result is 42. Codes held only by OFF records are not considered.
        /// </summary>
        public static int nextCodigo()
        {
            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.field = DALCore.Databases.SqlRecords.SqlField.onlyField(() => db.tbl.Codigo) ?? "";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>()
                {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.OFF.toInt())
                };
            return db.getLast() + 1;
        }

        public static System.Collections.Generic.List<Entity.Area_Impressao> listAllBridge()
        {
            DAL.Area_ImpressaoDAL db = new DAL.Area_ImpressaoDAL();
            // Selects rows whose Data_Alteracao lies between the sync window's StartDate and
            // EndDate. The "IN" and "FN" suffixes give the same column two distinct parameters.
            // There is no Status filter, so rows set to OFF by del are listed too.
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
		    {
			    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(()=> db.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime,BridgeBLL.DateRangeToSync.StartDate),
					DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(()=> db.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime,BridgeBLL.DateRangeToSync.EndDate)
		    };
            return db.list();
        }

        /// <summary>
        /// Reads the print outputs from the configuration loaded with get(false, true) and keeps
        /// one entry per AreaImpressao__Ide.
        /// </summary>
        public static System.Collections.Generic.List<Entity.Configs.AreaImpressaoSaidaConfig> listAreasImpressaoGourmetDroid()
        {
            System.Collections.Generic.List<Entity.Configs.AreaImpressaoSaidaConfig> areasConfig = BLL.Configs.Gourmet_ConfigBLL.get(false, true).AreasImpressao;
            System.Collections.Generic.List<Entity.Configs.AreaImpressaoSaidaConfig> areasAImprimir = new System.Collections.Generic.List<Entity.Configs.AreaImpressaoSaidaConfig>();
            areasAImprimir.AddRange(areasConfig.distinctBy(area => area.AreaImpressao__Ide).ToList());
            return areasAImprimir;
        }

        /// <summary>
        /// Sends the message to the printer of each configured output whose AreaImpressao__Nome
        /// exactly equals area. Several outputs with that name each get a copy. The default empty
        /// area matches only outputs with an empty name.
        /// </summary>
        public static void imprimiMensagemAreaImpressao(string mensagem, int numeroMesa = 0, string area = "", bool gourmetDroid = false)
        {
            System.Collections.Generic.List<Entity.Configs.AreaImpressaoSaidaConfig> areasConfig = BLL.Configs.Gourmet_ConfigBLL.get(false, gourmetDroid).AreasImpressao;
            foreach (var areaDroid in areasConfig.Where(areaDroid => areaDroid.AreaImpressao__Nome.Equals(area)))
                TicketBLL.enviarPrintCozinha(mensagem, areaDroid.PrinterName, numeroMesa, area);
        }

    }
}
