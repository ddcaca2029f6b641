/*
 * Typed record mapper that adds no members to its DALCore base class.
 */
using DALCore.Databases;

namespace DAL.DataRecords
{
    public class Movimento_TEFDR : DALCore.DataRecords.Movimento_TEFCoreDR
    {
        public Movimento_TEFDR() : base()
        {
        }
    }
}
