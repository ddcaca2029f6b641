/*
 * Reads product-group data from the Firebird database whose connection string comes from
 * ConnectionSgbrDAL, in two independent calls that each open and close their own connection. count
 * returns the number of distinct non-empty grupo values in testoque. listAll returns one Classe
 * per row of tgrupoestoque, in pages of up to 1000 rows ordered by controle.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class ClasseSgbrDAL
    {
        public static int count()
        {
            int ret = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // Grouping by grupo and dropping NULL and empty names leaves each distinct
                    // name once, and the outer count(*) then counts those groups.
                    string strSql = @"select count(*) from (select grupo from testoque group by grupo having grupo is not null and grupo <> '' ) d1";

                    FbCommand sqlCmd = new FbCommand(strSql, con);
                    con.Open();
                    object retorno = sqlCmd.ExecuteScalar();
                    if (retorno != null)
                        ret = int.Parse(retorno.ToString());
                    else
                        ret = 0;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }

            return ret;
        }

        public static List<Entity.Classe> listAll(int initialrow)
        {
            List<Entity.Classe> ret = new List<Entity.Classe>();

            FbDataReader dr = null;
            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // initialrow is the number of rows to skip, so 0 yields rows 1 to 1000 and
                    // 2000 yields rows 2001 to 3000 in controle order.
                    string strSql = string.Format(@"select first 1000 skip {0} * from tgrupoestoque order by controle", initialrow);

                    FbCommand sqlCmd = new FbCommand(strSql, con);

                    con.Open();
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Classe temp = new Entity.Classe();
                        // A NULL CONTROLE is read as DBNull.Value, whose ToString is empty, so
                        // int.Parse throws and the page fails.
                        temp.Codigo = int.Parse(dr["CONTROLE"].ToString());
                        temp.Nome = dr["GRUPO"].ToString().formatMaxLenght(30);

                        ret.Add(temp);
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }

            }

            return ret;
        }
    }
}
