/*
 * Repository for Financeiro_Caixa_Link rows that relies wholly on inherited DbRepository
 * behaviour.
 */
using DAL.DataRecords;
using DALCore.Databases;
using Entity;

namespace DAL
{
    public class Financeiro_Caixa_LinkDAL : DbRepository<Financeiro_Caixa_Link, Financeiro_Caixa_LinkDR>
    {
    }
}
