/*
 * Declares no members of its own, so it behaves as TransferenciaCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
	public class TransferenciaDR : TransferenciaCoreDR
	{
	}
}
