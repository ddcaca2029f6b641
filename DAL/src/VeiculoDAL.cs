/*
 * Veiculo rows are read and written wholly by DbRepository through the VeiculoDR record, with
 * nothing added.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class VeiculoDAL : DbRepository<Veiculo, VeiculoDR>
    {
    }
}
