/*
 * Inherits all DbRepository data access for Delivery through DeliveryDR, adding nothing.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class DeliveryDAL : DbRepository<Delivery, DeliveryDR>
    {
    }
}
