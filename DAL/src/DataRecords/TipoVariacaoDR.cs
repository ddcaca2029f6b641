/*
 * Empty subclass of TipoVariacaoCoreDR; every member comes from that base type.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Interfaces;
using System.Data.SqlClient;
using Entity;


namespace DAL.DataRecords
{
    public class TipoVariacaoDR : DALCore.DataRecords.TipoVariacaoCoreDR
    {
    }
}
