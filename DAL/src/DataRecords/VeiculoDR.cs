/*
 * Declares no members of its own, so it behaves as VeiculoCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
	public class VeiculoDR : VeiculoCoreDR
	{
	}
}
