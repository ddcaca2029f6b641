/*
 * Reads product classification rows from SQL Server and turns them into entities or wrapper
 * objects. listJoinWithoutFoto and listJoinAdicional build their SQL from the select, join, where,
 * groupby, orderby, skip, take and param state inherited from the base repository. The four listBy
 * methods instead build their own column lists and inner joins, and take where and param as
 * arguments. Every method runs its query through DataWorker.db.executeQuery, builds a column index
 * on tbl from the reader, then fills one object per row with the matching fill method. Each deeper
 * listBy level repeats the previous joins, adds one level with its photo table, and tags the
 * wrappers with that level's TIPO.
 */
using System.Collections.Generic;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using Entity;
using DAL.DataRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static DALCore.Databases.SqlRecords.SqlOrderBy;

namespace DAL
{
    /// <summary>
    /// Repository for product classification levels; each list method reads the select, join,
    /// where, groupby, orderby and param state from the base repository, so callers set that state
    /// before calling.
    /// </summary>
    public class Classificacao_MercadologicaDAL : DbRepository<Classificacao_Mercadologica, Classificacao_MercadologicaDR>
    {
        /// <summary>
        /// The WHERE keyword is always emitted, so where must hold a condition; an empty value
        /// produces invalid SQL rather than an unfiltered query.
        /// </summary>
        public List<Classificacao_Mercadologica> listJoinWithoutFoto() {
            List<Classificacao_Mercadologica> list = new List<Classificacao_Mercadologica>();
            try {
                // No GROUP BY, ORDER BY or pagination here, so row order is whatever the database
                // returns and every matching row comes back.
                var query = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where;

                // The param list is copied to an array for the call, and the using block disposes
                // the reader even when reading or filling throws.
                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        // The column index is built only when there are rows, so an empty result
                        // returns an empty list without touching the index.
                        tbl.buildIndexJoinWithoutFotos(rs);
                        while (rs.Read()) {
                            // fillJoinWithoutFotos relies on the index built just above from this
                            // same reader, so the build call must stay before the loop.
                            list.Add(tbl.fillJoinWithoutFotos(rs));
                        }
                    }
                }
            } catch { throw; }
            // Returns an empty list, not null, when nothing matches; failures reach the caller
            // unchanged through the rethrowing catch.
            return list;
        }

        /// <summary>
        /// Unlike listJoinWithoutFoto, this query needs groupby and orderby set, because GROUP BY
        /// and ORDER BY are always emitted and an empty value would leave invalid SQL.
        /// </summary>
        public List<Classificacao_Mercadologica> listJoinAdicional()
        {
            List<Classificacao_Mercadologica> list = new List<Classificacao_Mercadologica>();
            try
            {
                // Pagination is appended after ORDER BY using skip and take.
                string query = @"SELECT " + select + @" 
                    FROM " + join + @"
                    WHERE " + where + @"
                    GROUP BY " + groupby + @"
                    ORDER BY " + orderby + @"
                    " + SqlFunction.getPagination(skip, take);

                // Every placeholder that the caller's where refers to needs a matching entry in
                // param, since values are passed only through this array.
                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        // The index is built from this reader's columns, which come from the
                        // caller's select, so select must supply the columns that
                        // fillJoinAdicional expects.
                        tbl.buildIndexJoinAdicional(rs);
                        while (rs.Read())
                        {
                            list.Add(tbl.fillJoinAdicional(rs));
                        }
                    }
                }
            }
            catch { throw; }
            // Because of skip and take, an empty list here can also mean the page started past the
            // last row, not only that nothing matched.
            return list;
        }

        /// <summary>
        /// The where text is inserted into the SQL as is, so values must travel in param rather
        /// than being concatenated into it.
        /// </summary>
        public List<Classificacao_MercadologicaWrapper> listByClasse(string where, List<SqlParameter> param)
        {
            // The where and param arguments shadow the inherited fields, so this method ignores
            // the base repository's select, join, where and param state.
            var list = new List<Classificacao_MercadologicaWrapper>();
            try
            {
                // DISTINCT collapses the many classification rows that share a class into one row
                // per class and photo.
                var query = @"SELECT DISTINCT " + tbl.ClasseDR.allFields() + @", " + tbl.ClasseDR.FotoDR.allFields() + @"
                                FROM " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.TABLE_ALIAS, () => tbl.ClasseId, () => tbl.ClasseDR.Codigo, tbl.TABLE_ALIAS) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.FotoDR.TABLE_ALIAS, () => tbl.ClasseId, () => tbl.ClasseDR.FotoDR.CodigoClasse) + @"
                                WHERE " + where + @"
                                ORDER BY " + ascending(() => tbl.ClasseDR.Nome);

                // A null param list fails at ToArray with a NullReferenceException, which the
                // catch rethrows; pass an empty list when there are no parameters.
                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        // The join level passed here must match the one passed to
                        // fillJoinForGourmet, or the reader columns will not line up with the
                        // index.
                        tbl.buildIndexJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.CLASSE);
                        while (rs.Read())
                        {
                            // A new wrapper is made per row, so no two entries share an instance;
                            // only Tipo, Classe and Classe_Foto are set here, and the deeper
                            // levels stay unset.
                            var wrap = new Classificacao_MercadologicaWrapper();
                            // Only the nested Classe and its photo are kept from the filled
                            // entity; the rest of mercad is discarded.
                            Classificacao_Mercadologica mercad = tbl.fillJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.CLASSE);
                            wrap.Tipo = Classificacao_Mercadologica.TIPO.CLASSE;
                            wrap.Classe = mercad.Classe;
                            // Classe_Foto is copied out of the nested entity so the wrapper
                            // exposes it at the top level.
                            wrap.Classe_Foto = mercad.Classe.Classe_Foto;
                            list.Add(wrap);
                        }
                    }
                }
            }
            catch { throw; }
            // Wrappers keep the class-name order produced by the query.
            return list;
        }

        /// <summary>
        /// Returns one wrapper per distinct class and subclass pair, ordered by subclass name; both
        /// levels need a photo row to be included.
        /// </summary>
        public List<Classificacao_MercadologicaWrapper> listBySubclasseJoinClassMercad(string where, List<SqlParameter> param)
        {
            var list = new List<Classificacao_MercadologicaWrapper>();
            try
            {
                // Class photos are joined on ClasseId here but on the class Codigo in the group
                // and family queries; the first inner join makes these equal, so the rows are the
                // same. DISTINCT covers all four column sets. For example, five classification
                // rows that share class 1 and subclass 4, with one photo per level, yield one
                // wrapper, while a subclass with two photo rows yields two.
                var query = @"SELECT DISTINCT " + tbl.ClasseDR.allFields() + @", " + tbl.ClasseDR.FotoDR.allFields() + @", " + tbl.SubclasseDR.allFields() + @", " + tbl.SubclasseDR.Subclasse_FotoDR.allFields() + @"
                                FROM " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.TABLE_ALIAS, () => tbl.ClasseId, () => tbl.ClasseDR.Codigo, tbl.TABLE_ALIAS) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.FotoDR.TABLE_ALIAS, () => tbl.ClasseDR.FotoDR.CodigoClasse, () => tbl.ClasseId) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.SubclasseDR.TABLE_ALIAS, () => tbl.SubclasseId, () => tbl.SubclasseDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.SubclasseDR.Subclasse_FotoDR.TABLE_ALIAS, () => tbl.SubclasseDR.Subclasse_FotoDR.CodigoSubclasse, () => tbl.SubclasseId) + @"
                                WHERE " + where + @" 
                                ORDER BY " + ascending(() => tbl.SubclasseDR.Nome);

                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        // The SUBCLASSE level must agree with the four column sets selected above
                        // and with the fill call below; changing the select means keeping this
                        // level in step.
                        tbl.buildIndexJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.SUBCLASSE);
                        while (rs.Read())
                        {
                            var wrap = new Classificacao_MercadologicaWrapper();
                            Classificacao_Mercadologica mercad = tbl.fillJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.SUBCLASSE);
                            // Tipo SUBCLASSE marks that Classe and Subclasse are populated, while
                            // Grupo and Familia are left unset.
                            wrap.Tipo = Classificacao_Mercadologica.TIPO.SUBCLASSE;
                            wrap.Classe = mercad.Classe;
                            wrap.Classe_Foto = mercad.Classe.Classe_Foto;
                            wrap.Subclasse = mercad.Subclasse;
                            // Subclasse_Foto is lifted out of the nested subclass in the same way
                            // as Classe_Foto.
                            wrap.Subclasse_Foto = mercad.Subclasse.Subclasse_Foto;
                            list.Add(wrap);
                        }
                    }
                }
            }
            catch { throw; }
            return list;
        }

        /// <summary>
        /// Same as the subclass listing plus the group level; groups without a photo row are
        /// excluded by the inner joins.
        /// </summary>
        public List<Classificacao_MercadologicaWrapper> listByGrupoJoinClassMercad(string where, List<SqlParameter> param)
        {
            var list = new List<Classificacao_MercadologicaWrapper>();
            try
            {
                // Sorting is by group name alone, so groups with the same name have no guaranteed
                // order between them. Because the class and subclass columns are also part of the
                // DISTINCT, a group that appears under two subclasses yields two wrappers.
                var query = @"SELECT DISTINCT " + tbl.ClasseDR.allFields() + @", " + tbl.ClasseDR.FotoDR.allFields() + @", " + tbl.SubclasseDR.allFields() + @", " + tbl.SubclasseDR.Subclasse_FotoDR.allFields() + @", " + tbl.GrupoDR.allFields() + @", " + tbl.GrupoDR.Grupo_FotoDR.allFields() + @"
                                FROM " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.TABLE_ALIAS, () => tbl.ClasseId, () => tbl.ClasseDR.Codigo, tbl.TABLE_ALIAS) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.FotoDR.TABLE_ALIAS, () => tbl.ClasseDR.FotoDR.CodigoClasse, () => tbl.ClasseDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.SubclasseDR.TABLE_ALIAS, () => tbl.SubclasseId, () => tbl.SubclasseDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.SubclasseDR.Subclasse_FotoDR.TABLE_ALIAS, () => tbl.SubclasseDR.Subclasse_FotoDR.CodigoSubclasse, () => tbl.SubclasseId) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.GrupoDR.TABLE_ALIAS, () => tbl.GrupoId, () => tbl.GrupoDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.GrupoDR.Grupo_FotoDR.TABLE_ALIAS, () => tbl.GrupoDR.Grupo_FotoDR.CodigoGrupo, () => tbl.GrupoDR.Codigo) + @"
                                WHERE " + where + @" 
                                ORDER BY " + ascending(() => tbl.GrupoDR.Nome);

                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        // GRUPO must match the six column sets selected above, which add the group
                        // and its photo to the subclass query's columns.
                        tbl.buildIndexJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.GRUPO);
                        while (rs.Read())
                        {
                            var wrap = new Classificacao_MercadologicaWrapper();
                            Classificacao_Mercadologica mercad = tbl.fillJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.GRUPO);
                            // Tipo GRUPO tells consumers that the class, subclass and group fields
                            // are all set on this wrapper.
                            wrap.Tipo = Classificacao_Mercadologica.TIPO.GRUPO;
                            wrap.Classe = mercad.Classe;
                            wrap.Classe_Foto = mercad.Classe.Classe_Foto;
                            wrap.Subclasse = mercad.Subclasse;
                            wrap.Subclasse_Foto = mercad.Subclasse.Subclasse_Foto;
                            wrap.Grupo = mercad.Grupo;
                            wrap.Grupo_Foto = mercad.Grupo.Grupo_Foto;
                            list.Add(wrap);
                        }
                    }
                }
            }
            catch { throw; }
            return list;
        }

        /// <summary>
        /// Adds the family level on top of the group listing; any level missing a photo drops the
        /// row.
        /// </summary>
        public List<Classificacao_MercadologicaWrapper> listByFamiliaJoinClassMercad(string where, List<SqlParameter> param)
        {
            var list = new List<Classificacao_MercadologicaWrapper>();
            try
            {
                // With eight column sets and eight inner joins, a row survives only if it resolves
                // to a class, subclass, group and family that each have at least one photo row.
                // Sorting is by family name alone.
                var query = @"SELECT DISTINCT " + tbl.ClasseDR.allFields() + @", " + tbl.ClasseDR.FotoDR.allFields() + @", " + tbl.SubclasseDR.allFields() + @", " + tbl.SubclasseDR.Subclasse_FotoDR.allFields() + @", " + tbl.GrupoDR.allFields() + @", " + tbl.GrupoDR.Grupo_FotoDR.allFields() + @", " + tbl.FamiliaDR.allFields() + @", " + tbl.FamiliaDR.Familia_FotoDR.allFields() + @"
                                FROM " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.TABLE_ALIAS, () => tbl.ClasseId, () => tbl.ClasseDR.Codigo, tbl.TABLE_ALIAS) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.ClasseDR.FotoDR.TABLE_ALIAS, () => tbl.ClasseDR.FotoDR.CodigoClasse, () => tbl.ClasseDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.SubclasseDR.TABLE_ALIAS, () => tbl.SubclasseId, () => tbl.SubclasseDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.SubclasseDR.Subclasse_FotoDR.TABLE_ALIAS, () => tbl.SubclasseDR.Subclasse_FotoDR.CodigoSubclasse, () => tbl.SubclasseId) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.GrupoDR.TABLE_ALIAS, () => tbl.GrupoId, () => tbl.GrupoDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.GrupoDR.Grupo_FotoDR.TABLE_ALIAS, () => tbl.GrupoDR.Grupo_FotoDR.CodigoGrupo, () => tbl.GrupoDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.FamiliaDR.TABLE_ALIAS, () => tbl.FamiliaId, () => tbl.FamiliaDR.Codigo) + @"
                                     " + join<int>(TIPO_JOIN.INNER, tbl.FamiliaDR.Familia_FotoDR.TABLE_ALIAS, () => tbl.FamiliaDR.Familia_FotoDR.CodigoFamilia, () => tbl.FamiliaDR.Codigo) + @"
                                WHERE " + where + @" 
                                ORDER BY " + ascending(() => tbl.FamiliaDR.Nome);

                using (var rs = DataWorker.db.executeQuery(query, param.ToArray()))
                {
                    if (rs.HasRows)
                    {
                        // FAMILIA must agree with all eight column sets selected above and with
                        // the fill call below.
                        tbl.buildIndexJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.FAMILIA);
                        while (rs.Read())
                        {
                            var wrap = new Classificacao_MercadologicaWrapper();
                            Classificacao_Mercadologica mercad = tbl.fillJoinForGourmet(rs, Classificacao_MercadologicaDR.TABLE_JOIN.FAMILIA);
                            // A FAMILIA wrapper is the only kind with all four levels and their
                            // photos populated.
                            wrap.Tipo = Classificacao_Mercadologica.TIPO.FAMILIA;
                            wrap.Classe = mercad.Classe;
                            wrap.Classe_Foto = mercad.Classe.Classe_Foto;
                            wrap.Subclasse = mercad.Subclasse;
                            wrap.Subclasse_Foto = mercad.Subclasse.Subclasse_Foto;
                            wrap.Grupo = mercad.Grupo;
                            wrap.Grupo_Foto = mercad.Grupo.Grupo_Foto;
                            wrap.Familia = mercad.Familia;
                            wrap.Familia_Foto = mercad.Familia.Familia_Foto;
                            list.Add(wrap);
                        }
                    }
                }
            }
            catch { throw; }
            // The list is empty when no row passes all eight joins and the caller's where.
            return list;
        }
    }
}
