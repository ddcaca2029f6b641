/*
 * Declares no members, so all behavior comes from Cli_For_ContatoCoreDR.
 */
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class Cli_For_ContatoDR : Cli_For_ContatoCoreDR
    {
    }
}
