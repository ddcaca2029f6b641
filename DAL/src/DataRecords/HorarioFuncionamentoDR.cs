/*
 * Empty subclass of HorarioFuncionamentoCoreDR, adding no members and overriding nothing from its
 * base.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;
using DALCore.Interfaces;
using DALCore.Databases;
using Entity;

namespace DAL.DataRecords
{
    public class HorarioFuncionamentoDR : DALCore.DataRecords.HorarioFuncionamentoCoreDR
    {
      
    }
}
