/*
 * Declares no members, so all behavior comes from CaixaCoreDR.
 */
using DALCore.Databases;
using DALCore.DataRecords;

namespace DAL.DataRecords
{
    public class CaixaDR : CaixaCoreDR
    {

    }
}
