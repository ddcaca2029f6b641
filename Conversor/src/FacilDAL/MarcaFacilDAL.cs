/*
 * Reads product brands from the marcas table of the source MySQL database. count returns how many
 * brands exist, and listAll returns a page of them as Marca objects holding code and description.
 * Both methods open and close their own connection, so the calls are independent and may come in
 * any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Entity;

namespace Conversor.FacilDAL
{
    class MarcaFacilDAL
    {
        static public int count()
        {
            int retorno = 0;

            using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    string sql = @"SELECT COUNT(*) FROM marcas";

                    MySqlCommand objSQL = new MySqlCommand(sql, objConn);

                    objConn.Open();
                    Object obj = objSQL.ExecuteScalar();
                    if (obj != null)
                        retorno = int.Parse(obj.ToString());
                    else
                        retorno = 0;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    objConn.Close();
                }
            }

            return retorno;
        }
        /// <summary>
        /// Rows are ordered by Cod_Marca, so successive pages do not overlap. The second LIMIT
        /// value is a row count, so listAll(0, 50) returns the first 50 brands. The result is typed
        /// IList but holds only Marca items.
        /// </summary>
        static public IList listAll(int initialrow, int finalrow)
        {
            IList lista = new List<Marca>();
            MySqlDataReader dr = null;

            using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    string sql = @"SELECT * FROM marcas ORDER BY Cod_Marca LIMIT @InitialRow,@EndRow";

                    MySqlCommand objSQL = new MySqlCommand(sql, objConn);

                    objSQL.Parameters.AddWithValue("@InitialRow", initialrow);
                    objSQL.Parameters.AddWithValue("@EndRow", finalrow);

                    objConn.Open();
                    dr = objSQL.ExecuteReader();
                    while (dr.Read())
                    {
                        // Unlike the employee reader, the code is copied as is, with no offset.
                        // int.Parse throws if the Cod_Marca text is not an integer, which ends the
                        // read through the rethrow below.
                        Marca item = new Marca
						{
							Codigo = int.Parse(dr["Cod_Marca"].ToString()),
							Nome = dr["marDescricao"].ToString()
						};
						lista.Add(item);
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    objConn.Close();
                }
            }
            return lista;
        }
	}
}
