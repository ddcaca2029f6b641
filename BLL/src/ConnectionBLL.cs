/*
 * Delegates connection testing and ArqID verification to lower layers.
 */
using DAL;
using Entity;

namespace BLL
{
    public class ConnectionBLL
    {
        public static bool testConnection()
        {
            return ConnectionDAL.testConnection();
        }
        public static void verifyArqID() => Connection.verifyArqID();
    }
}
