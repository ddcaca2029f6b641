/*
 * Relies entirely on JazigoCoreDR for mapping, with no members of its own.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords
{
	public class JazigoDR : JazigoCoreDR
	{
	}
}
