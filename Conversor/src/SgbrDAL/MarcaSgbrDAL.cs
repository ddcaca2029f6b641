/*
 * Reads brands from the Firebird tmarca table into Marca entities, taking the code from CONTROLE
 * and the name from MARCA passed through formatMaxLenght with 30. count returns the table's total
 * rows. listAll returns at most 1000 rows after skipping initialrow rows in controle order, so it
 * can be called page by page until every counted row is read. Each call uses its own connection
 * from ConnectionSgbrDAL.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class MarcaSgbrDAL
    {
        public static int count()
        {
            int ret = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    string strSql = @"select count(*) from tmarca";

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

        public static List<Entity.Marca> listAll(int initialrow)
        {
            List<Entity.Marca> ret = new List<Entity.Marca>();

            FbDataReader dr = null;
            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // initialrow is formatted straight into the SQL as the SKIP count, so 3000
                    // gives a page holding rows 3001 to 4000.
                    string strSql = string.Format(@"select first 1000 skip {0} * from tmarca order by controle", initialrow);

                    FbCommand sqlCmd = new FbCommand(strSql, con);

                    con.Open();
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Marca temp = new Entity.Marca();
                        temp.Codigo = int.Parse(dr["CONTROLE"].ToString());
                        temp.Nome = dr["MARCA"].ToString().formatMaxLenght(30);

                        ret.Add(temp);
                    }
                }
                catch
                {
                    // The bare throw keeps the original stack trace, and the finally block still
                    // closes the connection before the exception leaves.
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
