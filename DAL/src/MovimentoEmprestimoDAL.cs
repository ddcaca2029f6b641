/*
 * Queries loan movements (MovimentoEmprestimo) and their related movements and products. Each
 * method builds SQL text, either from the repository's select, join, where, group by and order by
 * fields or from fragments supplied by tbl, and sends it with the repository's param list. The
 * results are read through a SqlDataReader. Before any row is mapped, a matching buildIndex call
 * on tbl, or on the repository for getJoin, runs once on the reader, and the paired fill method
 * then maps each row. The caller must set the where clause and parameters, and other clauses as
 * each method needs, before calling.
 */
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;

namespace DAL
{
    public class MovimentoEmprestimoDAL : DbRepository<MovimentoEmprestimo, MovimentoEmprestimoDR>
    {
        /// <summary>
        /// Returns only the first row of the join query. When no row matches, it returns a freshly
        /// constructed MovimentoEmprestimo instead of null.
        /// </summary>
        public Entity.MovimentoEmprestimo getJoin()
        {
            Entity.MovimentoEmprestimo recordObj = new Entity.MovimentoEmprestimo();

            String strSql = "SELECT " + this.select + "\r\n" +
                            "FROM " + this.join + " \r\n" +
                            "WHERE " + this.where;


            using (SqlDataReader dr = DataWorker.db.executeQuery(strSql, this.param.ToArray()))
            {
                if (dr.HasRows)
                {
                    // The reader is advanced once, to the first row; any further rows are ignored.
                    dr.Read();

                    // Here the index is built and the row filled through the repository's own
                    // buildIndexJoin and fillJoin, not through tbl.
                    this.buildIndexJoin(dr);
                    recordObj = this.fillJoin(dr);
                }
            }

            return recordObj;


        }

        /// <summary>
        /// Paged, grouped list of loan movements mapped for the settlement view; it needs select,
        /// join, where, groupby, orderby and skip set on the repository.
        /// </summary>
        public List<MovimentoEmprestimo> listJoinGroupOrderByPagination()
        {
            List<Entity.MovimentoEmprestimo> listOfRecords = new List<Entity.MovimentoEmprestimo>();

            // The page clause comes from SqlFunction.getPagination, using skip and the logged-in
            // user's Linhas value, so page size follows the current user; Entity.Login.get.User
            // must be available.
            string sql = "SELECT " + this.select + " " + @"
                FROM " + this.join + @"
                WHERE " + this.where + @"
                GROUP BY " + this.groupby + @"
                ORDER BY " + this.orderby + @"
                " + SqlFunction.getPagination(this.skip, Entity.Login.get.User.Linhas);



            using (SqlDataReader dr = DataWorker.db.executeQuery(sql, this.param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexJoinToAcertoView(dr);

                    while (dr.Read())
                        listOfRecords.Add(tbl.fillJoinToAcertoView(dr));
                }
            }

            return listOfRecords;
        }


        /// <summary>
        /// Lists movements for settlement. SELECT, FROM and GROUP BY come from tbl, while WHERE,
        /// ORDER BY and skip come from the repository, so the caller's where clause must use tbl's
        /// join aliases.
        /// </summary>
        public List<Entity.Movimento> listMovimentoToAcerto()
        {

            List<Entity.Movimento> listOfRecords = new List<Entity.Movimento>();


            string sql = "SELECT " + tbl.selectMovimentoToAcerto() + " " + @"
                FROM " + tbl.joinMovimentoToAcerto() + @"
                WHERE " + this.where + @"
                GROUP BY " + tbl.groupByMovimentoToAcerto() + @"
                ORDER BY " + this.orderby + @"
                " + SqlFunction.getPagination(this.skip, Entity.Login.get.User.Linhas);


            using (SqlDataReader dr = DataWorker.db.executeQuery(sql, this.param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexMovimentoToAcerto(dr);

                    while (dr.Read())
                        listOfRecords.Add(tbl.fillMovimentoToAcerto(dr));
                }
            }

            return listOfRecords;
        }

