/*
 * Declares an empty class with no base type and no members.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Interfaces;

namespace DAL.Reports
{
    public class Registro_inventarioDAL
    {


    }
}
