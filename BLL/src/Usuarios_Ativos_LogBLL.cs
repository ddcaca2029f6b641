/*
 * Stores and checks Usuarios_Ativos_Log records, each tying a machine (MAC and name) or a token to
 * a Filial, a TIPO and a status string. Most methods build a fresh Usuarios_Ativos_LogDAL, set its
 * where text from SqlFilter helpers and a matching SqlParameter list, then call get, exists,
 * notExists or a list method. Older paths use the shared static repository instead. The current
 * machine's MAC and name are read once into static fields, and Entity.Login.get supplies the
 * current Filial, token and user, so the Droid checks call setStaticValuesToLogin before reading
 * it. Activation paths compare license counts from KeysBLL with active counts before changing a
 * status, and save picks insert or update by whether the Ide already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Entity;
using Util.Extensions;
using Util.Exceptions;
using System.Linq.Expressions;
using Util.Enumerators;
using Util;
using System.Data;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using System.Data.SqlClient;

namespace BLL
{
    /// <summary>
    /// All members are static, so the repository and the machine fields below are shared by every
    /// caller in the process.
    /// </summary>
    public class Usuarios_Ativos_LogBLL
    {
        /// <summary>
        /// Shared repository used by getByMac, getAllBridge, listAll, the old_save and delete paths
        /// and countBridgeAtivados; methods that declare a local db hide it and use the DAL
        /// instead.
        /// </summary>
        static DAL.Repositorys.Usuarios_Ativos_LogRepository db = new DAL.Repositorys.Usuarios_Ativos_LogRepository();

        /// <summary>
        /// Both values are computed once, when the class is first used. The MAC is uppercased so
        /// that every later comparison against stored MAC values (checkAnotherActivation,
        /// getAllBridge, validCurrentMAC, insertCurrent) uses the same case.
        /// </summary>
        static string macAtual = Tool.getMACAdderess().ToUpper();
        static string microAtual = Environment.MachineName.ToString().Trim();

        /// <summary>
        /// Looks up one record by Ide through a parameterised equality filter. When no row matches,
        /// it returns a new entity instead of null, so callers such as updateUALogBridge and
        /// updateUALogDroid can read its fields directly.
        /// </summary>
        public static Entity.Usuarios_Ativos_Log get(Guid ide)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
            };
            return db.get() ?? new Entity.Usuarios_Ativos_Log();
        }

        /// <summary>
        /// Returns one record of the given TIPO whose Status differs from the Inativo description.
        /// There is no MAC or Filial filter, so with several such rows the DAL's get decides which
        /// one comes back, and it may belong to another machine. When nothing matches, it returns
        /// an empty entity, as get does.
        /// </summary>
        public static Entity.Usuarios_Ativos_Log getByTipo(Entity.Keys.TIPO tipo)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Tipo)} AND {SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, tipo.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.VarChar, Entity.Usuarios_Ativos_Log.STATUS.Inativo.toStringDescription())
            };
            return db.get() ?? new Entity.Usuarios_Ativos_Log();
        }

        public static Entity.Usuarios_Ativos_Log getByMac(string mac, int filial)
        {
            return db.getByMac(mac, filial);
        }

        /// <summary>
        /// True when this machine's MAC has a row with the Keys.STATUS.Ativo description under any
        /// TIPO other than the one given. For example, an active BRIDGE row on this MAC makes a
        /// call with PDV return true, while a call with BRIDGE ignores that row. The three filters
        /// are joined with AND and have no extra parentheses.
        /// </summary>
        public static bool checkAnotherActivation(Entity.Keys.TIPO tipo)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = SqlFilter.equal(() => db.tbl.MAC) + " AND " + SqlFilter.equal(() => db.tbl.Status) + " AND " + SqlFilter.notEqual(() => db.tbl.Tipo);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), SqlDbType.VarChar, macAtual),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.VarChar, Entity.Keys.STATUS.Ativo.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, tipo.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// Lists every record of the logged-in Filial on this machine's MAC, whatever its TIPO or
        /// status. Reading Codigo throws if Entity.Login.get.Filial is still null.
        /// </summary>
        public static List<Entity.Usuarios_Ativos_Log> getAllBridge() => db.Get(i => i.Filial__Codigo.Equals(Entity.Login.get.Filial.Codigo) && i.MAC.Equals(macAtual)).ToList();


        /// <summary>
        /// Builds a LINQ predicate piece by piece with the And extension and hands it to
        /// listAll_PDVeBRIDGE. The Filial filter and the TIPO filter (PDV, REDE or BRIDGE) always
        /// apply.
        /// </summary>
        public static IQueryable<Entity.Usuarios_Ativos_LogWrapper> listAll(int filialCod, string Status)
        {
            Expression<Func<Entity.Usuarios_Ativos_LogWrapper, bool>> whereLambda = null;

            whereLambda = i => i.UALog.Filial__Codigo == filialCod;
            whereLambda = whereLambda.And(i => i.UALog.Tipo == (int)Entity.Keys.TIPO.PDV || i.UALog.Tipo == (int)Entity.Keys.TIPO.REDE || i.UALog.Tipo == (int)Entity.Keys.TIPO.BRIDGE);

            // An empty Status adds no status filter. A null Status throws on Equals.
            if (!Status.Equals(string.Empty))
            {
                Status = Status.ToUpper();
                // Asking for "A" also returns "P" rows. For example, "a" becomes "A" and matches
                // both "A" and "P", while any other value, such as "I", matches only itself. The
                // lambdas capture Status after it has been uppercased.
                if (Status == "A") whereLambda = whereLambda.And(i => i.UALog.Status.Equals(Status) || i.UALog.Status.Equals("P"));
                else whereLambda = whereLambda.And(i => i.UALog.Status.Equals(Status));
            }

            return db.listAll_PDVeBRIDGE(whereLambda);
        }

        /// <summary>
        /// Returns one page of DROID records for a Filial, optionally only those with the given
        /// status description. skip and take go straight to listOrderByPagination.
        /// </summary>
        public static List<Entity.Usuarios_Ativos_Log> listAllDroid(string orderby, int skip, int take, int filialCod, Keys.STATUS? status = null)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Tipo)}) AND ({SqlFilter.equal(() => db.tbl.Filial__Codigo)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, Entity.Keys.TIPO.DROID.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filialCod)
            };

            if (status != null)
            {
                // The status clause and its parameter are added together, so the where text and
                // the param list stay matched.
                db.where += "AND " + SqlFilter.equal(() => db.tbl.Status);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.VarChar, status.Value.toStringDescription()));
            }

            // A non-empty orderby is used as given. Otherwise rows are ordered newest Data_Login
            // first, and the ?? "" covers a null from SqlOrderBy.descending.
            db.orderby = (!string.IsNullOrEmpty(orderby)) ? orderby : SqlOrderBy.descending(() => db.tbl.Data_Login) ?? "";
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }
        
        /// <summary>
        /// True when no row carries obj.Ide; save relies on this single query to choose between
        /// insert and update.
        /// </summary>
        public static bool valNotExists(Entity.Usuarios_Ativos_Log obj)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        /// <summary>
        /// Fills in missing keys, then either inserts or updates. If the same new entity is saved
        /// twice, the first call assigns an Ide and inserts, and the second finds that Ide and
        /// updates.
        /// </summary>
        public static void save(Entity.Usuarios_Ativos_Log obj)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();

            // TRATAMENTOS
            if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();
            // A zero Filial__Codigo takes the logged-in Filial, so a caller without a login
            // context must set the code itself or Login.get.Filial must be set.
            if (obj.Filial__Codigo.isZero()) obj.Filial__Codigo = Entity.Login.get.Filial.Codigo;

            // VALIDAÇÕES
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        [Obsolete("Método substituído pelo save. Necessita efetuar os tratamentos e corrigir referências.")]
        public static void old_save(Entity.Usuarios_Ativos_Log obj, Boolean update = false)
        {
            DAL.Repositorys.UnitOfWork unitOfWork = new DAL.Repositorys.UnitOfWork();
            try
            {
                unitOfWork.BeginTransaction();

                if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
                if (obj.Filial__Codigo.Equals(0)) obj.Filial__Codigo = Entity.Login.get.Filial.Codigo;

                if (update) delByMac(obj, unitOfWork.Context);
                db.Add(obj, unitOfWork.Context);

                // The shared repository's Commit and the unit of work's CommitAndSave are both
                // called after Add, which was given unitOfWork.Context.
                db.Commit();
                unitOfWork.CommitAndSave();
            }
            catch (Exception er)
            {
                unitOfWork.Rollback();
                throw new ExceptionFP(er.getExceptionMessage());
            }
        }

        /// <summary>
        /// Deletes every record whose MAC is not the empty string, across all Filials and TIPOs;
        /// only rows with an empty MAC remain.
        /// </summary>
        public static void delToUnitTest()
        {
            db.Delete(e => e.MAC != string.Empty);
            db.Commit();
        }

        /// <summary>
        /// Deletes rows that match both MAC and Ide in the given context, then commits the shared
        /// repository. old_save calls it inside its own transaction.
        /// </summary>
        private static void delByMac(Entity.Usuarios_Ativos_Log obj, DAL.dbEntities context)
        {
            db.Delete(e => e.MAC == obj.MAC && e.Ide == obj.Ide, context);
            db.Commit();
        }

        [Obsolete("Método será bustituído pelo insertCurrentDroid e, após refatoração para o bridge trabalhar com Token, deletar esse método ")]
        public static void insertCurrent(Entity.Keys.TIPO tipoKEY, string Status, Guid ide, Int32 modoSincronia = 0)
        {
            Status = Status.ToUpper();

            // The check matches on macAtual across all Filials, because the predicate has no
            // Filial filter.
            if (!db.listAll_PDVeBRIDGE(i => i.UALog.MAC == macAtual && (i.UALog.Status == "P" || i.UALog.Status == "A") && (i.UALog.Tipo.Equals((int)Entity.Keys.TIPO.PDV) || i.UALog.Tipo.Equals((int)Entity.Keys.TIPO.BRIDGE))).Any())
            {
                Entity.Usuarios_Ativos_Log obj = new Entity.Usuarios_Ativos_Log();
                obj.Ide = ide;
                obj.Micro = microAtual;
                obj.MAC = macAtual;
                obj.Data_Login = DateTime.Now;
                obj.Tipo = (Int32)tipoKEY;
                obj.Status = Status;
                obj.Filial__Codigo = Entity.Login.get.Filial.Codigo;
                obj.Modo_Sincronia = modoSincronia;
                obj.Token = Entity.Login.get.TokenBridge;

                // Nothing is stored when the login Filial code is 0.
                if (obj.Filial__Codigo != 0) old_save(obj, false);

            }
            else
            {
                // getByTipo matches on TIPO only. When it finds nothing, the empty entity it
                // returns gets a new Ide and the login Filial in old_save and is then added.
                Entity.Usuarios_Ativos_Log obj = getByTipo(tipoKEY);
                obj.Data_Login = DateTime.Now;
                obj.Tipo = (Int32)tipoKEY;
                obj.Modo_Sincronia = modoSincronia;

                old_save(obj, true);
            }
        }
        /// <summary>
        /// Counts distinct MACs that have status "A" (any case), TIPO PDV or BRIDGE, and the login
        /// Filial. For example, three such rows spread over two machines give 2. updateUALogBridge
        /// compares this number with the REDE license count.
        /// </summary>
        public static Int32 countBridgeAtivados()
        {
            List<Int32> tiposBridge = new List<Int32>() { (int)Entity.Keys.TIPO.PDV, (int)Entity.Keys.TIPO.BRIDGE };

            return db.listAll_PDVeBRIDGE(i => i.UALog.Status.Equals("A", StringComparison.CurrentCultureIgnoreCase) && i.UALog.Filial__Codigo == Entity.Login.get.Filial.Codigo
                                                                                     && tiposBridge.Contains(i.UALog.Tipo)).GroupBy(i => i.UALog.MAC).Count();
        }

        /// <summary>
        /// True when any record has Filial__Codigo of zero or more; rows with negative codes are
        /// not counted.
        /// </summary>
        public static Boolean verifyAnyUALog()
        {
            return db.Get(i => i.Filial__Codigo >= 0).Any();
        }

        /// <summary>
        /// Switches Connection.Instance to the bridge before querying, and this method does not
        /// switch it back. The status list goes into the SQL text through inForString and has no
        /// SqlParameter of its own; only MAC, Filial and TIPO are parameters.
        /// </summary>
        public static Boolean validCurrentMAC(Entity.Keys.TIPO key)
        {
            Connection.Instance.changeToBridge();

            List<String> status = new List<String> { Entity.Usuarios_Ativos_Log.STATUS.Ativo.toStringDescription(),
                                                     Entity.Usuarios_Ativos_Log.STATUS.Autorizar.toStringDescription() };

            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.MAC)} AND {SqlFilter.inForString(() => db.tbl.Status, status)} 
                AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND {SqlFilter.equal(() => db.tbl.Tipo)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), SqlDbType.VarChar, macAtual),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Entity.Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, key.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// genTokenIfIsEmpty runs before checkTokenAlreadyInUse, which reads
        /// Entity.Login.get.TokenBridge. If that token is already active for PDV on another MAC,
        /// the exception stops the method before the record is set to "A".
        /// </summary>
        public static void autorizarBridge(Guid cellIDE, Int32 cellFilial)
        {
            BLL.Configs.Bridge_ConfigBLL.genTokenIfIsEmpty();
            checkTokenAlreadyInUse(Keys.TIPO.PDV, Login.get.Machine_Mac, Login.get.Filial);
            updateUALogBridge(cellIDE, "A", cellFilial);
        }

        /// <summary>
        /// Changes the status of the record with the given Ide, after checks on licenses and on the
        /// activation limit. desativar skips the two license checks for bridge records.
        /// </summary>
        public static void updateUALogBridge(Guid ide, string Status, Int32 filial = 0, Boolean desativar = false)
        {
            Status = Status.ToUpper();
            Entity.Usuarios_Ativos_Log us = Usuarios_Ativos_LogBLL.get(ide);

            string oldStatus = us.Status;
            // Setting a record to its current status is rejected. Only the new value is uppercased
            // before the comparison.
            if (oldStatus.Equals(Status)) throw new ExceptionFP("Opção inválida para este registro.");

            if (us.isBridge())
            {
                int countREDE = KeysBLL.countRedes(Entity.Keys.TIPO.REDE, filial);
                if (countREDE.isZero() && !desativar) throw new ExceptionFP("Não existem licenças de PDV cadastradas na filial.");
                // The license count uses the filial argument, but countBridgeAtivados uses the
                // login Filial. Example: with 2 REDE licenses and 2 machines already active,
                // activating a third throws.
                if (Status.Equals("A") && countBridgeAtivados() >= countREDE && !desativar) throw new ExceptionFP("O limite de licenças foi alcançado. Desative um micro para poder ativar outro.");
            }
            // Any target other than "I" needs Ativacao below 3. A record with Ativacao 3 can still
            // be set to "I" but not to "A".
            if (Status != "I" && !(us.Ativacao < 3)) throw new ExceptionFP("Limite de 3 ativações por máquina no mês alcançado!");

            us.Status = Status;

            // "I" updates the row in place and stamps Inativado, and leaving "P" also updates in
            // place. Any other change, such as "I" back to "A", saves a copy with a new Ide and
            // Inativado 1900-01-01. save then inserts that copy, and the old row keeps its
            // Inativado date.
            if (Status.Equals("I"))
            {
                us.Inativado = DateTime.Now;
                new DAL.Usuarios_Ativos_LogDAL().update(us);
            }
            else if (oldStatus.Equals("P"))
            {
                new DAL.Usuarios_Ativos_LogDAL().update(us);
            }
            else
            {
                us.Ide = Guid.NewGuid();
                us.Inativado = new DateTime(1900, 1, 1);
                save(us);
            }
        }

        /// <summary>
        /// Builds a record with a new Ide from the web-service machine name, MAC and token and the
        /// login Filial. Because the Ide is new, save always inserts it. Modo_Sincronia is not set
        /// here.
        /// </summary>
        public static void insertCurrentDroid(Entity.Keys.TIPO tipoKEY, string Status, Entity.ParameterWS paramWS)
        {
            Status = Status.ToUpper();
            Entity.Usuarios_Ativos_Log obj = new Entity.Usuarios_Ativos_Log();
            obj.Ide = Guid.NewGuid();
            obj.Micro = paramWS.MachineName;
            obj.MAC = paramWS.MachineMac;
            obj.Data_Login = DateTime.Now;
            obj.Tipo = tipoKEY.toInt();
            obj.Status = Status;
            obj.Filial__Codigo = Entity.Login.get.Filial.Codigo;
            obj.Token = paramWS.Token;

            save(obj);
        }

        /// <summary>
        /// Copies request values into the shared Login.get. Filial is loaded only while it is still
        /// null, and every other field is overwritten only when the request value is not empty, so
        /// values from an earlier request stay otherwise.
        /// </summary>
        public static void setStaticValuesToLogin(Entity.ParameterWS paramWS)
        {
            Entity.Login.get.Filial = Entity.Login.get.Filial ?? BLL.WS.FilialWsBLL.getAndValidFilialPadraoGourmet();
            if (paramWS.User__Ide.isNotEmpty()) Entity.Login.get.User = FuncionarioBLL.getAndValidFuncionario(paramWS.User__Ide);
            if (paramWS.Vendedor__Ide.isNotEmpty()) Entity.Login.get.Garcom = FuncionarioBLL.getAndValidFuncionario(paramWS.Vendedor__Ide);
            if (paramWS.MachineMac.isNotEmpty()) Entity.Login.get.Machine_Mac = paramWS.MachineMac;
            if (paramWS.MachineName.isNotEmpty()) Entity.Login.get.Machine_Name = paramWS.MachineName;
            if (paramWS.MibeVioVersion.isNotEmpty()) Entity.Login.get.AppVersion = paramWS.MibeVioVersion;
        }

        /// <summary>
        /// somenteAtivos true limits the match to Ativo rows; false also accepts Autorizar.
        /// updateUALogDroid passes true so that a token cannot get a second active DROID row.
        /// </summary>
        public static Boolean validCurrentToken(Entity.Keys.TIPO key, Guid token, Int32 filialCodigo, Boolean somenteAtivos = false)
        {
            List<String> status = new List<String> { Entity.Usuarios_Ativos_Log.STATUS.Ativo.toStringDescription() };
            if (!somenteAtivos) status.Add(Entity.Usuarios_Ativos_Log.STATUS.Autorizar.toStringDescription());

            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Token)} 
                           AND {SqlFilter.inForString(() => db.tbl.Status, status)} 
                           AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)} 
                           AND {SqlFilter.equal(() => db.tbl.Tipo)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Token), SqlDbType.UniqueIdentifier, token),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filialCodigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, key.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// Returns db.get() directly, without the empty-entity fallback that get uses.
        /// validOpenDroid then tests the Ide of the result.
        /// </summary>
        public static Entity.Usuarios_Ativos_Log getNaoInativoByToken(Entity.Keys.TIPO key, Guid token, Filial filial)
        {
            List<String> status = new List<String> { Entity.Usuarios_Ativos_Log.STATUS.Ativo.toStringDescription(), Entity.Usuarios_Ativos_Log.STATUS.Autorizar.toStringDescription() };

            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Token)} AND {SqlFilter.inForString(() => db.tbl.Status, status)} 
                AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND {SqlFilter.equal(() => db.tbl.Tipo)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Token), SqlDbType.UniqueIdentifier, token),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, key.toInt())
            };

            return db.get();
        }

        /// <summary>
        /// Same query as getNaoInativoByToken, with the MAC in place of the token as the first
        /// filter.
        /// </summary>
        public static Entity.Usuarios_Ativos_Log getNaoInativoByMac(Entity.Keys.TIPO key, String macAddress, Filial filial)
        {
            List<String> status = new List<String> { Entity.Usuarios_Ativos_Log.STATUS.Ativo.toStringDescription(), Entity.Usuarios_Ativos_Log.STATUS.Autorizar.toStringDescription() };

            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.MAC)} AND {SqlFilter.inForString(() => db.tbl.Status, status)} 
                AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND {SqlFilter.equal(() => db.tbl.Tipo)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), SqlDbType.VarChar, macAddress),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, key.toInt())
            };

            return db.get();
        }


        /// <summary>
        /// Throws a plain Exception, not ExceptionFP, when an Ativo row of this Filial and TIPO
        /// carries Login's TokenBridge under a different MAC. A row under the same MAC does not
        /// trigger it. changeToBridgeIfBridgeOn selects the connection first.
        /// </summary>
        public static void checkTokenAlreadyInUse(Entity.Keys.TIPO key, String macAddress, Filial filial)
        {
            BridgeBLL.changeToBridgeIfBridgeOn();

            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $@"({SqlFilter.notEqual(() => db.tbl.MAC)} AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)} 
                AND {SqlFilter.equal(() => db.tbl.Token)} AND {SqlFilter.equal(() => db.tbl.Tipo)} AND {SqlFilter.equal(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), SqlDbType.VarChar, macAddress),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, key.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Token), SqlDbType.UniqueIdentifier, Entity.Login.get.TokenBridge),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.VarChar, Entity.Usuarios_Ativos_Log.STATUS.Ativo.toStringDescription())
            };

            if (db.exists()) throw new Exception ("Este token já está ativo para outra estação");
        }

        /// <summary>
        /// Writes Login's TokenBridge into the Token of Ativo rows that match MAC, Filial and TIPO.
        /// field and where are built with equalOnlyField, and the Token parameter is first in the
        /// list, where it supplies the new value for updateField.
        /// </summary>
        public static void updateToken(Entity.Keys.TIPO key, String macAddress, Filial filial)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Token) ?? "";

            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.MAC)} AND {SqlFilter.equalOnlyField(() => db.tbl.Filial__Codigo)} AND {SqlFilter.equalOnlyField(() => db.tbl.Tipo)} AND {SqlFilter.equalOnlyField(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Token), SqlDbType.UniqueIdentifier, Entity.Login.get.TokenBridge),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), SqlDbType.VarChar, macAddress),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, key.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.VarChar, Entity.Usuarios_Ativos_Log.STATUS.Ativo.toStringDescription())
            };
            db.updateField();
        }

        /// <summary>
        /// The version check and setStaticValuesToLogin must come before the count, because both
        /// the count and the authorization query read Login.get.Filial. The count must be strictly
        /// greater than the licenses to fail: 3 active with 3 licenses passes, 4 fails.
        /// </summary>
        public static void validTokenDroid(Entity.ParameterWS paramWS)
        {
            BLL.WS.LoginWsBLL.checkDroidVersion(paramWS.DroidVersion);
            setStaticValuesToLogin(paramWS);

            var tipo = Entity.Keys.TIPO.DROID;
            if (countDroidAtivados(Entity.Login.get.Filial.Codigo) > KeysBLL.countRedes(tipo, Entity.Login.get.Filial.Codigo)) throw new ExceptionFP("Não há licenças suficientes para usar o Gourmet Droid neste dispositivo. Desautorize algum ou entre em contato com o suporte.");
            if (!hasUALogAutorizadoDroid(paramWS)) throw new ExceptionFP("Este dispositivo não está autorizado a utilizar o Gourmet Droid");
        }

        /// <summary>
        /// True when the token has a Keys.STATUS.Ativo row in the login Filial under any TIPO,
        /// because no Tipo filter is applied.
        /// </summary>
        private static bool hasUALogAutorizadoDroid(Entity.ParameterWS paramWS)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Token)} AND {SqlFilter.equal(() => db.tbl.Status)} AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Token), SqlDbType.UniqueIdentifier, paramWS.Token),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.VarChar, Entity.Keys.STATUS.Ativo.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo)
            };

            return db.exists();
        }
        
        /// <summary>
        /// Loads the Gourmet config into Login, checks the version, fills Login, runs validSerial,
        /// and then looks up a DROID row for the token with status Ativo or Autorizar.
        /// </summary>
        public static void validOpenDroid(Entity.ParameterWS paramWS)
        {
            Login.get.Gourmet = BLL.Configs.Gourmet_ConfigBLL.get(true, true);
            BLL.WS.LoginWsBLL.checkDroidVersion(paramWS.DroidVersion);
            setStaticValuesToLogin(paramWS);

            var tipo = Entity.Keys.TIPO.DROID;
            KeysBLL.validSerial(Entity.Keys.TIPO.Erro, Entity.Login.get.Filial);
            var usuarioAtivosLog = getNaoInativoByToken(tipo, paramWS.Token, Login.get.Filial);
            // A device without such a row is recorded as Autorizar before the exception. On the
            // next open that row is found, so nothing new is inserted and the Autorizar check at
            // the end throws instead.
            if (usuarioAtivosLog.Ide.isEmpty())
            {
                insertCurrentDroid(tipo, Entity.Usuarios_Ativos_Log.STATUS.Autorizar.toStringDescription(), paramWS);
                throw new ExceptionFP("Este dispositivo não está autorizado a utilizar o Gourmet Droid");
            }
            if (countDroidAtivados(Entity.Login.get.Filial.Codigo) > KeysBLL.countRedes(tipo, Entity.Login.get.Filial.Codigo)) throw new ExceptionFP("Não há licenças suficientes para usar o Gourmet Droid neste dispositivo. Desautorize algum ou entre em contato com o suporte.");
            if (usuarioAtivosLog.Status.Equals(Entity.Usuarios_Ativos_Log.STATUS.Autorizar.toStringDescription())) throw new ExceptionFP("Este dispositivo não está ativado para usar o Gourmet Droid!");
        }

        /// <summary>
        /// Activation is refused when the token already has an Ativo DROID row, when the Filial has
        /// no DROID licenses, or when the active count has reached the licenses. Example: with 2
        /// licenses and 2 active tokens, a third activation throws. Unlike updateUALogBridge, there
        /// is no Ativacao limit.
        /// </summary>
        public static void updateUALogDroid(Guid ide, Usuarios_Ativos_Log.STATUS status, int filial = 0)
        {
            DAL.Usuarios_Ativos_LogDAL db = new DAL.Usuarios_Ativos_LogDAL();

            Entity.Usuarios_Ativos_Log us = get(ide);

            string oldStatus = us.Status;
            if (us.Status.Equals(status.toStringDescription())) throw new ExceptionFP("Opção inválida para este registro.");

            if (status.Equals(Usuarios_Ativos_Log.STATUS.Ativo) && validCurrentToken(Entity.Keys.TIPO.DROID, us.Token, filial, true)) throw new ExceptionFP("Já existe uma ativação vigente para este dispositivo");

            var countDROID = KeysBLL.countRedes(Entity.Keys.TIPO.DROID, filial);
            if (countDROID.Equals(0) && status.Equals(Usuarios_Ativos_Log.STATUS.Ativo)) throw new ExceptionFP("Não existem licenças de gourmet droid cadastradas na filial.");

            if (status.Equals(Usuarios_Ativos_Log.STATUS.Ativo) && countDroidAtivados(filial) >= countDROID) throw new ExceptionFP("O limite de licenças foi alcançado. Desative um micro para poder ativar outro.");

            us.Status = status.toStringDescription();

            // Inativo stamps Inativado and saves in place, and leaving Autorizar saves in place.
            // Any other change gets a new Ide and the default date, so save inserts a copy and
            // leaves the old row untouched.
            if (us.Status.Equals(Usuarios_Ativos_Log.STATUS.Inativo.toStringDescription()))
            {
                us.Inativado = DateTime.Now;
                save(us);
            }
            else if (oldStatus.Equals(Usuarios_Ativos_Log.STATUS.Autorizar.toStringDescription()))
            {
                save(us);
            }
            else
            {
                us.Ide = Guid.NewGuid();
                us.Inativado = Tool.getDefaultDateTime();
                save(us);
            }
        }
        /// <summary>
        /// Counts distinct tokens among Ativo DROID rows of the Filial. The inner query groups
        /// those rows by Token, and the outer COUNT counts the groups. For example, rows with
        /// tokens T1, T1 and T2 give two groups and return 2. This query uses Keys.STATUS.Ativo
        /// rather than Usuarios_Ativos_Log.STATUS.
        /// </summary>
        public static Int32 countDroidAtivados(Int32 filial)
        {
            var db = new DAL.Usuarios_Ativos_LogDAL();
            db.field = " COUNT(Total.qtde)";
            db.join = $"(SELECT COUNT ({SqlField.tableAndField(() => db.tbl.Ide)}) AS qtde FROM {db.tbl.TABLE_ALIAS} WHERE {SqlFilter.equal(() => db.tbl.Tipo)} AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)}\r\n                AND {SqlFilter.equal(() => db.tbl.Status)} GROUP BY {SqlField.tableAndField(() => db.tbl.Token)}) AS Total";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, Entity.Keys.TIPO.DROID.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.VarChar, Entity.Keys.STATUS.Ativo.toStringDescription())
            };
            return db.countDroidAtivados();
        }
    }
}
