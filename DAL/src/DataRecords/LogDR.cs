/*
 * All mapping comes from LogCoreDR; this class declares no members of its own.
 */
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using Util.Extensions;

namespace DAL.DataRecords
{
	public class LogDR : LogCoreDR
	{
	}
}
