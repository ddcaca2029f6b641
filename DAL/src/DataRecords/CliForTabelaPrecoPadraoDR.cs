/*
 * Declares no members, so all behavior comes from CliForTabelaPrecoPadraoCoreDR.
 */
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class CliForTabelaPrecoPadraoDR : CliForTabelaPrecoPadraoCoreDR
    {

    }
}