        /// <summary>
        /// Lists movements for measurement, without grouping or paging, selecting all fields of
        /// tbl.MovimentoVendaDR over tbl's measurement join.
        /// </summary>
        public List<Entity.Movimento> listMovimentoToMedicao()
        {
            List<Entity.Movimento> returnListOfRecords = new List<Entity.Movimento>();

            String strSql = "SELECT " + tbl.MovimentoVendaDR.allFields() + " \r\n" +
                            "FROM " + tbl.joinMovimentoToMedicao() + "\r\n" +
                            "WHERE " + this.where;


            using (SqlDataReader dr = DataWorker.db.executeQuery(strSql, this.param.ToArray()))
            {
                if (dr.HasRows)
                {
                    // The index and row mapping reuse the MovimentoToAcerto pair from tbl, not a
                    // measurement-specific one.
                    tbl.buildIndexMovimentoToAcerto(dr);

                    while (dr.Read())
                        returnListOfRecords.Add(tbl.fillMovimentoToAcerto(dr));
                }
            }

            return returnListOfRecords;
        }

        /// <summary>
        /// Lists product wrappers from the repository's select, join and where clauses, mapped by
        /// tbl's MovProdWrapper index and fill pair.
        /// </summary>
        public List<Entity.Movimento_ProdutoWrapper> listMovProdWrapper()
        {

            List<Entity.Movimento_ProdutoWrapper> listOfRecords = new List<Entity.Movimento_ProdutoWrapper>();

            String strSql = "SELECT " + this.select + "\r\n" +
                            "FROM " + this.join + " \r\n" +
                            "WHERE " + this.where;


            using (SqlDataReader dr = DataWorker.db.executeQuery(strSql, this.param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexMovProdWrapper(dr);

                    while (dr.Read())
                        listOfRecords.Add(tbl.fillMovProdWrapper(dr));
                }
            }

            return listOfRecords;


        }

        /// <summary>
        /// Same query shape as listMovProdWrapper, but mapped with the product-unit wrapper index
        /// and fill pair, so the select must supply the columns that mapping expects.
        /// </summary>
        public List<Entity.Movimento_ProdutoWrapper> listMovimentoProdutoUnidadeWrapper()
        {

            List<Entity.Movimento_ProdutoWrapper> listOfRecords = new List<Entity.Movimento_ProdutoWrapper>();

            String strSql = "SELECT " + this.select + "\r\n" +
                            "FROM " + this.join + " \r\n" +
                            "WHERE " + this.where;


            using (SqlDataReader dr = DataWorker.db.executeQuery(strSql, this.param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexMovimentoProdutoUnidadeWrapper(dr);

                    while (dr.Read())
                        listOfRecords.Add(tbl.fillMovimentoProdutoUnidadeWrapper(dr));
                }
            }

            return listOfRecords;


        }

        /// <summary>
        /// Same query shape again, mapped with the ProdutoWrapperMedicao index and fill pair; an
        /// empty list is returned when nothing matches.
        /// </summary>
        public List<Entity.Movimento_ProdutoWrapper> listProdutoWrapperMedicao()
        {
            List<Entity.Movimento_ProdutoWrapper> listOfRecords = new List<Entity.Movimento_ProdutoWrapper>();

            String strSql = "SELECT " + this.select + "\r\n" +
                            "FROM " + this.join + " \r\n" +
                            "WHERE " + this.where;


            using (SqlDataReader dr = DataWorker.db.executeQuery(strSql, this.param.ToArray()))
            {
                if (dr.HasRows)
                {
                    tbl.buildIndexlistProdutoWrapperMedicao(dr);

                    while (dr.Read())
                        listOfRecords.Add(tbl.filllistProdutoWrapperMedicao(dr));
                }
            }

            return listOfRecords;

        }



    }
}
