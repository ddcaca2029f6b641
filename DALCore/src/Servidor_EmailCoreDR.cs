/*
 * Maps Servidor_Email rows to objects and back over thirteen columns: nine text, two bit and two
 * integer. The three text builders give the INSERT column list, its VALUES placeholders and the
 * UPDATE SET list, in one shared column order. getParameters binds an object's values to the names
 * those builders use. Reading is two steps: buildIndex stores each column's ordinal for the
 * current reader in the matching int field, then fill reads each row through them. There are no
 * nested records, so the join methods forward to the plain ones.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.Databases
{
    /// <summary>
    /// Maps Servidor_Email rows to objects. The int fields hold reader column ordinals, set by
    /// buildIndex before fill; their names are the column names. It sits in DALCore.Databases,
    /// where Servidor_EmailDR looks for it.
    /// </summary>
    public class Servidor_EmailCoreDR : DataRecord<Servidor_Email>
    {
        /// <summary>
        /// One ordinal per column, zero until buildIndex runs. Autenticacao and SSL point at bit
        /// columns read with toBool, and Porta and Status at int columns read with toInt.
        /// </summary>
        public int Codigo, Configuracao, Servidor, Nome, Email, Cc, Bcc, Autenticacao, Usuario, Senha, SSL, Porta, Status;

        public override string TABLE_NAME { get; } = "Servidor_Email";
        public override string TABLE_ALIAS { get; } = "Servidor_Email AS Servidor_EmailCoreDR";

        /// <summary>
        /// Codigo is the key and is supplied in inserts rather than generated here.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Codigo);

        /// <summary>
        /// Each text value, Usuario and Senha included, maps null to DBNull.Value so the column is
        /// written as NULL instead of the parameter going missing. Autenticacao and SSL go as Bit
        /// and Porta and Status as Int, passed as they are because these value types can't be null.
        /// </summary>
        public override SqlParameter[] getParameters(Servidor_Email obj)
        {
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Configuracao), SqlDbType.VarChar, (object)obj.Configuracao ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Servidor), SqlDbType.VarChar, (object)obj.Servidor ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Email), SqlDbType.VarChar, (object)obj.Email ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Cc), SqlDbType.VarChar, (object)obj.Cc ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Bcc), SqlDbType.VarChar, (object)obj.Bcc ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Autenticacao), SqlDbType.Bit, obj.Autenticacao),
                SqlDbParameter.create(SqlFilter.get(() => Usuario), SqlDbType.VarChar, (object)obj.Usuario ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Senha), SqlDbType.VarChar, (object)obj.Senha ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => SSL), SqlDbType.Bit, obj.SSL),
                SqlDbParameter.create(SqlFilter.get(() => Porta), SqlDbType.Int, obj.Porta),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
        }

        /// <summary>
        /// Thirteen columns in the order allInsertValues must follow, since the INSERT matches them
        /// by position.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Configuracao) + @",
                    " + SqlField.onlyField(() => Servidor) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Email) + @",
                    " + SqlField.onlyField(() => Cc) + @",
                    " + SqlField.onlyField(() => Bcc) + @",
                    " + SqlField.onlyField(() => Autenticacao) + @",
                    " + SqlField.onlyField(() => Usuario) + @",
                    " + SqlField.onlyField(() => Senha) + @",
                    " + SqlField.onlyField(() => SSL) + @",
                    " + SqlField.onlyField(() => Porta) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Placeholders named after the same fields as the names in getParameters, so every one
        /// finds its parameter.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Configuracao) + @",
                    " + SqlFilter.get(() => Servidor) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Email) + @",
                    " + SqlFilter.get(() => Cc) + @",
                    " + SqlFilter.get(() => Bcc) + @",
                    " + SqlFilter.get(() => Autenticacao) + @",
                    " + SqlFilter.get(() => Usuario) + @",
                    " + SqlFilter.get(() => Senha) + @",
                    " + SqlFilter.get(() => SSL) + @",
                    " + SqlFilter.get(() => Porta) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// SET list that assigns all thirteen columns at once, so an update rewrites every stored
        /// value from the object, and a null text property becomes NULL in the row.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Configuracao) + @",
                    " + SqlFilter.equalOnlyField(() => Servidor) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Email) + @",
                    " + SqlFilter.equalOnlyField(() => Cc) + @",
                    " + SqlFilter.equalOnlyField(() => Bcc) + @",
                    " + SqlFilter.equalOnlyField(() => Autenticacao) + @",
                    " + SqlFilter.equalOnlyField(() => Usuario) + @",
                    " + SqlFilter.equalOnlyField(() => Senha) + @",
                    " + SqlFilter.equalOnlyField(() => SSL) + @",
                    " + SqlFilter.equalOnlyField(() => Porta) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Reads one row through the stored ordinals, so buildIndex must run on this reader first.
        /// </summary>
        public override Servidor_Email fill(SqlDataReader dr)
        {
            Servidor_Email obj = new Servidor_Email();
            obj.Codigo = dr.toInt(Codigo);
            obj.Configuracao = dr.toString(Configuracao);
            obj.Servidor = dr.toString(Servidor);
            obj.Nome = dr.toString(Nome);
            obj.Email = dr.toString(Email);
            obj.Cc = dr.toString(Cc);
            obj.Bcc = dr.toString(Bcc);
            obj.Autenticacao = dr.toBool(Autenticacao);
            obj.Usuario = dr.toString(Usuario);
            obj.Senha = dr.toString(Senha);
            obj.SSL = dr.toBool(SSL);
            obj.Porta = dr.toInt(Porta);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// No nested record, so a join read is a plain read.
        /// </summary>
        public override Servidor_Email fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        /// <summary>
        /// Resolves all thirteen ordinals for the reader and alias. They stay in this instance
        /// until the next call replaces them.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Configuracao = SqlFunction.getIndex(() => Configuracao, dr, alias);
            Servidor = SqlFunction.getIndex(() => Servidor, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Email = SqlFunction.getIndex(() => Email, dr, alias);
            Cc = SqlFunction.getIndex(() => Cc, dr, alias);
            Bcc = SqlFunction.getIndex(() => Bcc, dr, alias);
            Autenticacao = SqlFunction.getIndex(() => Autenticacao, dr, alias);
            Usuario = SqlFunction.getIndex(() => Usuario, dr, alias);
            Senha = SqlFunction.getIndex(() => Senha, dr, alias);
            SSL = SqlFunction.getIndex(() => SSL, dr, alias);
            Porta = SqlFunction.getIndex(() => Porta, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Forwards to buildIndex because there is nothing below this table to index.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list for the thirteen columns under the optional alias, which buildIndex must
        /// receive too so its lookups find these names.
        /// </summary>
        public override string allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Configuracao, alias) + @",
                " + SqlField.get(() => Servidor, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Email, alias) + @",
                " + SqlField.get(() => Cc, alias) + @",
                " + SqlField.get(() => Bcc, alias) + @",
                " + SqlField.get(() => Autenticacao, alias) + @",
                " + SqlField.get(() => Usuario, alias) + @",
                " + SqlField.get(() => Senha, alias) + @",
                " + SqlField.get(() => SSL, alias) + @",
                " + SqlField.get(() => Porta, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
