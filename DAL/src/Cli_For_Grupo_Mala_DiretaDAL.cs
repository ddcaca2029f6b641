/*
 * Cli_For_Grupo_Mala_Direta repository: a DbRepository paired with Cli_For_Grupo_Mala_DiretaDR,
 * adding no members.
 */
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class Cli_For_Grupo_Mala_DiretaDAL : DbRepository<Entity.Cli_For_Grupo_Mala_Direta, Cli_For_Grupo_Mala_DiretaDR>
    {
    }
}
