/*
 * Maps the ContaBancariaMov table to its entity. It builds the column lists and parameter sets
 * used to write rows, and turns reader rows back into entities. Each public int field has two
 * roles. Passed through a lambda such as () => Ide, it tells the SQL helpers which column is
 * meant, while its integer value holds that column's ordinal in the current SqlDataReader.
 * buildIndex (or buildIndexJoin) must run against a reader before fill (or fillJoin) reads rows
 * from it. The join variants hand the account columns to a nested ContaBancariaCoreDR instance.
 */
using System;
using System.Data.SqlClient;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// The ordinals are instance state, so an instance reflects only the last reader it indexed.
    /// Indexing another reader with a different select list overwrites them, and fill then reads by
    /// the new positions.
    /// </summary>
    public class ContaBancariaMovCoreDR : DataRecord<Entity.ContaBancariaMov>
    {
        /// <summary>
        /// Holds the reader ordinal of Ide once buildIndex has run. Until then it and every other
        /// ordinal field keep the int default of zero, so fill would read every value from ordinal
        /// zero.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is looked up by buildIndex, read by fill and selected by allFields. It is left out of
        /// getParameters, allInsert, allInsertValues and allUpdateValues, so this class loads it
        /// but never writes it.
        /// </summary>
        public int Id;
        public int ContaBancaria__Ide;
        public int Data;
        public int Valor;
        public int Descricao;
        public int Referencia;
        public int TransactionID;
        public int DataAlteracao;
        public int Status;
        public int OfxData;
        public int OfxValor;
        public int OfxMemo;
        public int OfxCheckNum;
        public int OfxTransactionId;
        public int OfxReferenceNumber;
        public int OfxSic;
        public int OfxPayeeId;
        public int Importado;

        /// <summary>
        /// The key filter is built from Ide with the same equalOnlyField helper that produces each
        /// entry of allUpdateValues.
        /// </summary>
        public override string PK { get => SqlFilter.equalOnlyField(() => Ide); }

        /// <summary>
        /// Builds one parameter per written column, 18 in all (every field except Id). Each is
        /// named through SqlFilter.get, the same call allInsertValues uses for its placeholders, so
        /// names and placeholders produce the same text. Each SqlDbType lines up with the converter
        /// fill uses, for example UniqueIdentifier with toGuid, Decimal with toDecimal and Bit with
        /// toBool. A new written column must be added here and in allInsert, allInsertValues and
        /// allUpdateValues.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.ContaBancariaMov obj)
        {
            var sqlParameters = new SqlParameter[] {
                    SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => ContaBancaria__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ContaBancaria__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Data), System.Data.SqlDbType.DateTime, obj.Data),
                    SqlDbParameter.create(SqlFilter.get(() => Valor), System.Data.SqlDbType.Decimal, obj.Valor),
                    SqlDbParameter.create(SqlFilter.get(() => Descricao), System.Data.SqlDbType.VarChar, obj.Descricao),
                    SqlDbParameter.create(SqlFilter.get(() => Referencia), System.Data.SqlDbType.VarChar, obj.Referencia),
                    SqlDbParameter.create(SqlFilter.get(() => TransactionID), System.Data.SqlDbType.VarChar, obj.TransactionID),
                    SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                    SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status),
                    SqlDbParameter.create(SqlFilter.get(() => OfxData), System.Data.SqlDbType.DateTime, obj.OfxData),
                    SqlDbParameter.create(SqlFilter.get(() => OfxValor), System.Data.SqlDbType.Decimal, obj.OfxValor),
                    SqlDbParameter.create(SqlFilter.get(() => OfxMemo), System.Data.SqlDbType.VarChar, obj.OfxMemo),
                    SqlDbParameter.create(SqlFilter.get(() => OfxCheckNum), System.Data.SqlDbType.VarChar, obj.OfxCheckNum),
                    SqlDbParameter.create(SqlFilter.get(() => OfxTransactionId), System.Data.SqlDbType.VarChar, obj.OfxTransactionId),
                    SqlDbParameter.create(SqlFilter.get(() => OfxReferenceNumber), System.Data.SqlDbType.VarChar, obj.OfxReferenceNumber),
                    SqlDbParameter.create(SqlFilter.get(() => OfxSic), System.Data.SqlDbType.VarChar, obj.OfxSic),
                    SqlDbParameter.create(SqlFilter.get(() => OfxPayeeId), System.Data.SqlDbType.VarChar, obj.OfxPayeeId),
                    SqlDbParameter.create(SqlFilter.get(() => Importado), System.Data.SqlDbType.Bit, obj.Importado),
                    };
            return sqlParameters;
        }

        /// <summary>
        /// Column list for an insert, in the same order as allInsertValues. The two lists pair by
        /// position, so reordering one without the other would send values to the wrong columns.
        /// </summary>
        public override string allInsert()
        {
            return
                @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => ContaBancaria__Ide) + @",
                    " + SqlField.onlyField(() => Data) + @",
                    " + SqlField.onlyField(() => Valor) + @",
                    " + SqlField.onlyField(() => Descricao) + @",
                    " + SqlField.onlyField(() => Referencia) + @",
                    " + SqlField.onlyField(() => TransactionID) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => OfxData) + @",
                    " + SqlField.onlyField(() => OfxValor) + @",
                    " + SqlField.onlyField(() => OfxMemo) + @",
                    " + SqlField.onlyField(() => OfxCheckNum) + @",
                    " + SqlField.onlyField(() => OfxTransactionId) + @",
                    " + SqlField.onlyField(() => OfxReferenceNumber) + @",
                    " + SqlField.onlyField(() => OfxSic) + @",
                    " + SqlField.onlyField(() => OfxPayeeId) + @",
                    " + SqlField.onlyField(() => Importado) + @"
                    ";
        }

        /// <summary>
        /// Placeholder list for the values side of the insert, one entry per column in allInsert.
        /// Each placeholder is matched by name to a parameter from getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return
                @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => ContaBancaria__Ide) + @",
                    " + SqlFilter.get(() => Data) + @",
                    " + SqlFilter.get(() => Valor) + @",
                    " + SqlFilter.get(() => Descricao) + @",
                    " + SqlFilter.get(() => Referencia) + @",
                    " + SqlFilter.get(() => TransactionID) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => OfxData) + @",
                    " + SqlFilter.get(() => OfxValor) + @",
                    " + SqlFilter.get(() => OfxMemo) + @",
                    " + SqlFilter.get(() => OfxCheckNum) + @",
                    " + SqlFilter.get(() => OfxTransactionId) + @",
                    " + SqlFilter.get(() => OfxReferenceNumber) + @",
                    " + SqlFilter.get(() => OfxSic) + @",
                    " + SqlFilter.get(() => OfxPayeeId) + @",
                    " + SqlFilter.get(() => Importado) + @"
                    ";
        }

        /// <summary>
        /// Assignment list for an update, pairing each of the 18 written columns with its
        /// parameter. Ide is listed here as well as in PK.
        /// </summary>
        public override string allUpdateValues()
        {
            return
                @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => ContaBancaria__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Data) + @",
                    " + SqlFilter.equalOnlyField(() => Valor) + @",
                    " + SqlFilter.equalOnlyField(() => Descricao) + @",
                    " + SqlFilter.equalOnlyField(() => Referencia) + @",
                    " + SqlFilter.equalOnlyField(() => TransactionID) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => OfxData) + @",
                    " + SqlFilter.equalOnlyField(() => OfxValor) + @",
                    " + SqlFilter.equalOnlyField(() => OfxMemo) + @",
                    " + SqlFilter.equalOnlyField(() => OfxCheckNum) + @",
                    " + SqlFilter.equalOnlyField(() => OfxTransactionId) + @",
                    " + SqlFilter.equalOnlyField(() => OfxReferenceNumber) + @",
                    " + SqlFilter.equalOnlyField(() => OfxSic) + @",
                    " + SqlFilter.equalOnlyField(() => OfxPayeeId) + @",
                    " + SqlFilter.equalOnlyField(() => Importado) + @"
                    ";
        }

        /// <summary>
        /// Creates a new entity and copies each column of the reader's current row, using the
        /// ordinals stored by buildIndex. The method itself never calls Read, so the caller
        /// positions the reader on a row before each call.
        /// </summary>
        public override Entity.ContaBancariaMov fill(SqlDataReader dr)
        {
            var obj = new Entity.ContaBancariaMov();
            // Each converter matches the column's SQL type from getParameters, plus Id, which is
            // read as an int.
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.ContaBancaria__Ide = dr.toGuid(ContaBancaria__Ide);
            obj.Data = dr.toDateTime(Data);
            obj.Valor = dr.toDecimal(Valor);
            obj.Descricao = dr.toString(Descricao);
            obj.Referencia = dr.toString(Referencia);
            obj.TransactionID = dr.toString(TransactionID);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            obj.OfxData = dr.toDateTime(OfxData);
            obj.OfxValor = dr.toDecimal(OfxValor);
            obj.OfxMemo = dr.toString(OfxMemo);
            obj.OfxCheckNum = dr.toString(OfxCheckNum);
            obj.OfxTransactionId = dr.toString(OfxTransactionId);
            obj.OfxReferenceNumber = dr.toString(OfxReferenceNumber);
            obj.OfxSic = dr.toString(OfxSic);
            obj.OfxPayeeId = dr.toString(OfxPayeeId);
            // Importado is written as Bit and read back through toBool.
            obj.Importado = dr.toBool(Importado);
            return obj;
        }

        /// <summary>
        /// Fills the movement and then its owning account from the same reader row, so both objects
        /// come from one joined result. This only works after buildIndexJoin has indexed that
        /// reader, because the nested helper needs its own ordinals.
        /// </summary>
        public override Entity.ContaBancariaMov fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            // The nested ContaBancariaDR reads by the ordinals stored on it. Only buildIndexJoin
            // sets those ordinals, not buildIndex.
            obj.ContaBancaria = ContaBancariaDR.fill(dr);
            
            return obj;
        }

        /// <summary>
        /// Looks up each of the 19 columns in the reader, passing the optional alias, and stores
        /// each ordinal in its matching field. This must cover every column that fill reads; any
        /// column missing here is read from ordinal zero.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            ContaBancaria__Ide = SqlFunction.getIndex(() => ContaBancaria__Ide, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            Referencia = SqlFunction.getIndex(() => Referencia, dr, alias);
            TransactionID = SqlFunction.getIndex(() => TransactionID, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            OfxData = SqlFunction.getIndex(() => OfxData, dr, alias);
            OfxValor = SqlFunction.getIndex(() => OfxValor, dr, alias);
            OfxMemo = SqlFunction.getIndex(() => OfxMemo, dr, alias);
            OfxCheckNum = SqlFunction.getIndex(() => OfxCheckNum, dr, alias);
            OfxTransactionId = SqlFunction.getIndex(() => OfxTransactionId, dr, alias);
            OfxReferenceNumber = SqlFunction.getIndex(() => OfxReferenceNumber, dr, alias);
            OfxSic = SqlFunction.getIndex(() => OfxSic, dr, alias);
            OfxPayeeId = SqlFunction.getIndex(() => OfxPayeeId, dr, alias);
            Importado = SqlFunction.getIndex(() => Importado, dr, alias);
        }

        /// <summary>
        /// Indexes this table's columns under alias first, then the joined account's columns.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // The account columns are always looked up with a null alias, even when this table's
            // columns were indexed under one.
            ContaBancariaDR.buildIndex(dr, null);
        }

        /// <summary>
        /// Select list of all 19 columns, Id included, each built with the given alias. It covers
        /// the same columns buildIndex looks up, so a reader over this list can be indexed and then
        /// filled.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => ContaBancaria__Ide, alias) + @",
                " + SqlField.get(() => Data, alias) + @",
                " + SqlField.get(() => Valor, alias) + @",
                " + SqlField.get(() => Descricao, alias) + @",
                " + SqlField.get(() => Referencia, alias) + @",
                " + SqlField.get(() => TransactionID, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => OfxData, alias) + @",
                " + SqlField.get(() => OfxValor, alias) + @",
                " + SqlField.get(() => OfxMemo, alias) + @",
                " + SqlField.get(() => OfxCheckNum, alias) + @",
                " + SqlField.get(() => OfxTransactionId, alias) + @",
                " + SqlField.get(() => OfxReferenceNumber, alias) + @",
                " + SqlField.get(() => OfxSic, alias) + @",
                " + SqlField.get(() => OfxPayeeId, alias) + @",
                " + SqlField.get(() => Importado, alias) + @"
                ";
        }

        /// <summary>
        /// Bare table name, with no alias attached.
        /// </summary>
        public override string TABLE_NAME { get; } = "ContaBancariaMov";
        /// <summary>
        /// Table reference that carries an alias equal to the class name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ContaBancariaMov AS ContaBancariaMovCoreDR";

        /// <summary>
        /// Created once per instance, so the ordinals that buildIndexJoin stores on it are still
        /// there when fillJoin runs.
        /// </summary>
        public ContaBancariaCoreDR ContaBancariaDR = new ContaBancariaCoreDR();

/// <summary>
/// The constructor does nothing. Every ordinal field stays zero until buildIndex runs, and
/// ContaBancariaDR is already created by its field initializer.
/// </summary>
public ContaBancariaMovCoreDR()
{
}
    }
}
