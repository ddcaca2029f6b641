/*
 * Grupo_Mala_Direta repository: a DbRepository paired with Grupo_Mala_DiretaDR, adding no members.
 */
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL
{
    public class Grupo_Mala_DiretaDAL : DbRepository<Entity.Grupo_Mala_Direta, Grupo_Mala_DiretaDR>
    {
    }
}
