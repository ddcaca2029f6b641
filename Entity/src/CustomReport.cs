/*
 * Describes a saved custom report: a name, the SQL command it runs and its layout as bytes, with
 * static helpers for report queries. sqlFormatter turns SQL text into a single line with spaces
 * around operators and punctuation. The Allowed and Forbidden lists hold SQL keywords that a
 * query's words can be checked against, but nothing in this class reads them. The constructor
 * starts Report as an empty array rather than null.
 */
using Util;
using Util.Enumerators;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Entity
{
    public class CustomReport
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public string ComandoSql { get; set; }
        public byte[] Report { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public CustomReport()
        {
            Ide = Guid.Empty;
            Id = 0;
            Nome = string.Empty;
            ComandoSql = string.Empty;
            Report = new byte[] { };
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Registro.Status.ATIVO.toInt();
        }

        /// <summary>
        /// define a extensão do arquivo de configuração de um relatorio
        /// </summary>
        public static string FileExtension
        {
            // The value has no leading dot, so a full file name is built as name + "." +
            // FileExtension.
            get
            {
                return "rptx";
            }
        }

        /// <summary>
        /// usado nas consultas de relatorio
        /// </summary>
        public static string sqlFormatter(string sql) {

            // Only Environment.NewLine sequences are replaced here; any other line breaks, tabs
            // and runs of spaces are folded into a single space by the final \s+ replacement.
            string result = sql.Replace(Environment.NewLine, " ");
            // Both branches match zero-width positions, so each match inserts a space instead of
            // removing text. Spaces go after any of : ; < = > ? ! " # $ % & ' ( ) * + , - and
            // before those same characters or @. For example, "WHERE a>=@p AND t.b='x'" ends up as
            // "WHERE a > = @p AND t.b = ' x '". The dot falls outside both ranges, so it stays
            // joined.
            result = Regex.Replace(result, @"(?<=[:-\?]|[\!-\-]|[%]|[']|[(]|[)])|(?=[:-\?]|[\!-\-]|[%]|[']|[@]|[(]|[)])", " ");
            // Collapsing whitespace removes the doubled spaces the previous step makes between two
            // adjacent marked characters. Trim drops the spaces added before a leading "(" or
            // after a trailing ")".
            return Regex.Replace(result, @"\s+", " ").Trim();

        }

        /// <summary>
        /// palavras reservadas do SQL
        /// </summary>
        public static List<string> Allowed = new List<string>(){
            "ALL", "AND", "ANY", "FOR", "AS", "ASC", "CAST", "FROM", "BEGIN", "BETWEEN", "FUNCTION", "RETURN", "GROUP", "RIGHT",
            "BY", "HAVING", "CASE", "IF", "IN", "SELECT", "INNER", "COLUMN", "IS", "CONTAINS", "JOIN", "CONVERT", "LEFT", "LIKE", "CROSS", "TABLE", "THEN",
            "CURRENT_TIMESTAMP", "TO", "TOP", "NOT", "NULL", "NULLIF", "OF", "DECLARE", "ON", "UNION", "DESC", "UPDATE", "DISTINCT", "OR", "ORDER", "ELSE", "END",
            "PERCENT", "WHEN", "WHERE", "WHILE", "WITH", "FULL", "OUTER" };

        /// <summary>
        /// outras palavras reservadas que trazem muito problemas
        /// </summary>
        public static List<string> Forbidden = new List<string>(){
            "ADD","EXTERNAL","PROCEDURE","FETCH","PUBLIC","ALTER","FILE","RAISERROR","FILLFACTOR","READ","READTEXT","FOREIGN","RECONFIGURE",
            "FREETEXT","REFERENCES","AUTHORIZATION","FREETEXTTABLE","REPLICATION","BACKUP","RESTORE","RESTRICT",
            "BREAK","GOTO" ,"REVERT","BROWSE","GRANT","REVOKE","BULK","ROLLBACK",
            "CASCADE","HOLDLOCK","ROWCOUNT","IDENTITY","ROWGUIDCOL","CHECK","IDENTITY_INSERT","RULE" ,"CHECKPOINT","IDENTITYCOL","SAVE",
            "CLOSE","SCHEMA","CLUSTERED","SECURITYAUDIT" ,"COALESCE","INDEX","COLLATE","SEMANTICKEYPHRASETABLE" ,"INSERT" ,"SEMANTICSIMILARITYDETAILSTABLE",
            "COMMIT","INTERSECT" ,"SEMANTICSIMILARITYTABLE",
            "COMPUTE","INTO" ,"SESSION_USER" ,"CONSTRAINT" ,"SET" ,"SETUSER","CONTAINSTABLE","KEY","SHUTDOWN","CONTINUE", "KILL", "SOME" ,"STATISTICS",
            "CREATE", "SYSTEM_USER" ,"LINENO","CURRENT", "LOAD" ,"TABLESAMPLE" ,"CURRENT_DATE","MERGE" ,"TEXTSIZE" ,"CURRENT_TIME","NATIONAL","NOCHECK",
            "CURRENT_USER","NONCLUSTERED","CURSOR" ,"TRAN","DATABASE" ,"TRANSACTION" ,"DBCC","TRIGGER","DEALLOCATE",
            "TRUNCATE","OFF","TRY_CONVERT" ,"OFFSETS" ,"TSEQUAL" ,"DELETE","DENY","OPEN","UNIQUE" ,"OPENDATASOURCE" ,"UNPIVOT","DISK","OPENQUERY",
            "UPDATE","OPENROWSET" ,"UPDATETEXT","DISTRIBUTED","OPENXML","USE",
            "DOUBLE", "OPTION" ,"USER",
            "DROP","VALUES" ,"DUMP" ,"VARYING" ,"VIEW" ,"WAITFOR","ERRLVL","ESCAPE",
            "PIVOT" ,"EXCEPT","PLAN" ,"EXEC","PRECISION","EXECUTE","PRIMARY","WITHIN GROUP", "EXISTS","PRINT" ,"WRITETEXT","EXIT","PROC"
        };
    }
}
