/*
 * Loads branches together with their city and photo data. Both query methods build the same SQL:
 * the branch, Cidades and Filial_Foto fields, inner-joined on UF plus Cidade and on Codigo against
 * Filial_Foto.Filial, then filtered by a where text. Rows are mapped by buildIndexJoinFull
 * followed by fillJoinFull on tbl. buildIndexJoin lets a caller swap in another FilialDR before
 * indexing.
 */
using Entity;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace DAL
{
    public class FilialDAL : DbRepository<Filial, FilialDR>
    {
        /// <summary>
        /// Hides the base method. When a record is given it replaces tbl and stays in place for
        /// later calls; then both the joined branch columns (under alias) and the photo columns are
        /// indexed.
        /// </summary>
        public new FilialDR buildIndexJoin(SqlDataReader dr, string alias = null, FilialDR record = null)
        {
            if (record != null)
                tbl = record;
            tbl.buildIndexJoin(dr, alias);
            tbl.Filial_FotoDR.buildIndex(dr);
            return tbl;
        }

        /// <summary>
        /// The where and param arguments shadow the inherited fields of the same names, so any
        /// filter set on the repository is ignored here. Because both joins are inner, a branch
        /// lacking a matching city or photo row is not found and an empty new Filial is returned;
        /// TOP(1) keeps only the first row when several photos match.
        /// </summary>
        public Filial getJoinFull(string where, List<SqlParameter> param)
        {
            Filial retorno = new Filial();
            try
            {
                string sql = "SELECT TOP(1) " + tbl.allFields() + ", " + tbl.CidadesDR.allFields() + ", " + tbl.Filial_FotoDR.allFields() + @"
                    FROM " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, tbl.CidadesDR.TABLE_ALIAS,
                        new List<Expression<Func<int>>> { () => tbl.UF, () => tbl.Cidade },
                        new List<Expression<Func<int>>> { () => tbl.CidadesDR.UF, () => tbl.CidadesDR.Cidade },
                        tbl.TABLE_ALIAS, null, null, false) + @" 
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, tbl.Filial_FotoDR.TABLE_ALIAS, () => tbl.Codigo, () => tbl.Filial_FotoDR.Filial, "", null, null) + @"
                    WHERE " + where;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        tbl.buildIndexJoinFull(dr);

                        retorno = tbl.fillJoinFull(dr);
                    }
                }
            }
            catch
            {
                throw;
            }
            return retorno;
        }

        /// <summary>
        /// Uses the inherited where and param; a branch appears once for each matching photo row
        /// and not at all without one.
        /// </summary>
        public List<Filial> listJoinFull()
        {
            List<Filial> listRetorno = new List<Filial>();
            try
            {
                string sql = "SELECT " + tbl.allFields() + ", " + tbl.CidadesDR.allFields() + ", " + tbl.Filial_FotoDR.allFields() + @"
                    FROM " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, tbl.CidadesDR.TABLE_ALIAS,
                        new List<Expression<Func<int>>> { () => tbl.UF, () => tbl.Cidade },
                        new List<Expression<Func<int>>> { () => tbl.CidadesDR.UF, () => tbl.CidadesDR.Cidade },
                        tbl.TABLE_ALIAS, null, null, false) + @" 
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, tbl.Filial_FotoDR.TABLE_ALIAS, () => tbl.Codigo, () => tbl.Filial_FotoDR.Filial, "", null, null) + @"
                    WHERE " + where;

                using (SqlDataReader dr = DataWorker.db.executeQuery(sql, param.ToArray()))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndexJoinFull(dr);
                        while (dr.Read())
                            listRetorno.Add(tbl.fillJoinFull(dr));
                    }
                }
            }
            catch
            {
                throw;
            }
            return listRetorno;
        }
    }
}
