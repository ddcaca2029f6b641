/*
 * Inherits every member from TabelaSimplesNacionalFaturamentoCoreDR and adds none, giving it a
 * type in DAL.DataRecords.
 */
using DALCore.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class TabelaSimplesNacionalFaturamentoDR : TabelaSimplesNacionalFaturamentoCoreDR
    {
    }
}
