/*
 * Inherits all row mapping from Grupo_Mala_DiretaCoreDR without adding any members.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
	public class Grupo_Mala_DiretaDR : Grupo_Mala_DiretaCoreDR
	{
	}
}
