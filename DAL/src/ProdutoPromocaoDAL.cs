/*
 * Lists ProdutoPromocao rows read from tbl's table alias using the inherited select and where
 * text. Each row is mapped with tbl's plain buildIndex and fill, and an empty result gives an
 * empty list.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using Util.Extensions;

namespace DAL
{
    public class ProdutoPromocaoDAL : DbRepository<ProdutoPromocao, ProdutoPromocaoDR>
    {
        public List<ProdutoPromocao> listProdutoPrecosForHistoricoCliente()
        {
            var list = new List<ProdutoPromocao>();
            try
            {
                //monta o sql
                var sql = @"" + this.select + @" 
                    FROM " + tbl.TABLE_ALIAS + @"
                    WHERE " + this.where;

                // The statement begins with select itself, so that text must include the SELECT
                // keyword. join is not used, and no parameters are passed, so where cannot refer
                // to any.
                using (var dr = DataWorker.db.executeQuery(sql))
                {
                    if (dr.HasRows)
                    {
                        tbl.buildIndex(dr);
                        while (dr.Read())
                            list.Add(tbl.fill(dr));
                    }
                }
                return list;
            }
            catch
            {
                throw;
            }
        }
    }
}
