/*
 * Maps rows of the MovimentoDocumentoReferenciado table to objects and back. Writes cover 17
 * columns: getParameters, allInsert, allInsertValues and allUpdateValues all leave Id out. Reads
 * cover 18: allFields, buildIndex and fill all include Id. A read runs allFields, then buildIndex
 * to cache the ordinals, then fill per row. Adding a column means touching all seven lists and
 * keeping the three insert and update lists in the same order.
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
    /// Maps MovimentoDocumentoReferenciado rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class MovimentoDocumentoReferenciadoCoreDR : DataRecord<MovimentoDocumentoReferenciado>
    {
        /// <summary>
        /// 18 ordinals, one per column read. Id is among them even though nothing here writes it.
        /// All stay 0 until buildIndex sets them.
        /// </summary>
        public int Ide, Id, Movimento__Ide, Tipo, ChaveAcesso, UF, AnoMes, CNPJ, Inscricao, Modelo, Serie, Numero, FunRural, OrdemECF, COO, TokenBridge, DataAlteracao, Status;

        public override string TABLE_NAME { get; } = "MovimentoDocumentoReferenciado";
        public override string TABLE_ALIAS { get; } = "MovimentoDocumentoReferenciado AS MovimentoDocumentoReferenciadoCoreDR";

        /// <summary>
        /// The key is the Ide column, not the integer Id.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Id is read back only; the database sets it.
        /// </summary>
        public override SqlParameter[] getParameters(MovimentoDocumentoReferenciado obj)
        {
            // Six text values (ChaveAcesso, UF, AnoMes, CNPJ, Inscricao, Modelo) fall back to
            // DBNull.Value when null. The cast to object is what lets ?? mix string and DBNull.
            // The Guid, int, decimal and DateTime values go in unchanged. Movimento__Ide and
            // TokenBridge both use UniqueIdentifier.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Movimento__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => ChaveAcesso), SqlDbType.VarChar, (object)obj.ChaveAcesso ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => UF), SqlDbType.VarChar, (object)obj.UF ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => AnoMes), SqlDbType.VarChar, (object)obj.AnoMes ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => CNPJ), SqlDbType.VarChar, (object)obj.CNPJ ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Inscricao), SqlDbType.VarChar, (object)obj.Inscricao ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Modelo), SqlDbType.VarChar, (object)obj.Modelo ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Serie), SqlDbType.Int, obj.Serie),
                SqlDbParameter.create(SqlFilter.get(() => Numero), SqlDbType.Int, obj.Numero),
                SqlDbParameter.create(SqlFilter.get(() => FunRural), SqlDbType.Decimal, obj.FunRural),
                SqlDbParameter.create(SqlFilter.get(() => OrdemECF), SqlDbType.Int, obj.OrdemECF),
                SqlDbParameter.create(SqlFilter.get(() => COO), SqlDbType.Int, obj.COO),
                SqlDbParameter.create(SqlFilter.get(() => TokenBridge), SqlDbType.UniqueIdentifier, obj.TokenBridge),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };
        }

        public override string allInsert()
        {
            // 17 columns without Id, in the same order as allInsertValues, because an INSERT pairs
            // them by position. For example, Serie is tenth here and must be tenth there.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Movimento__Ide) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => ChaveAcesso) + @",
                    " + SqlField.onlyField(() => UF) + @",
                    " + SqlField.onlyField(() => AnoMes) + @",
                    " + SqlField.onlyField(() => CNPJ) + @",
                    " + SqlField.onlyField(() => Inscricao) + @",
                    " + SqlField.onlyField(() => Modelo) + @",
                    " + SqlField.onlyField(() => Serie) + @",
                    " + SqlField.onlyField(() => Numero) + @",
                    " + SqlField.onlyField(() => FunRural) + @",
                    " + SqlField.onlyField(() => OrdemECF) + @",
                    " + SqlField.onlyField(() => COO) + @",
                    " + SqlField.onlyField(() => TokenBridge) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues()
        {
            // Each placeholder here needs a parameter of the same name from getParameters. If one
            // is missing, the command has no value to bind for that column.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Movimento__Ide) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => ChaveAcesso) + @",
                    " + SqlFilter.get(() => UF) + @",
                    " + SqlFilter.get(() => AnoMes) + @",
                    " + SqlFilter.get(() => CNPJ) + @",
                    " + SqlFilter.get(() => Inscricao) + @",
                    " + SqlFilter.get(() => Modelo) + @",
                    " + SqlFilter.get(() => Serie) + @",
                    " + SqlFilter.get(() => Numero) + @",
                    " + SqlFilter.get(() => FunRural) + @",
                    " + SqlFilter.get(() => OrdemECF) + @",
                    " + SqlFilter.get(() => COO) + @",
                    " + SqlFilter.get(() => TokenBridge) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        public override string allUpdateValues()
        {
            // Ide is included, so an update rewrites the key from its own parameter. Id is absent,
            // so updates never change it.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Movimento__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => ChaveAcesso) + @",
                    " + SqlFilter.equalOnlyField(() => UF) + @",
                    " + SqlFilter.equalOnlyField(() => AnoMes) + @",
                    " + SqlFilter.equalOnlyField(() => CNPJ) + @",
                    " + SqlFilter.equalOnlyField(() => Inscricao) + @",
                    " + SqlFilter.equalOnlyField(() => Modelo) + @",
                    " + SqlFilter.equalOnlyField(() => Serie) + @",
                    " + SqlFilter.equalOnlyField(() => Numero) + @",
                    " + SqlFilter.equalOnlyField(() => FunRural) + @",
                    " + SqlFilter.equalOnlyField(() => OrdemECF) + @",
                    " + SqlFilter.equalOnlyField(() => COO) + @",
                    " + SqlFilter.equalOnlyField(() => TokenBridge) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        public override MovimentoDocumentoReferenciado fill(SqlDataReader dr)
        {
            MovimentoDocumentoReferenciado obj = new MovimentoDocumentoReferenciado();
            obj.Ide = dr.toGuid(Ide);
            // Id is read back here even though no write path sends it.
            obj.Id = dr.toInt(Id);
            obj.Movimento__Ide = dr.toGuid(Movimento__Ide);
            obj.Tipo = dr.toInt(Tipo);
            obj.ChaveAcesso = dr.toString(ChaveAcesso);
            obj.UF = dr.toString(UF);
            obj.AnoMes = dr.toString(AnoMes);
            obj.CNPJ = dr.toString(CNPJ);
            obj.Inscricao = dr.toString(Inscricao);
            obj.Modelo = dr.toString(Modelo);
            // Serie and Numero are read as ints, matching the Int parameter types used on write.
            obj.Serie = dr.toInt(Serie);
            obj.Numero = dr.toInt(Numero);
            // FunRural is read as a decimal to match the Decimal parameter used on write.
            obj.FunRural = dr.toDecimal(FunRural);
            obj.OrdemECF = dr.toInt(OrdemECF);
            obj.COO = dr.toInt(COO);
            // TokenBridge is read as a Guid, the same as Ide and Movimento__Ide.
            obj.TokenBridge = dr.toGuid(TokenBridge);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        public override MovimentoDocumentoReferenciado fillJoin(SqlDataReader dr)
        {
            // There are no joined records, so the join read is fill itself.
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            // Id needs an ordinal because fill reads it. Leaving it out here would make fill read
            // Id from ordinal 0, which is the first selected column.
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Movimento__Ide = SqlFunction.getIndex(() => Movimento__Ide, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            ChaveAcesso = SqlFunction.getIndex(() => ChaveAcesso, dr, alias);
            UF = SqlFunction.getIndex(() => UF, dr, alias);
            AnoMes = SqlFunction.getIndex(() => AnoMes, dr, alias);
            CNPJ = SqlFunction.getIndex(() => CNPJ, dr, alias);
            Inscricao = SqlFunction.getIndex(() => Inscricao, dr, alias);
            Modelo = SqlFunction.getIndex(() => Modelo, dr, alias);
            Serie = SqlFunction.getIndex(() => Serie, dr, alias);
            Numero = SqlFunction.getIndex(() => Numero, dr, alias);
            FunRural = SqlFunction.getIndex(() => FunRural, dr, alias);
            OrdemECF = SqlFunction.getIndex(() => OrdemECF, dr, alias);
            COO = SqlFunction.getIndex(() => COO, dr, alias);
            TokenBridge = SqlFunction.getIndex(() => TokenBridge, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Delegates to buildIndex, so joined reads resolve the same 18 ordinals under the given
        /// alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
        }

        public override string allFields(String alias = null)
        {
            // Selects all 18 columns, including Id, so every ordinal that buildIndex looks up has
            // a column behind it.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Movimento__Ide, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => ChaveAcesso, alias) + @",
                " + SqlField.get(() => UF, alias) + @",
                " + SqlField.get(() => AnoMes, alias) + @",
                " + SqlField.get(() => CNPJ, alias) + @",
                " + SqlField.get(() => Inscricao, alias) + @",
                " + SqlField.get(() => Modelo, alias) + @",
                " + SqlField.get(() => Serie, alias) + @",
                " + SqlField.get(() => Numero, alias) + @",
                " + SqlField.get(() => FunRural, alias) + @",
                " + SqlField.get(() => OrdemECF, alias) + @",
                " + SqlField.get(() => COO, alias) + @",
                " + SqlField.get(() => TokenBridge, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
