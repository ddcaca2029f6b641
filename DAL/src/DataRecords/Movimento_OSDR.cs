/*
 * Indexes a Movimento_OS row joined with OS_Situacao, OS_Tipo and two funcionario records.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;

namespace DAL.DataRecords {
    public class Movimento_OSDR : Movimento_OSCoreDR {
        /// <summary>
        /// Separate aliases keep the Cadastro_FuncionarioDR and Alteracao_FuncionarioDR joins apart
        /// in one result.
        /// </summary>
        const string aliasFunCadOS = "FunCadOS";
        const string aliasFunAltOS = "FunAltOS";

        public override void buildIndexJoin(SqlDataReader dr, string? alias = null) {
            buildIndex(dr, alias);
            OS_SituacaoDR.buildIndex(dr);
            OS_TipoDR.buildIndex(dr);
            Cadastro_FuncionarioDR.buildIndex(dr, aliasFunCadOS);
            Alteracao_FuncionarioDR.buildIndex(dr, aliasFunAltOS);
        }
    }
}
