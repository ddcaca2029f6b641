/*
 * Builds T-SQL schema-maintenance statements by putting table and column names into text templates
 * with string Replace or concatenation, and runs them through AtualizaBancoDAL, which opens a
 * fresh connection for every call. The two checks, HasPrimaryKey and hasPrimaryKeyClustered, open
 * their own SqlConnection and read the result directly. dropPrimaryKey calls HasPrimaryKey first
 * and only then looks up the constraint name it will drop. Most DDL helpers wrap their statement
 * in IF EXISTS, so running one again after it has taken effect does nothing. Also covers
 * server-side index maintenance and a check and shrink routine for the MibeVio log file.
 */
using DAL;
using Entity;
using System;
using System.Data.SqlClient;

namespace BLL
{
    public partial class AtualizaBancoBLL
    {
        /// <summary>
        /// Passes the text through unchanged and returns nothing, so any SqlException reaches the
        /// caller.
        /// </summary>
        public static void runCommandDB(string comando)
        {
            AtualizaBancoDAL.runCommandDB(comando);
        }

        /// <summary>
        /// Returns the first column of the first row as text, or an empty string when the query
        /// returns no row.
        /// </summary>
        public static string runReturnString(string comando)
        {
            return AtualizaBancoDAL.reunReturnString(comando);
        }

        /// <summary>
        /// True for any result other than the exact text "0". A COUNT(*) returning 3 gives "3" and
        /// true, and 0 gives false. A query that returns no row gives the empty string, which is
        /// also true.
        /// </summary>
        public static bool valExists(string comando)
        {
            return !AtualizaBancoDAL.reunReturnString(comando).Equals("0");
        }

        public static void dropPrimaryKey(string tableName, string columnName)
        {
            // Does nothing unless the column belongs to a primary key. Matching is by table name
            // only, in any schema.
            if (HasPrimaryKey(tableName, columnName))
            {
                #region QUERYsAUXILIARES

                string sqlContraint = @"SELECT Tab.CONSTRAINT_NAME 
                           FROM 
                                INFORMATION_SCHEMA.TABLE_CONSTRAINTS Tab, 
                                INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE Col 
                           WHERE 
                                Col.Constraint_Name = Tab.Constraint_Name
                                AND Col.Table_Name  = Tab.Table_Name
                                AND Constraint_Type = 'PRIMARY KEY'
                                AND Col.Table_Name  = '{tableName}'
                                AND Col.COLUMN_NAME = '{columnName}'";

                // Uses the same WHERE clause as HasPrimaryKey, so the check just made means a row
                // exists and the name is filled in before it is put into the DROP statement.
                string nomePrimaryKey = runReturnString(sqlContraint.Replace("{tableName}", tableName).Replace("{columnName}", columnName));

                #endregion QUERYsAUXILIARES
                
                // Drops the whole primary key constraint. If the key spans several columns, it
                // goes for all of them and not just columnName.
                string sql = @"IF EXISTS(
                        SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = '{tableName}' 
                        AND (COLUMN_NAME = '{columnName}'))
                        BEGIN
                            ALTER TABLE {tableName} DROP CONSTRAINT {primaryKeyName};
                        END";

                sql = sql.Replace("{tableName}", tableName)
                         .Replace("{columnName}", columnName)
                         .Replace("{primaryKeyName}", nomePrimaryKey);

                AtualizaBancoBLL.runCommandDB(sql);
            }
        }

        public static void dropConstraint(string tableName, string columnName)
        {
            // The default constraint's name is only known on the server, so it is read into
            // @nameConstraint and spliced into a dynamic EXECUTE, because ALTER TABLE cannot take
            // a variable for the constraint name. If the column has no default, nothing runs.
            string sql = @"DECLARE @nameConstraint nvarchar(128);
                        
                        SELECT @nameConstraint = name
                        FROM sys.default_constraints
                        WHERE parent_object_id = object_id(N'{tableName}')
                        AND col_name(parent_object_id, parent_column_id) = '{columnName}';
                        IF @nameConstraint IS NOT NULL
                            EXECUTE('ALTER TABLE {tableName} DROP CONSTRAINT [' + @nameConstraint + ']')";

            sql = sql.Replace("{tableName}", tableName)
                       .Replace("{columnName}", columnName);

            AtualizaBancoBLL.runCommandDB(sql);
        }

