/*
 * Reads stock subgroups from the tsubgrupoestoque table of a Firebird database as Subclasse
 * objects. count() returns the number of rows. listAll() returns up to 1000 of them ordered by
 * controle, starting after initialrow rows.
 */
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;
using Entity;
using System.Collections.Generic;
using System.Data;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class SubclasseSgbrDAL
    {
        public static int count()
        {
            var count = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    FbCommand cmd = new FbCommand("select count(*) from tsubgrupoestoque", con);

                    con.Open();

                    var contador = cmd.ExecuteScalar();

                    if (contador != null)
                        count = int.Parse(contador.ToString());
                    else
                        count = 0;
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

            return count;
        }

        public static List<Subclasse> listAll(int initialrow)
        {
            List<Subclasse> result = new List<Subclasse>();

            FbDataReader dr = null;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // Ordering by controle keeps FIRST/SKIP pages stable, so initialrow 0, 1000
                    // and 2000 step through the table without repeats or gaps while the table does
                    // not change.
                    var sql =
                        $@"select first 1000 skip {initialrow} * from tsubgrupoestoque order by controle";

                    FbCommand cmd = new FbCommand(sql, con);

                    con.Open();

                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Subclasse obj = new Subclasse();
                        // CONTROLE becomes the code through int.Parse, and SUBGRUPO is cut to 30
                        // characters. A non-numeric CONTROLE throws, and the exception is rethrown
                        // after the connection is closed.
                        obj.Codigo = int.Parse(dr["CONTROLE"].ToString());
                        obj.Nome = (dr["SUBGRUPO"].ToString()).formatMaxLenght(30);

                        result.Add(obj);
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

            return result;
        }
    }
}
