/*
 * Declares no members of its own, so it behaves as Transferencia_ProdutoCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
	public class Transferencia_ProdutoDR : Transferencia_ProdutoCoreDR
	{
	}
}
