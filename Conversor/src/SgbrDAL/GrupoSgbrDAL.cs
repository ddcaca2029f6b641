/*
 * Reads product subgroups from the Firebird tsubgrupoestoque table and returns them as Grupo
 * entities. count gives the table's total rows. listAll returns one page of up to 1000 rows in
 * controle order, using CONTROLE as the code and SUBGRUPO as the name. Each call opens and closes
 * its own connection built by ConnectionSgbrDAL.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class GrupoSgbrDAL
    {
        public static int count()
        {
            int ret = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    string strSql = @"select count(*) from tsubgrupoestoque";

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

        public static List<Entity.Grupo> listAll(int initialrow)
        {
            List<Entity.Grupo> ret = new List<Entity.Grupo>();

            FbDataReader dr = null;
            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // initialrow is the number of rows to skip, so 0 returns rows 1 to 1000 and
                    // 1000 returns rows 1001 to 2000.
                    string strSql = string.Format(@"select first 1000 skip {0} * from tsubgrupoestoque order by controle", initialrow);

                    FbCommand sqlCmd = new FbCommand(strSql, con);

                    con.Open();
                    // CloseConnection ties closing the connection to the reader. The finally block
                    // and the using statement also close it, and Close on a connection that is
                    // already closed does nothing.
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Grupo temp = new Entity.Grupo();
                        // A NULL CONTROLE becomes an empty string through DBNull's ToString, so
                        // int.Parse throws and the exception is rethrown unchanged.
                        temp.Codigo = int.Parse(dr["CONTROLE"].ToString());
                        temp.Nome = dr["SUBGRUPO"].ToString().formatMaxLenght(30);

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
