/*
 * Declares a repository for MovimentoPedidoWrapper with MovimentoPedidoWrapperDR; it adds nothing
 * beyond the members it inherits from DbRepository.
 */
using System.Data.SqlClient;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Interfaces;
using Entity;
using DALCore.Databases.SqlRecords;

namespace DAL
{
    public class MovimentoPedidoWrapperDAL : DbRepository<MovimentoPedidoWrapper, MovimentoPedidoWrapperDR>
    {
    }
}
