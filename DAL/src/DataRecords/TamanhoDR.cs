/*
 * Declares no members of its own, so it behaves as TamanhoCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
	public class TamanhoDR : TamanhoCoreDR
	{
	}
}