        public static void dropClusteredKey(string tableName)
        {
            // A table has at most one clustered index, so the SELECT assigns at most one name.
            // That name is then dropped with the DROP CONSTRAINT form of ALTER TABLE. OBJECT_NAME
            // is compared to the bare table name, in any schema.
            string sql = @"DECLARE @nameConstraint nvarchar(128);
                        
                        SELECT @nameConstraint = name
                        FROM sys.indexes
                        WHERE OBJECTPROPERTY(object_id, 'IsUserTable') = 1
                        AND type_desc = 'CLUSTERED'
                        AND OBJECT_NAME(object_id) = '{tableName}';
                        IF @nameConstraint IS NOT NULL
                            EXECUTE('ALTER TABLE {tableName} DROP CONSTRAINT [' + @nameConstraint + ']')";

            sql = sql.Replace("{tableName}", tableName);
                     

            AtualizaBancoBLL.runCommandDB(sql);
        }

        /// <summary>
        /// Only whether the reader has a row matters; no values are read. True means columnName is
        /// one of the columns of the table's primary key.
        /// </summary>
        public static bool HasPrimaryKey(string tableName, string columnName)
        {
            string sql = @"SELECT Col.Column_Name 
                           FROM 
                                INFORMATION_SCHEMA.TABLE_CONSTRAINTS Tab, 
                                INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE Col 
                           WHERE 
                                Col.Constraint_Name = Tab.Constraint_Name
                                AND Col.Table_Name  = Tab.Table_Name
                                AND Constraint_Type = 'PRIMARY KEY'
                                AND Col.Table_Name  = '{tableName}'
                                AND Col.COLUMN_NAME = '{columnName}'";

            sql = sql.Replace("{tableName}", tableName);
            sql = sql.Replace("{columnName}", columnName);

            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {
                bool retorno = false;

                try
                {
                    con.Open();

                    SqlCommand com = new SqlCommand(sql, con);
                    SqlDataReader dr = com.ExecuteReader();

                    retorno = dr.HasRows;


                    dr.Close();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Closes explicitly even when ExecuteReader throws; the using block disposes
                    // the connection afterwards as well.
                    con.Close();
                }

                return retorno;
            }
        }

