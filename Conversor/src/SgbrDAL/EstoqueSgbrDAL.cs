/*
 * Reads current stock from the Firebird testoque table into Estoque_Atual entities keyed by the
 * product's controle. count returns all testoque rows. listAll returns up to 1000 of them per
 * call, starting after initialrow, so the whole table can be read by raising initialrow by 1000
 * until the count is reached. Quantities pass through VerificaCampoDecimal from the Facil data
 * layer before they are stored. Each call opens its own connection from ConnectionSgbrDAL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class EstoqueSgbrDAL
    {
        public static int count()
        {
            int ret = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    string strSql = @"SELECT COUNT(*) FROM testoque";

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

        public static List<Entity.Estoque_Atual> listAll(int initialrow)
        {
            List<Entity.Estoque_Atual> ret = new List<Entity.Estoque_Atual>();
            // Kept outside the loop so the catch block can report the Produto of the row being
            // mapped when an error occurs. Before the first row it holds whatever a new
            // Estoque_Atual starts with.
            Entity.Estoque_Atual estoque = new Entity.Estoque_Atual();

            FbDataReader dr = null;
            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // Ordered by controle so Firebird returns the same row order on each call
                    // and pages neither overlap nor miss rows.
                    string strSql = string.Format(@"SELECT FIRST 1000 SKIP {0} 
                        controle,qtde, qtdeminima, qtdemaxima FROM testoque ORDER BY controle", initialrow);

                    FbCommand sqlCmd = new FbCommand(strSql, con);

                    con.Open();
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        estoque = new Entity.Estoque_Atual();

                        // controle becomes the product code and is read with no fallback, so a
                        // NULL becomes an empty string.
                        estoque.Produto = dr["controle"].ToString();
                        // The ?? 0 fallback applies only when the reader returns null; a NULL
                        // quantity reaches VerificaCampoDecimal as an empty string.
                        estoque.Qtde = Conversor.FacilDAL.EstoqueFacilDAL.VerificaCampoDecimal((dr["qtde"] ?? 0).ToString());
                        estoque.Estoque_Minimo = Conversor.FacilDAL.EstoqueFacilDAL.VerificaCampoDecimal((dr["qtdeminima"] ?? 0).ToString());
                        estoque.Estoque_Ideal = Conversor.FacilDAL.EstoqueFacilDAL.VerificaCampoDecimal((dr["qtdemaxima"] ?? 0).ToString());
                        
                        ret.Add(estoque);
                    }

                }
                catch (Exception ex)
                {
                    // Any failure in opening, reading or converting is rethrown as a plain
                    // Exception naming the current product code.
                    throw new Exception("Estoque " + estoque.Produto + " erro: " + Entity.Extensions.getExceptionMessage(ex));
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
