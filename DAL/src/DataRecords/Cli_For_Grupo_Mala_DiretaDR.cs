/*
 * Declares no members, so all behavior comes from Cli_For_Grupo_Mala_DiretaCoreDR.
 */
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class Cli_For_Grupo_Mala_DiretaDR : Cli_For_Grupo_Mala_DiretaCoreDR
    {
    }
}
