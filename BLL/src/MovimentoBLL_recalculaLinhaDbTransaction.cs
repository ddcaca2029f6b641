using Util;
using DAL;
using Entity;
namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Recalcula as linhas para o pedido presente na classe tanto no banco quanto no objeto atual
        /// </summary>
        /// <remarks>20/03/2019</remarks>
        public static void recalculaLinhaDbTransaction(Entity.Movimento obj, int ultimaLinha)
        {
            try
            {
                // The begin, the renumbering and the commit all go through the shared DbHelper
                // connection, so every line update lands in one transaction.
                DALCore.Databases.DbHelper.get.BeginTransaction();
                recalculaLinhasDb(obj, ultimaLinha);

                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                // A failure on any line undoes every line already renumbered, and the exception is
                // then rethrown to the caller.
                DALCore.Databases.DbHelper.get.Rollback();
                throw;    
            }
        }
    }
}