        public static void renameTable(string oldTable, string newTable)
        {
            // INFORMATION_SCHEMA.COLUMNS has rows for tables and views, so the rename runs only
            // when an object with that name has columns. Otherwise the call silently does nothing.
            string sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE
                            TABLE_NAME = '" + oldTable + @"') 
                            BEGIN
                                exec sp_rename '" + oldTable + @"', '" + newTable + @"'
                            END";
            runCommandDB(sql);
        }

        public static void renameColumn(string tableName, string oldName, string newName)
        {

            // sp_rename takes the column as 'table.column' and the new name without the table
            // prefix. The call is skipped when the old column is absent, for example after an
            // earlier run already renamed it.
            string sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = '" + tableName + @"' 
                        AND COLUMN_NAME = '" + oldName + @"')
                        BEGIN
                            EXEC sp_rename '" + tableName + "." + oldName + @"', '" + newName + @"';
                        END";
            runCommandDB(sql);
        }

        public static void dropColumn(string tableName, string columnName)
        {

            // SQL Server refuses to drop a column that a default constraint still references, so
            // such columns need dropConstraint first.
            string sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                        TABLE_NAME = '" + tableName + @"' 
                        AND COLUMN_NAME = '" + columnName + @"')
                        BEGIN
                            ALTER TABLE " + tableName + " DROP COLUMN " + columnName + @"
                        END";
            runCommandDB(sql);
        }

        public static bool hasPrimaryKeyClustered(string tableName)
        {
            // The subquery takes the name of the table's primary key constraint (TOP 1), and the
            // outer query finds the index with that name and reads its type_desc. The join to
            // index_columns gives one row per key column, but ExecuteScalar only reads the first.
            string sql = @"SELECT i.type_desc
                               FROM sys.indexes AS i  
                               INNER JOIN sys.index_columns AS ic   
                               ON i.object_id = ic.object_id AND i.index_id = ic.index_id  
                               WHERE OBJECT_NAME(i.OBJECT_ID) = '" + tableName + @"'
                               AND i.name = (SELECT TOP 1 Tab.CONSTRAINT_NAME
                                             FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS Tab
			                                 INNER JOIN INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE Col ON Col.Constraint_Name = Tab.Constraint_Name
                                             AND Col.Table_Name  = Tab.Table_Name
                                             AND Col.Table_Name  = Tab.Table_Name
			                                 WHERE Constraint_Type = 'PRIMARY KEY'
                                             AND Col.Table_Name  = '" + tableName + @"')";

            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {
                try
                {
                    con.Open();

                    SqlCommand com = new SqlCommand(sql, con);
                    object r = com.ExecuteScalar();

                    // No primary key means no row, so ExecuteScalar returns null and the result is
                    // false.
                    if (r == null)
                        return false;

                    // The comparison ignores case. For example "CLUSTERED" gives true and
                    // "NONCLUSTERED" gives false.
                    return r.ToString().ToUpper().Equals("CLUSTERED") || r.ToString().ToUpper().Equals("HEAP");
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        public static void reconstructTablesIndexes()
        {
            // Looks at every index partition (index_id > 0, which leaves out heaps) that is more
            // than 10% fragmented and has more than 1000 pages. Below 30% it reorganizes and
            // updates statistics; at 30% or more it rebuilds WITH (FILLFACTOR = 80). For example,
            // 25% over 5000 pages gives REORGANIZE and 45% gives REBUILD. PARTITION=n is added
            // only when the index has more than one partition.
            string sql = @"
                            SET NOCOUNT ON

                            DECLARE @reorg_frag_thresh   float		SET @reorg_frag_thresh   = 10.0
                            DECLARE @rebuild_frag_thresh float		SET @rebuild_frag_thresh = 30.0
                            DECLARE @fill_factor         tinyint	SET @fill_factor         = 80
                            DECLARE @report_only         bit		SET @report_only         = 0

                            DECLARE @page_count_thresh	 smallint	SET @page_count_thresh   = 1000
 
                            DECLARE @objectid       int
                            DECLARE @indexid        int
                            DECLARE @partitioncount bigint
                            DECLARE @schemaname     nvarchar(130) 
                            DECLARE @objectname     nvarchar(130) 
                            DECLARE @indexname      nvarchar(130) 
                            DECLARE @partitionnum   bigint
                            DECLARE @partitions     bigint
                            DECLARE @frag           float
                            DECLARE @page_count     int
                            DECLARE @command        nvarchar(4000)
                            DECLARE @intentions     nvarchar(4000)
                            DECLARE @table_var      TABLE(
                                                      objectid     int,
                                                      indexid      int,
                                                      partitionnum int,
                                                      frag         float,
							                          page_count   int
                                                    )

                            INSERT INTO
                                @table_var
                            SELECT
                                [object_id]                    AS objectid,
                                [index_id]                     AS indexid,
                                [partition_number]             AS partitionnum,
                                [avg_fragmentation_in_percent] AS frag,
	                            [page_count]					   AS page_count
                            FROM
                                sys.dm_db_index_physical_stats (DB_ID(), NULL, NULL , NULL, 'LIMITED')
                            WHERE
                                [avg_fragmentation_in_percent] > @reorg_frag_thresh 
	                            AND
	                            page_count > @page_count_thresh
	                            AND
                                index_id > 0

                            DECLARE partitions CURSOR FOR
                                SELECT * FROM @table_var
 
                            OPEN partitions 
 
                            WHILE (1=1) BEGIN
                                FETCH NEXT
                                    FROM partitions
                                    INTO @objectid, @indexid, @partitionnum, @frag, @page_count
 
                                IF @@FETCH_STATUS < 0 BREAK
 
                                SELECT
                                    @objectname = QUOTENAME(o.[name]),
                                    @schemaname = QUOTENAME(s.[name])
                                FROM
                                    sys.objects AS o WITH (NOLOCK)
                                    JOIN sys.schemas as s WITH (NOLOCK)
                                    ON s.[schema_id] = o.[schema_id]
                                WHERE
                                    o.[object_id] = @objectid
 
                                SELECT
                                    @indexname = QUOTENAME([name])
                                FROM
                                    sys.indexes WITH (NOLOCK)
                                WHERE
                                    [object_id] = @objectid AND
                                    [index_id] = @indexid
 
                                SELECT
                                    @partitioncount = count (*)
                                FROM
                                    sys.partitions WITH (NOLOCK)
                                WHERE
                                    [object_id] = @objectid AND
                                    [index_id] = @indexid

                                SET @intentions =
                                    @schemaname + N'.' +
                                    @objectname + N'.' +
                                    @indexname + N':' + CHAR(13) + CHAR(10)
                                SET @intentions =
                                    REPLACE(SPACE(LEN(@intentions)), ' ', '=') + CHAR(13) + CHAR(10) +
                                    @intentions
                                SET @intentions = @intentions +
                                    N' FRAGMENTATION: ' + CAST(@frag AS nvarchar) + N'%' + CHAR(13) + CHAR(10) +
                                    N' PAGE COUNT: '    + CAST(@page_count AS nvarchar) + CHAR(13) + CHAR(10)
 
                                IF @frag < @rebuild_frag_thresh BEGIN
                                    SET @intentions = @intentions +
                                        N' OPERATION: REORGANIZE' + CHAR(13) + CHAR(10)
                                    SET @command =
                                        N'ALTER INDEX ' + @indexname +
                                        N' ON ' + @schemaname + N'.' + @objectname +
                                        N' REORGANIZE; ' + 
                                        N' UPDATE STATISTICS ' + @schemaname + N'.' + @objectname + 
                                        N' ' + @indexname + ';'

                                END
                                IF @frag >= @rebuild_frag_thresh BEGIN
                                    SET @intentions = @intentions +
                                        N' OPERATION: REBUILD' + CHAR(13) + CHAR(10)
                                    SET @command =
                                        N'ALTER INDEX ' + @indexname +
                                        N' ON ' + @schemaname + N'.' +     @objectname +
                                        N' REBUILD'
                                END
                                IF @partitioncount > 1 BEGIN
                                    SET @intentions = @intentions +
                                        N' PARTITION: ' + CAST(@partitionnum AS nvarchar(10)) + CHAR(13) + CHAR(10)
                                    SET @command = @command +
                                        N' PARTITION=' + CAST(@partitionnum AS nvarchar(10))
                                END
                                IF @frag >= @rebuild_frag_thresh AND @fill_factor > 0 AND @fill_factor < 100 BEGIN
                                    SET @intentions = @intentions +
                                        N' FILL FACTOR: ' + CAST(@fill_factor AS nvarchar) + CHAR(13) + CHAR(10)
                                    SET @command = @command +
                                        N' WITH (FILLFACTOR = ' + CAST(@fill_factor AS nvarchar) + ')'
                                END
 
                                IF @report_only = 0 BEGIN
                                    SET @intentions = @intentions + N' EXECUTING: ' + @command
                                    PRINT @intentions	    
                                    EXEC (@command)
                                END ELSE BEGIN
                                    PRINT @intentions
                                END

                            END; 
 
                            CLOSE partitions;
                            DEALLOCATE partitions;";

            // Runs as one batch through ExecuteNonQuery, so the PRINT report is not returned. The
            // whole loop must also finish within the command timeout the DAL sets.
            runCommandDB(sql);
        }

        public static bool enableTruncateLogButton()
        {
            // The limit is in MB of 1,000,000 bytes.
            Decimal tMaximoMG = 100;

            string interficePath = AppDomain.CurrentDomain.BaseDirectory + "\\MibeVio_log.ldf";

            System.IO.FileInfo file = new System.IO.FileInfo(interficePath);

            if (file.Exists)
            {
                // Both operands are long, so the division truncates before the result becomes
                // decimal. For example, 100,999,999 bytes gives 100, which is not above 100, so
                // false; 101,000,000 bytes gives 101, so true.
                decimal sizeMB = file.Length / 1000000;

                if (sizeMB > tMaximoMG)
                    return true;
                else
                    return false;
            }
            else { return false; }
        }

        public static void fixLog(bool run = false)
        {
            // Iniciando limpeza do LOG do SQL Server...
            string sqlFixLog = @"ALTER DATABASE MibeVio SET RECOVERY SIMPLE;

                               DBCC SHRINKFILE(MibeVio_log, 1);

                               ALTER DATABASE MibeVio 
                                  MODIFY FILE
                                  (NAME = MibeVio_log, SIZE = 5MB, FILEGROWTH = 100MB, MAXSIZE = 2000MB);

                               ALTER DATABASE MibeVio SET RECOVERY FULL;
                               ";

            runCommandDB(sqlFixLog);
        }
    }
}
