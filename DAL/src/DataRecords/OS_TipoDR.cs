/*
 * Declares no members; all behaviour is inherited from OS_TipoCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class OS_TipoDR : OS_TipoCoreDR
    {
    }
}
