/*
 * Declares no members; all behaviour is inherited from PDVCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class PDVDR : PDVCoreDR
    {
    }
}
