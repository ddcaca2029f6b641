/*
 * Business rules for product groups: validation, saving a group together with its photo, deletion,
 * code numbering, lookups and listings. Every write goes through save, which validates and upserts
 * the group by Codigo, then hands its photo to Grupos_FotoBLL. Unless a bridge sync is running,
 * save also stamps DataAlteracao, checks permission and writes a log entry first. save opens no
 * transaction itself; saveTransaction and del wrap it in one on the shared DbHelper and roll back
 * on any exception. Deletion removes rows when the bridge is off and marks the group Inativo when
 * it is on.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Data.SqlClient;
using Util.Extensions;
using Util.Exceptions;
using Util.Enumerators;
using Util.CustomClasses;
using static Util.Enumerators.Registro;
using System.Linq.Expressions;

namespace BLL
{
    public class GrupoBLL
    {
        /// <summary>
        /// Failures are reported only by throwing ExceptionFP, so true is returned only when every
        /// check passes. The bridge block check runs first, then Codigo 0, a negative Codigo and a
        /// null or empty Nome each throw.
        /// </summary>
        public static bool isValid(Grupo o)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (o.Codigo == 0)
                throw new ExceptionFP($"Código é obrigatório.");
            if (o.Codigo.isLessThanZero())
                throw new ExceptionFP($"Código deve ser entre 1 e 9999.");
            if (string.IsNullOrEmpty(o.Nome))
                throw new ExceptionFP($"Nome é obrigatório.");
            return true;
        }

        /// <summary>
        /// Validation runs before any write, so an invalid group leaves the database untouched.
        /// During a bridge sync the incoming DataAlteracao is kept and no permission check or log
        /// entry is made. Otherwise the stamp to now is what places a locally edited group inside
        /// listAllBridge's date window.
        /// </summary>
        public static void save(Grupo obj)
        {
            GrupoDAL db = new GrupoDAL();
            BLL.GrupoBLL.isValid(obj);
            if (!Login.get.IsSyncBridge)
            {
                obj.DataAlteracao = DateTime.Now;
                CommonBLL.valPermissao(Tela.Grupo, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.Grupo.logGravou(obj.Codigo.ToString()), Tela.Grupo);
            }

            // Insert or update is decided by Codigo alone, ignoring Status, so saving a code held
            // by an inactive group overwrites that row.
            if (valNotExists(obj)) //INSERT
                db.insert(obj);
            else //UPDATE
                db.update(obj);

            // The photo is keyed by the group's code, so the code is copied in before saving it.
            // Grupos_FotoBLL.save deletes the photo row when Foto is null.
            obj.Grupo_Foto.CodigoGrupo = obj.Codigo;
            Grupos_FotoBLL.save(obj.Grupo_Foto);
        }

        /// <summary>
        /// For a standalone save, the group and photo writes commit together. Any exception,
        /// including a validation failure, rolls both back before being rethrown.
        /// </summary>
        public static void saveTransaction(Grupo obj)
        {
            try {
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch {
                DbHelper.get.Rollback(); throw;
            }
        }

        public static bool valNotExists(Grupo obj)
        {
            GrupoDAL db = new GrupoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Codigo)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo),
            };
            return db.notExists();
        }

        public static void del(int pk)
        {
            try {                
                // Reference checks run before the transaction opens, so a group still used by a
                // product or a mercadological classification is refused before anything is
                // written.
                isValidDelete(pk);
                DbHelper.get.BeginTransaction();
                // Permission is checked and the deletion logged only after the reference checks
                // have passed.
                CommonBLL.valPermissao(Tela.Grupo, Tipo.Apagar);
                LogBLL.save(Tipo.Apagar, Tela.Grupo.logApagou(pk.ToString()), Tela.Grupo);

                // Without the bridge the rows are removed. With it the group is only marked
                // Inativo and saved, and listAllBridge, which ignores Status, can still return it.
                if (!Login.get.BridgeOn)
                {
                    GrupoDAL db = new GrupoDAL();
                    db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Codigo)})";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk),
                    };
                    db.del();
                    // The group's photo row is removed in the same transaction as the group.
                    Grupos_FotoBLL.del(pk);
                }
                else
                {
                    // getWithFoto filters out inactive groups, so a group that is already inactive
                    // comes back blank (Codigo 0) and is left as it is.
                    Grupo o = getWithFoto(pk);
                    if (o.Codigo.isNotZero())
                    {
                        // save validates and restamps the group again, and writes back the photo
                        // that getWithFoto loaded with it.
                        o.Status = (int)Status.Inativo;
                        save(o);
                    }
                }

                DbHelper.get.Commit();
            }
            catch { DbHelper.get.Rollback(); throw; }
        }

        /// <summary>
        /// Throws on the first blocking reference found and returns normally when the group may be
        /// deleted.
        /// </summary>
        public static void isValidDelete(int codigo)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (ProdutoBLL.valExistsGrupo(codigo))
                throw new ExceptionFP("Não é possível apagar o Grupo, pois existe produto relacionado");
            if (Classificacao_MercadologicaBLL.valExistsGrupo(codigo))
                throw new ExceptionFP("Não é possível apagar o grupo, pois existe classificação mercadológica relacionada.");
        }

        public static int nextCodigo()
        {
            GrupoDAL db = new GrupoDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.where = $"({SqlFilter.greater(() => db.tbl.Codigo, null, "min")}) " +
                $"AND ({SqlFilter.less(() => db.tbl.Codigo)})";
            // The "min" suffix gives the lower bound its own parameter name, because both bounds
            // filter the same column.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "min"), SqlDbType.Int, 0),
            };
            // Takes the highest Codigo strictly between 0 and 9999 and adds one, e.g. codes 1, 2
            // and 7 give 8; inactive codes count too, as save would update the inactive group
            // that holds one.
            return db.getLast() + 1;
        }

        public static Grupo get(int codigo)
        {
            GrupoDAL db = new GrupoDAL();
            // Inactive groups are treated as absent, because Status must differ from Inativo.
            db.where = $"({SqlFilter.equal(() => db.tbl.Codigo)} AND {SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Status.Inativo),
            };
            return db.get();
        }

        public static Grupo get(string nome)
        {
            GrupoDAL db = new GrupoDAL();
            // Unlike get(int), this keeps only rows whose Status is greater than the Inativo
            // value, rather than merely different from it.
            db.where = $"({SqlFilter.equal(() => db.tbl.Nome)} " +
                $"AND {SqlFilter.greater(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, nome),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Status.Inativo),
            };
            return db.get();
        }

        public static Grupo getWithFoto(int codigo)
        {
            GrupoDAL db = new GrupoDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.Grupo_FotoDR.allFields()}";
            // A LEFT join keeps groups that have no photo row.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Grupo_FotoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Grupo_FotoDR.CodigoGrupo, db.tbl.TABLE_ALIAS) ?? "";
            db.where = $"({SqlFilter.equal(() => db.tbl.Codigo)} AND {SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Status.Inativo),
            };
            return db.getJoin();
        }

        public static ItemCombobox[] listGrupoComboBox()
        {
            // Uses list's defaults, which give every non-inactive group ordered by Codigo, with
            // the code turned into the string value.
            return list().Select(i => new ItemCombobox()
            {
                Text = i.Nome,
                Value = i.Codigo.ToString()
            }).ToArray();
        }

        public static List<Grupo> list(string searchCriteria = "", string orderBy = "", int skip = 0, int take = 0)
        {
            GrupoDAL db = new GrupoDAL();
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)})";
            // An empty orderBy falls back to ascending Codigo. Any other value is passed through
            // as the ordering text.
            db.orderby = orderBy.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "" : orderBy;
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Status.Inativo),
            };
            if (searchCriteria.isNotEmpty())
            {
                // A leading '*' switches to multi-term search, e.g. '*ab*cd' becomes the terms AB
                // and CD, matched by likeAll against Nome and Codigo. Otherwise the text is a
                // prefix, e.g. '12' becomes '12%' for both columns, with Codigo bound as VarChar.
                if (searchCriteria.Substring(0, 1).Equals("*"))
                {
                    List<string> searchList = searchCriteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += $@" AND (({SqlFilter.likeAll(() => db.tbl.Nome, searchList, true)})
                                OR ({SqlFilter.likeAll(() => db.tbl.Codigo, searchList, false)}))";
                }
                else
                {
                    db.where += $@" AND (({SqlFilter.like(() => db.tbl.Nome)})
                                OR ({SqlFilter.like(() => db.tbl.Codigo)}))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, searchCriteria + "%"));
                }
            }
            // skip and take are handed unchanged to listPagination.
            db.skip = skip;
            db.take = take;
            return db.listPagination();
        }

        public static List<Grupo> listByCodigo(List<int> codigos)
        {
            // An empty list returns at once without a query, and a null list throws from Any.
            if (!codigos.Any())
                return new List<Grupo>();
            GrupoDAL db = new GrupoDAL();
            db.where = $@"({SqlFilter.inForInt(() => db.tbl.Codigo, codigos)}) AND 
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Status.Inativo),
            };
            return db.list();
        }

        public static List<Grupo> listAllBridge()
        {
            GrupoDAL db = new GrupoDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.Grupo_FotoDR.allFields()}";
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Grupo_FotoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Grupo_FotoDR.CodigoGrupo, db.tbl.TABLE_ALIAS) ?? "";
            // There is no Status filter here, so groups marked Inativo by del are included. Rows
            // are chosen only by DataAlteracao lying between the bridge's StartDate and EndDate.
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            return db.listJoin();
        }
    }
}
