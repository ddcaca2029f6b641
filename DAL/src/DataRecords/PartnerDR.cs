/*
 * Declares no members; all behaviour is inherited from PartnerCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class PartnerDR : PartnerCoreDR
    {
    }
}
