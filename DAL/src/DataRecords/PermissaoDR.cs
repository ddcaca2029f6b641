/*
 * Declares no members; all behaviour is inherited from PermissaoCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class PermissaoDR : PermissaoCoreDR
    {
    }
}
