using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DAL.Properties;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;

namespace DAL.DataRecords
{
    /// <summary>
    /// Esta classe representa a  tabela "financeiro_caixa_link" e é referente a entidade 'Financeiro_Caixa_Link'
    /// </summary>
    public class Financeiro_Caixa_LinkDR : DALCore.DataRecords.Financeiro_Caixa_LinkCoreDR
    {
    }
}
