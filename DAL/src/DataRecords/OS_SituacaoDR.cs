/*
 * Declares no members; all behaviour is inherited from OS_SituacaoCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class OS_SituacaoDR : OS_SituacaoCoreDR
    {
    }
}
