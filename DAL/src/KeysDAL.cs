/*
 * Reads a MAC address of the SQL Server host by running ipconfig through xp_cmdshell. The two
 * methods differ only in the label they filter for and the column where the address starts in the
 * matched line. Each opens its own SqlConnection from ConnectionDAL.getCon rather than using the
 * inherited DataWorker. Each returns an empty string when the batch yields no value.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class KeysDAL : DbRepository<Keys, KeysDR>
    {
        public string getMAC_Address_PT()
        {
            var MAC_Address = "";
            using (var con = new SqlConnection(DAL.ConnectionDAL.getCon()))
            {
                try
                {
                    // The batch enables advanced options and xp_cmdshell with sp_configure and
                    // captures the filtered ipconfig output in temp table #IP. It keeps lines that
                    // match a repeated hex-pair pattern and returns 17 characters starting at
                    // column 50, which is the length of a dash-separated six-byte address such as
                    // 00-1A-2B-3C-4D-5E. The login must be allowed to run sp_configure and
                    // xp_cmdshell, or ExecuteScalar throws and the exception reaches the caller.
                    var sql = @"EXEC sp_configure 'show advanced options', 1 RECONFIGURE EXEC sp_configure 'xp_cmdshell', 1 RECONFIGURE CREATE TABLE #IP (data VARCHAR(256)) INSERT  #IP EXEC master..xp_cmdshell 'ipconfig /all | findstr ""Endereço Físico""' SELECT TOP(1) SUBSTRING(data, 50, 17) AS MacAddress FROM #IP WHERE data LIKE '%' + LEFT(REPLICATE('[0-9a-f][0-9a-f]-', 6), 101) + '%' ORDER BY MacAddress DESC DROP TABLE #IP";
                    var cmd = new SqlCommand(sql, con);
                    con.Open();
                    var result = cmd.ExecuteScalar();
                    // A null scalar leaves the empty string in place.
                    if (result != null) MAC_Address = result.ToString();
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
            return MAC_Address;
        }

        public string getMAC_Address_EN()
        {
            var MAC_Address = "";
            using (var con = new SqlConnection(DAL.ConnectionDAL.getCon()))
            {
                try
                {
                    // Same batch as getMAC_Address_PT, except for the findstr label and the start
                    // column of 40.
                    var sql = @"EXEC sp_configure 'show advanced options', 1 RECONFIGURE EXEC sp_configure 'xp_cmdshell', 1 RECONFIGURE CREATE TABLE #IP (data VARCHAR(256)) INSERT  #IP EXEC master..xp_cmdshell 'ipconfig /all | findstr ""Physical Address""' SELECT TOP(1) SUBSTRING(data, 40, 17) AS MacAddress FROM #IP WHERE data LIKE '%' + LEFT(REPLICATE('[0-9a-f][0-9a-f]-', 6), 101) + '%' ORDER BY MacAddress DESC DROP TABLE #IP";
                    var cmd = new SqlCommand(sql, con);
                    con.Open();
                    var result = cmd.ExecuteScalar();
                    if (result != null) MAC_Address = result.ToString();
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
            return MAC_Address;
        }
    }
}
