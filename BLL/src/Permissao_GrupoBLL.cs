/*
 * Validates, saves, reads, lists and deletes permission groups, each with child screen
 * permissions, branches and operations that are handled by their own BLL classes. save writes the
 * group row first, then gives each child the group's Ide and saves the child. saveTransaction and
 * del run their work and its log entry in one DbHelper transaction, which is rolled back and
 * rethrown on any failure. Deletion removes the rows unless the sync bridge is on; in that case
 * the group is only marked Apagado and saved again without its children. The bridge methods count
 * and page the groups changed within BridgeBLL.DateRangeToSync, and the rest serve the permissions
 * window: search, next code, screen filter, file import and cloning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the permission groups of the employees, with their screen permissions,
    /// branches and operations.
    /// </summary>
    public class Permissao_GrupoBLL
    {
        /// <summary>
        /// Throws ExceptionFP on the first broken rule. The code must lie in 1..9999 and the name
        /// must not be empty. A group flagged to reach all branches may not keep any branch row
        /// that isn't Apagado. No other live group may hold the same code.
        /// </summary>
        public static void isValid(Permissao_Grupo o)
        {
            if (o.Codigo < 1) throw new ExceptionFP(Permissao_Grupo.EXCEPTION_GRUPO_CODIGO_LESS);
            if (o.Codigo > 9999) throw new ExceptionFP(Permissao_Grupo.EXCEPTION_GRUPO_CODIGO_HIGHER);
            if (o.Nome.isEmpty()) throw new ExceptionFP(Permissao_Grupo.EXCEPTION_GRUPO_NOME);
            if (o.Acessa_Todas_Filiais && o.Filiais.Any(i => i.Status != Registro.Status.Apagado.toInt())) throw new ExceptionFP(Permissao_Grupo.EXCEPTION_ACESSA_FILIAIS);

            // The code check goes through get(int), which skips Apagado groups, so a deleted
            // group's code can be reused. A match with the same Ide is the record itself, as on an
            // update.
            Permissao_Grupo outro = get(o.Codigo);
            if (outro.Ide.isNotEmpty() && !outro.Ide.Equals(o.Ide)) throw new ExceptionFP(Permissao_Grupo.EXCEPTION_GRUPO_CODIGO_JA_CADASTRADO);
        }

        /// <summary>
        /// True when no row of any status has this Ide; save uses it to choose between insert and
        /// update.
        /// </summary>
        public static bool valNotExists(Guid ide)
        {
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        /// <summary>
        /// Saves the group and then its permissions, branches and operations. The sync bridge passes
        /// validar false and bridge true: the record is taken as it comes.
        /// </summary>
        public static void save(Permissao_Grupo obj, bool validar = true, bool bridge = false)
        {
            // A new group gets its Guid here, before the insert, so the children below can be tied
            // to it.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // On bridge saves the change date is left as it came, so the soft delete in del does
            // not restamp it.
            if (!bridge && !Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;
            // The permission check runs before isValid, so a user without Gravar on
            // Grupo_Permissoes is stopped before any query runs.
            if (validar)
            {
                CommonBLL.valPermissao(Tela.Grupo_Permissoes, Tipo.Gravar);
                isValid(obj);
            }

            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);

            // Bridge saves stop after the group row: the children are neither touched nor saved
            // again.
            if (bridge) return;

            // Each child takes obj.Ide, which may have just been generated, and is saved one at a
            // time inside the caller's transaction, if there is one.
            foreach (Permissao p in obj.Permissoes)
            {
                p.Grupo__Ide = obj.Ide;
                PermissaoBLL.save(p);
            }
            foreach (Permissao_Grupo_Filial f in obj.Filiais)
            {
                f.Grupo__Ide = obj.Ide;
                Permissao_Grupo_FilialBLL.save(f);
            }
            foreach (Permissao_Grupo_Operacao o in obj.Operacoes)
            {
                o.Grupo__Ide = obj.Ide;
                Permissao_Grupo_OperacaoBLL.save(o);
            }
        }

        /// <summary>
        /// Saves with validation and writes the Gravar log in one transaction. If save, the log or
        /// the commit throws, everything is rolled back and the exception is rethrown.
        /// </summary>
        public static void saveTransaction(Permissao_Grupo obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj);
                LogBLL.save(Tipo.Gravar, Tela.Grupo_Permissoes.logGravou(obj.Ide.ToString()), Tela.Grupo_Permissoes);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Looks up by Ide with no status filter, so a group marked Apagado is still returned;
        /// getJoin tests for an empty Ide to detect a miss.
        /// </summary>
        public static Permissao_Grupo get(Guid ide)
        {
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.get();
        }

        /// <summary>
        /// The live group with the code, or an empty group.
        /// </summary>
        public static Permissao_Grupo get(int codigo)
        {
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            // Both conditions are ANDed: the code must match and the Status must differ from
            // Apagado.
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Codigo)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// The group with its screen permissions, branches and operations.
        /// </summary>
        public static Permissao_Grupo getJoin(Guid ide)
        {
            Permissao_Grupo obj = get(ide);
            // A group that is not found comes back with its child lists not loaded.
            if (obj.Ide.isEmpty()) return obj;
            obj.Permissoes = PermissaoBLL.listByGrupo(obj);
            obj.Filiais = Permissao_Grupo_FilialBLL.listByGrupoJoin(obj);
            obj.Operacoes = Permissao_Grupo_OperacaoBLL.listByGrupoJoin(obj);
            return obj;
        }

        public static void del(Permissao_Grupo obj)
        {
            // The default group can never be deleted. This is checked before the permission check
            // and before any transaction starts.
            if (obj.Padrao) throw new ExceptionFP(Permissao_Grupo.EXCEPTION_GRUPO_PADRAO);
            CommonBLL.valPermissao(Tela.Grupo_Permissoes, Tipo.Apagar);
            try
            {
                DbHelper.get.BeginTransaction();
                // The log entry is written first inside the transaction, so a failure rolls it
                // back with the rest.
                LogBLL.save(Tipo.Apagar, Tela.Grupo_Permissoes.logApagou(obj.Ide.ToString()), Tela.Grupo_Permissoes);
                // Without the bridge the rows are removed: children first, then the group row by
                // Ide.
                if (!Login.get.BridgeOn)
                {
                    PermissaoBLL.delByPermissaoGrupo(obj);
                    Permissao_Grupo_FilialBLL.delByPermissaoGrupo(obj);
                    Permissao_Grupo_OperacaoBLL.delByPermissaoGrupo(obj);
                    Permissao_GrupoDAL db = new Permissao_GrupoDAL();
                    db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide));
                    db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
                    db.del();
                }
                else
                {
                    // With the bridge on, the group is only marked Apagado and saved through the
                    // bridge path. That path skips validation, leaves Data_Alteracao unchanged and
                    // keeps the child rows.
                    obj.Status = Registro.Status.Apagado.toInt();
                    save(obj, false, true);
                }
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The live groups whose name or code starts with the filter ("*" first: holds it), by code,
        /// for the grids' queryable source.
        /// </summary>
        public static IQueryable<Permissao_Grupo> list(string filtro)
        {
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            db.orderby = SqlField.onlyField(() => db.tbl.Codigo);
            // All live groups are read in code order and then filtered in memory. Name matching
            // ignores case through ToUpper.
            IEnumerable<Permissao_Grupo> grupos = db.list();
            if (filtro.isNotEmpty())
            {
                // With a leading "*", the rest of the filter may sit anywhere in the name or code;
                // otherwise the name or code must start with it. Example: "*ADM" matches the name
                // "SUPERADMIN", while "12" matches codes 12 and 120 but not 312.
                string termo = filtro.StartsWith("*") ? filtro.Substring(1).ToUpper() : filtro.ToUpper();
                grupos = filtro.StartsWith("*")
                    ? grupos.Where(i => (i.Nome ?? "").ToUpper().Contains(termo) || i.Codigo.ToString().Contains(termo))
                    : grupos.Where(i => (i.Nome ?? "").ToUpper().StartsWith(termo) || i.Codigo.ToString().StartsWith(termo));
            }
            // ToList runs the filter once, so the returned IQueryable is over an in-memory list,
            // not a database query.
            return grupos.ToList().AsQueryable();
        }

        /// <summary>
        /// One above the highest live code.
        /// </summary>
        public static int nextCodigo()
        {
            // getLast reads the highest Codigo among groups that are not Apagado. With live codes
            // 1, 3 and 7 the result is 8. Deleted groups are ignored, so their codes can come
            // back.
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.where = SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            return db.getLast() + 1;
        }

        /// <summary>
        /// The default group, made (every screen, every branch) when the database has none, as the
        /// first set-up needs one for its first user.
        /// </summary>
        public static Permissao_Grupo getGrupoPadraoOrCreate()
        {
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Padrao)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Padrao), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            // Only a group flagged Padrao that isn't Apagado counts as the default.
            Permissao_Grupo grupo = db.get();
            if (grupo.Ide.isNotEmpty()) return grupo;
            // The new group takes its code from nextCodigo and goes through save with validation,
            // so the Gravar permission check and isValid both apply.
            grupo = new Permissao_Grupo { Codigo = nextCodigo(), Nome = "Padrão", Padrao = true, Superusuario = true, Acessa_Todas_Filiais = true };
            save(grupo);
            return grupo;
        }

        #region bridge
        /// <summary>
        /// Counts groups whose Data_Alteracao lies in BridgeBLL.DateRangeToSync. The IN and FN
        /// suffixes name the start and end parameters that the between filter refers to, so both
        /// calls must keep the same pair. There is no status filter, so groups marked Apagado are
        /// counted too.
        /// </summary>
        public static int countPermissaoGrupo()
        {
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        /// <summary>
        /// Returns one page of the same set as countPermissaoGrupo, ordered by code so that pages
        /// cut by BridgeBLL.SKIP and TAKE follow a stable order.
        /// </summary>
        public static List<Permissao_Grupo> listByBridge()
        {
            Permissao_GrupoDAL db = new Permissao_GrupoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            db.orderby = SqlField.onlyField(() => db.tbl.Codigo);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
    
        /// <summary>
        /// The screens, ordered by name, whose name holds the filter (any case); an empty filter
        /// gives them all.
        /// </summary>
        public static List<Tela> filterTelaForPermissao(string filtro)
        {
            // A blank filter returns TelasOrderByNome itself. Otherwise the trimmed filter is
            // searched anywhere in each name, ignoring case, and the matches go into a new list.
            // Example: " prod " finds "Produtos". A null name counts as empty and never matches.
            if (string.IsNullOrWhiteSpace(filtro)) return Tela.TelasOrderByNome;
            return Tela.TelasOrderByNome.Where(i => (i.Nome ?? string.Empty).IndexOf(filtro.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        /// <summary>
        /// Reads a group exported by the permissions window (JSON in a .csv or .txt file). A
        /// cancelled dialog gives an empty group.
        /// </summary>
        public static Permissao_Grupo importarArquivoPermissaoGrupo()
        {
            string caminho = CommonBLL.searchFileCsvOrTxt();
            // A null or empty path means the file dialog gave nothing, and the caller gets an
            // empty group.
            if (string.IsNullOrEmpty(caminho)) return new Permissao_Grupo();
            Permissao_Grupo obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Permissao_Grupo>(System.IO.File.ReadAllText(caminho));
            // JSON that parses to null, or to a group without a Permissoes list, is rejected;
            // malformed JSON throws from the deserializer itself.
            if (obj == null || obj.Permissoes == null) throw new ExceptionFP("Arquivo de permissões inválido.");
            return obj;
        }

        /// <summary>
        /// Copies the screen permissions and the superuser and all-branches flags of origem onto
        /// destino and saves destino.
        /// </summary>
        public static void cloneGrupo(Permissao_Grupo origem, Permissao_Grupo destino)
        {
            // After these checks only the Ides of origem and destino are used. Both groups are
            // reloaded with getJoin, so unsaved edits on the passed objects are dropped.
            if (origem.Ide.isEmpty()) throw new ExceptionFP("Selecione o grupo de origem.");
            if (destino.Ide.isEmpty()) throw new ExceptionFP("Selecione o grupo de destino.");
            if (origem.Ide.Equals(destino.Ide)) throw new ExceptionFP("O grupo de origem deve ser diferente do grupo de destino.");
            if (destino.Padrao) throw new ExceptionFP(Permissao_Grupo.EXCEPTION_GRUPO_PADRAO);

            Permissao_Grupo grupoOrigem = getJoin(origem.Ide);
            Permissao_Grupo grupoDestino = getJoin(destino.Ide);
            grupoDestino.Superusuario = grupoOrigem.Superusuario;
            grupoDestino.Acessa_Todas_Filiais = grupoOrigem.Acessa_Todas_Filiais;
            // destino gets a permission entry for every screen from PermissaoBLL.listPermissao.
            // Each entry takes the Permissao_Tipo of the origin entry with the same Permissao_Id,
            // or that of a new Permissao when the origin has none. The branches and operations of
            // destino stay as loaded.
            grupoDestino.Permissoes = PermissaoBLL.listPermissao(grupoDestino.Ide, Tela.TelasOrderByNome);
            foreach (Permissao p in grupoDestino.Permissoes)
                p.Permissao_Tipo = (grupoOrigem.Permissoes.FirstOrDefault(i => i.Permissao_Id.Equals(p.Permissao_Id)) ?? new Permissao()).Permissao_Tipo;
            // saveTransaction validates, saves and logs destino in one transaction.
            saveTransaction(grupoDestino);
        }
    }
}
