/*
 * Reads an MDFe movement row from one joined result, together with its related movement and its
 * loading and unloading cities. buildIndexJoinMovimento must run on the reader before
 * fillJoinMovimento, because each nested record keeps the column indexes it found.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
    public class MovimentoMDFeDR : MovimentoMDFeCoreDR
    {
        public MovimentoDR MovimentoRelacionadoDR = new MovimentoDR();

        public void buildIndexJoinMovimento(SqlDataReader dr, string? alias = null)
        {
            buildIndex(dr, alias);
            MovimentoRelacionadoDR.buildIndexJoinForSearchWithNFe(dr);
            // Each city record is aliased by its own member name, so the two joins to the city
            // table keep separate columns.
            CidadeCarregamentoDR.buildIndex(dr, SqlField.onlyField(() => CidadeCarregamentoDR));
            CidadeDescarregamentoDR.buildIndex(dr, SqlField.onlyField(() => CidadeDescarregamentoDR));
        }

        public Entity.MovimentoMDFe fillJoinMovimento(SqlDataReader dr)
        {
            Entity.MovimentoMDFe obj = fill(dr);
            obj.MovimentoRelacionado = MovimentoRelacionadoDR.fillJoinForSearchWithNFe(dr);
            obj.CidadeCarregamento = CidadeCarregamentoDR.fill(dr);
            obj.CidadeDescarregamento = CidadeDescarregamentoDR.fill(dr);
            return obj;
        }
    }
}
