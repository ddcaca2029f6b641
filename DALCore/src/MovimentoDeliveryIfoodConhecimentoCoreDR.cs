/*
 * Maps rows of the MovimentoDeliveryIfoodConhecimento table to and from the entity of the same
 * name by building SQL fragments and parameters and by reading a SqlDataReader. The int fields
 * hold column ordinals, not data: buildIndex sets them from a reader's columns, and fill then
 * reads each value at that ordinal. For that reason buildIndex must run on a reader before fill is
 * called on it. The parameter, insert and update lists cover the same seven columns in one order
 * and leave out Id, while reading includes Id.
 */
using Entity;
using System.Data.SqlClient;
using Core = DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static Util.Extensions.SqlDataReaderExtension;
using System.Linq.Expressions;
using System;
using System.Data;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Supplies the table-specific overrides that the DataRecord base calls. No related records are
    /// joined, so each join variant reduces to its plain counterpart.
    /// </summary>
    public class MovimentoDeliveryIfoodConhecimentoCoreDR : DALCore.Databases.DataRecord<MovimentoDeliveryIfoodConhecimento>
    {
        public override string TABLE_NAME { get; } = "MovimentoDeliveryIfoodConhecimento";
        /// <summary>
        /// The table is aliased as the class name, which gives every query a fixed name for this
        /// table.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "MovimentoDeliveryIfoodConhecimento AS MovimentoDeliveryIfoodConhecimentoCoreDR";
        /// <summary>
        /// Built from Ide with the same equalOnlyField helper that allUpdateValues uses for each
        /// column. Ide, not Id, is the key, and getParameters binds it as a UniqueIdentifier.
        /// </summary>
        public override string PK { get { return equalOnlyField<int>(() => Ide); } }

        /// <summary>
        /// Each int field below is a column ordinal set by buildIndex, not a row value. Until
        /// buildIndex runs they are all 0, so fill would read column 0 for every property.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is read by fill and selected by allFields but never written: it appears in no
        /// parameter, insert or update list.
        /// </summary>
        public int Id;
        public int IdIfood;
        public int CorrelationId;
        public int Tipo;
        public int Status;
        public int DataCriacao;
        public int DataAlteracao;

        /// <summary>
        /// Pairs each written column's name from get with its SqlDbType and the entity's value. The
        /// array holds seven entries, without Id, in the same order as allInsert.
        /// </summary>
        public override SqlParameter[] getParameters(MovimentoDeliveryIfoodConhecimento obj)
        {
            var objPk = new SqlParameter[]
            {
                    create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                    create(get(() => IdIfood), SqlDbType.UniqueIdentifier, obj.IdIfood),
                    create(get(() => CorrelationId), SqlDbType.VarChar, obj.CorrelationId),
                    create(get(() => Tipo), SqlDbType.Int, obj.Tipo),
                    create(get(() => Status), SqlDbType.Int, obj.Status),
                    create(get(() => DataCriacao), SqlDbType.DateTime, obj.DataCriacao),
                    create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
            };

            return objPk;
        }

        /// <summary>
        /// Column list for an INSERT. Its order matches allInsertValues, so when the two are
        /// spliced into one statement the nth column takes the nth value.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + onlyField(() => Ide) + @",
                    " + onlyField(() => IdIfood) + @",
                    " + onlyField(() => CorrelationId) + @",
                    " + onlyField(() => Tipo) + @",
                    " + onlyField(() => Status) + @",
                    " + onlyField(() => DataCriacao) + @",
                    " + onlyField(() => DataAlteracao) + @"
                    ";
        }

        /// <summary>
        /// Yields the same names from get that getParameters passes to create, so each placeholder
        /// has a matching parameter.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + get(() => Ide) + @",
                    " + get(() => IdIfood) + @",
                    " + get(() => CorrelationId) + @",
                    " + get(() => Tipo) + @",
                    " + get(() => Status) + @",
                    " + get(() => DataCriacao) + @",
                    " + get(() => DataAlteracao) + @"
                    ";
        }

        /// <summary>
        /// Each entry comes from equalOnlyField, the helper that PK also uses, over the same seven
        /// columns as the insert lists.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + equalOnlyField(() => Ide) + @",
                    " + equalOnlyField(() => IdIfood) + @",
                    " + equalOnlyField(() => CorrelationId) + @",
                    " + equalOnlyField(() => Tipo) + @",
                    " + equalOnlyField(() => Status) + @",
                    " + equalOnlyField(() => DataCriacao) + @",
                    " + equalOnlyField(() => DataAlteracao) + @"
                    ";
        }

        /// <summary>
        /// Reads each property at the ordinal cached by buildIndex, using a converter that matches
        /// its column type: Guid for Ide and IdIfood, string for CorrelationId, and DateTime for
        /// the two dates.
        /// </summary>
        public override MovimentoDeliveryIfoodConhecimento fill(SqlDataReader dr)
        {
            MovimentoDeliveryIfoodConhecimento obj = new Entity.MovimentoDeliveryIfoodConhecimento();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.IdIfood = dr.toGuid(IdIfood);
            obj.CorrelationId = dr.toString(CorrelationId);
            obj.Tipo = dr.toInt(Tipo);
            obj.Status = dr.toInt(Status);
            obj.DataCriacao = dr.toDateTime(DataCriacao);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);

            return obj;
        }

        /// <summary>
        /// With no related records, a joined read is the same as fill.
        /// </summary>
        public override MovimentoDeliveryIfoodConhecimento fillJoin(SqlDataReader dr)
        {
            MovimentoDeliveryIfoodConhecimento obj = fill(dr);

            return obj;
        }

        /// <summary>
        /// Looks up each column's ordinal in the reader, passing the optional alias, and stores it
        /// in the matching field. Call this on a reader before fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            IdIfood = getIndex(() => IdIfood, dr, alias);
            CorrelationId = getIndex(() => CorrelationId, dr, alias);
            Tipo = getIndex(() => Tipo, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            DataCriacao = getIndex(() => DataCriacao, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of all eight columns, Id included, each built with the same optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + get(() => Ide, alias) + @",
                " + get(() => Id, alias) + @",
                " + get(() => IdIfood, alias) + @",
                " + get(() => CorrelationId, alias) + @",
                " + get(() => Tipo, alias) + @",
                " + get(() => Status, alias) + @",
                " + get(() => DataCriacao, alias) + @",
                " + get(() => DataAlteracao, alias) + @"
                ";
        }
    }
}
