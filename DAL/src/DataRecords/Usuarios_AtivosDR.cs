/*
 * Declares no members of its own, so it behaves as Usuarios_AtivosCoreDR.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
	public class Usuarios_AtivosDR : Usuarios_AtivosCoreDR
	{
	}
}
