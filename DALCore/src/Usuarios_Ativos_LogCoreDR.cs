/*
 * Converts Usuarios_Ativos_Log objects to SQL parameters and column lists, and reads them back
 * from reader rows, over eighteen columns. Only seventeen columns are written, because Id appears
 * only on the read side, in allFields, buildIndex and fill. A caller builds query text from
 * allInsert, allInsertValues, allUpdateValues or allFields and binds getParameters. It then calls
 * buildIndex once per reader before calling fill on each row. The ordinals are kept in instance
 * fields, so they always reflect the last reader that was indexed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps Usuarios_Ativos_Log rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class Usuarios_Ativos_LogCoreDR : DataRecord<Usuarios_Ativos_Log>
    {
        /// <summary>
        /// Id sits between Modo_Sincronia and Token. The write methods skip it, so the write lists
        /// hold seventeen entries and the read lists eighteen.
        /// </summary>
        public int Ide, Micro, MAC, Data_Login, Inativado, Tipo, Status, Filial__Codigo, Ativacao, NFe_Numero, NFe_Serie, NFCe_Numero, NFCe_Serie, CFeNumero, CFeSerie, Modo_Sincronia, Id, Token;

        public override string TABLE_NAME { get; } = "Usuarios_Ativos_Log";
        public override string TABLE_ALIAS { get; } = "Usuarios_Ativos_Log AS Usuarios_Ativos_LogCoreDR";

        /// <summary>
        /// The key condition is on Ide only. It is built with the same equalOnlyField helper as
        /// each update assignment.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Id is read back only; the database sets it.
        /// </summary>
        public override SqlParameter[] getParameters(Usuarios_Ativos_Log obj)
        {
            // The cast to object lets ?? fall back to DBNull.Value for Micro, MAC and Status: a
            // null MAC is sent as SQL NULL, and a value such as "abc" is sent as is. Here Status
            // is a string bound as VarChar, not an int. The DateTime, int and Guid values are
            // passed directly, with no null check. Parameter names come from the same
            // SqlFilter.get calls used in allInsertValues, so every placeholder there has a
            // parameter here.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Micro), SqlDbType.VarChar, (object)obj.Micro ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => MAC), SqlDbType.VarChar, (object)obj.MAC ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Data_Login), SqlDbType.DateTime, obj.Data_Login),
                SqlDbParameter.create(SqlFilter.get(() => Inativado), SqlDbType.DateTime, obj.Inativado),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.VarChar, (object)obj.Status ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Filial__Codigo), SqlDbType.Int, obj.Filial__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Ativacao), SqlDbType.Int, obj.Ativacao),
                SqlDbParameter.create(SqlFilter.get(() => NFe_Numero), SqlDbType.Int, obj.NFe_Numero),
                SqlDbParameter.create(SqlFilter.get(() => NFe_Serie), SqlDbType.Int, obj.NFe_Serie),
                SqlDbParameter.create(SqlFilter.get(() => NFCe_Numero), SqlDbType.Int, obj.NFCe_Numero),
                SqlDbParameter.create(SqlFilter.get(() => NFCe_Serie), SqlDbType.Int, obj.NFCe_Serie),
                SqlDbParameter.create(SqlFilter.get(() => CFeNumero), SqlDbType.Int, obj.CFeNumero),
                SqlDbParameter.create(SqlFilter.get(() => CFeSerie), SqlDbType.Int, obj.CFeSerie),
                SqlDbParameter.create(SqlFilter.get(() => Modo_Sincronia), SqlDbType.Int, obj.Modo_Sincronia),
                SqlDbParameter.create(SqlFilter.get(() => Token), SqlDbType.UniqueIdentifier, obj.Token)
            };
        }

        public override string allInsert()
        {
            // Lists seventeen columns with no Id, in the same order as allInsertValues, so each
            // column lines up with its placeholder by position. A new column must go into the same
            // slot in both lists.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Micro) + @",
                    " + SqlField.onlyField(() => MAC) + @",
                    " + SqlField.onlyField(() => Data_Login) + @",
                    " + SqlField.onlyField(() => Inativado) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Filial__Codigo) + @",
                    " + SqlField.onlyField(() => Ativacao) + @",
                    " + SqlField.onlyField(() => NFe_Numero) + @",
                    " + SqlField.onlyField(() => NFe_Serie) + @",
                    " + SqlField.onlyField(() => NFCe_Numero) + @",
                    " + SqlField.onlyField(() => NFCe_Serie) + @",
                    " + SqlField.onlyField(() => CFeNumero) + @",
                    " + SqlField.onlyField(() => CFeSerie) + @",
                    " + SqlField.onlyField(() => Modo_Sincronia) + @",
                    " + SqlField.onlyField(() => Token) + @"
                    ";
        }

        public override string allInsertValues()
        {
            // The placeholders follow allInsert position for position. Each one comes from
            // SqlFilter.get, the same call that names the matching parameter in getParameters.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Micro) + @",
                    " + SqlFilter.get(() => MAC) + @",
                    " + SqlFilter.get(() => Data_Login) + @",
                    " + SqlFilter.get(() => Inativado) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Filial__Codigo) + @",
                    " + SqlFilter.get(() => Ativacao) + @",
                    " + SqlFilter.get(() => NFe_Numero) + @",
                    " + SqlFilter.get(() => NFe_Serie) + @",
                    " + SqlFilter.get(() => NFCe_Numero) + @",
                    " + SqlFilter.get(() => NFCe_Serie) + @",
                    " + SqlFilter.get(() => CFeNumero) + @",
                    " + SqlFilter.get(() => CFeSerie) + @",
                    " + SqlFilter.get(() => Modo_Sincronia) + @",
                    " + SqlFilter.get(() => Token) + @"
                    ";
        }

        public override string allUpdateValues()
        {
            // Assigns all seventeen writable columns, Ide and Token included, and leaves Id alone.
            // This matches the parameter set built by getParameters.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Micro) + @",
                    " + SqlFilter.equalOnlyField(() => MAC) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Login) + @",
                    " + SqlFilter.equalOnlyField(() => Inativado) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Filial__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Ativacao) + @",
                    " + SqlFilter.equalOnlyField(() => NFe_Numero) + @",
                    " + SqlFilter.equalOnlyField(() => NFe_Serie) + @",
                    " + SqlFilter.equalOnlyField(() => NFCe_Numero) + @",
                    " + SqlFilter.equalOnlyField(() => NFCe_Serie) + @",
                    " + SqlFilter.equalOnlyField(() => CFeNumero) + @",
                    " + SqlFilter.equalOnlyField(() => CFeSerie) + @",
                    " + SqlFilter.equalOnlyField(() => Modo_Sincronia) + @",
                    " + SqlFilter.equalOnlyField(() => Token) + @"
                    ";
        }

        public override Usuarios_Ativos_Log fill(SqlDataReader dr)
        {
            // Every read uses an ordinal stored by buildIndex. If buildIndex has not run, each
            // field is still 0 and every read targets the first column of the row.
            Usuarios_Ativos_Log obj = new Usuarios_Ativos_Log();
            obj.Ide = dr.toGuid(Ide);
            obj.Micro = dr.toString(Micro);
            obj.MAC = dr.toString(MAC);
            obj.Data_Login = dr.toDateTime(Data_Login);
            obj.Inativado = dr.toDateTime(Inativado);
            obj.Tipo = dr.toInt(Tipo);
            obj.Status = dr.toString(Status);
            obj.Filial__Codigo = dr.toInt(Filial__Codigo);
            obj.Ativacao = dr.toInt(Ativacao);
            obj.NFe_Numero = dr.toInt(NFe_Numero);
            obj.NFe_Serie = dr.toInt(NFe_Serie);
            obj.NFCe_Numero = dr.toInt(NFCe_Numero);
            obj.NFCe_Serie = dr.toInt(NFCe_Serie);
            obj.CFeNumero = dr.toInt(CFeNumero);
            obj.CFeSerie = dr.toInt(CFeSerie);
            obj.Modo_Sincronia = dr.toInt(Modo_Sincronia);
            // Id is read here even though no write sends it. The select list must therefore
            // include it, and allFields does.
            obj.Id = dr.toInt(Id);
            obj.Token = dr.toGuid(Token);
            return obj;
        }

        public override Usuarios_Ativos_Log fillJoin(SqlDataReader dr)
        {
            // Join rows reuse fill, so the ordinals must come from buildIndexJoin run on the
            // joined reader.
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // Looks up all eighteen columns, Id included, and passes the optional alias through. A
            // later call with another reader replaces every ordinal.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Micro = SqlFunction.getIndex(() => Micro, dr, alias);
            MAC = SqlFunction.getIndex(() => MAC, dr, alias);
            Data_Login = SqlFunction.getIndex(() => Data_Login, dr, alias);
            Inativado = SqlFunction.getIndex(() => Inativado, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            Ativacao = SqlFunction.getIndex(() => Ativacao, dr, alias);
            NFe_Numero = SqlFunction.getIndex(() => NFe_Numero, dr, alias);
            NFe_Serie = SqlFunction.getIndex(() => NFe_Serie, dr, alias);
            NFCe_Numero = SqlFunction.getIndex(() => NFCe_Numero, dr, alias);
            NFCe_Serie = SqlFunction.getIndex(() => NFCe_Serie, dr, alias);
            CFeNumero = SqlFunction.getIndex(() => CFeNumero, dr, alias);
            CFeSerie = SqlFunction.getIndex(() => CFeSerie, dr, alias);
            Modo_Sincronia = SqlFunction.getIndex(() => Modo_Sincronia, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Token = SqlFunction.getIndex(() => Token, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // Forwards the alias unchanged, so join reads and plain reads share one ordinal set
            // and one fill.
            buildIndex(dr, alias);
        }

        public override string allFields(String alias = null)
        {
            // Lists the same eighteen columns that buildIndex looks up, Id included, so every
            // ordinal that fill uses has a matching selected column.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Micro, alias) + @",
                " + SqlField.get(() => MAC, alias) + @",
                " + SqlField.get(() => Data_Login, alias) + @",
                " + SqlField.get(() => Inativado, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Filial__Codigo, alias) + @",
                " + SqlField.get(() => Ativacao, alias) + @",
                " + SqlField.get(() => NFe_Numero, alias) + @",
                " + SqlField.get(() => NFe_Serie, alias) + @",
                " + SqlField.get(() => NFCe_Numero, alias) + @",
                " + SqlField.get(() => NFCe_Serie, alias) + @",
                " + SqlField.get(() => CFeNumero, alias) + @",
                " + SqlField.get(() => CFeSerie, alias) + @",
                " + SqlField.get(() => Modo_Sincronia, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Token, alias) + @"
                ";
        }
    }
}
