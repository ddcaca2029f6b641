/*
 * Keeps the row mapping of FamiliaCoreDR exactly as inherited, adding no members.
 */
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
	public class FamiliaDR : FamiliaCoreDR
	{
	}
}
