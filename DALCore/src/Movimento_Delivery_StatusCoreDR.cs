/*
 * Maps rows of the Movimento_Delivery_Status table to Movimento_Delivery_Status entities in the
 * same way. The int fields hold column positions that buildIndex fills from a reader and that fill
 * reads back through typed getters. getParameters and the query-builder methods produce parameters
 * and SQL fragments for the seven written columns from the same fields. PK locates a record by the
 * pair of movement key and delivery status rather than by its own Guid.
 */
using static DALCore.Databases.SqlRecords.SqlFunction;
using System;
using Entity;
using System.Data.SqlClient;
using DALCore.DataRecords;
using static DALCore.Databases.SqlRecords.SqlField;
using System.Data;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;

using static DALCore.Databases.SqlRecords.SqlFilter;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Movimento_Delivery_StatusCoreDR : DataRecord<Movimento_Delivery_Status>
    {

        /// <summary>
        /// Ide is sent as UniqueIdentifier, but here it is not part of PK.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is read by fill, buildIndex and allFields only. It has no parameter and no insert or
        /// update entry, so it is never written from the entity.
        /// </summary>
        public int Id;
        public int Movimento__Ide;
        public int Status_Delivery;
        public int Data;
        public int Data_Alteracao;
        public int Status;
        /// <summary>
        /// PendenteIfood is the only flag column. It is sent as Bit and read back with toBool.
        /// </summary>
        public int PendenteIfood;
        public MovimentoCoreDR MovimentoDR;
        /// <summary>
        /// Two conditions joined by AND, one on Movimento__Ide and one on Status_Delivery. For
        /// example, two rows of the same movement with Status_Delivery 1 and 2 are told apart by
        /// the status alone.
        /// </summary>
        public override string PK => equalOnlyField(() => Movimento__Ide) + " AND " + equalOnlyField(() => Status_Delivery);

        public override string TABLE_NAME { get; } = "Movimento_Delivery_Status";
        public override string TABLE_ALIAS { get; } = "Movimento_Delivery_Status AS Movimento_Delivery_StatusCoreDR";

        /// <summary>
        /// Builds seven parameters from obj, with Id excluded. They are named by the same get(()
        /// =&gt; X) calls that allInsertValues emits, so both must list the same fields.
        /// </summary>
        public override SqlParameter[] getParameters(Movimento_Delivery_Status obj)
        {
            SqlParameter[] parameters = {
				SqlDbParameter.create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(get(() => Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Movimento__Ide),
				SqlDbParameter.create(get(() => Status_Delivery), SqlDbType.Int, obj.Status_Delivery),
				SqlDbParameter.create(get(() => Data), SqlDbType.DateTime, obj.Data),
				SqlDbParameter.create(get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
				SqlDbParameter.create(get(() => Status), SqlDbType.Int, obj.Status),
				SqlDbParameter.create(get(() => PendenteIfood), SqlDbType.Bit, obj.PendenteIfood)
			};
            return parameters;
        }

		#region Query Builder
        /// <summary>
        /// The seven insert columns. They must stay in the order of allInsertValues, because the
        /// two lists pair up by position.
        /// </summary>
        public override string allInsert()
        {
            return @"
                                                 " + onlyField(() => Ide) + @",
                                                 " + onlyField(() => Movimento__Ide) + @",
                                                 " + onlyField(() => Status_Delivery) + @",
                                                 " + onlyField(() => Data) + @",
                                                 " + onlyField(() => Data_Alteracao) + @",
                                                 " + onlyField(() => Status) + @",
                                                 " + onlyField(() => PendenteIfood) + @"
                                                ";
        }

        /// <summary>
        /// Value list matching allInsert entry for entry, each item being the text that names a
        /// parameter in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                                                       " + get(() => Ide) + @",
                                                       " + get(() => Movimento__Ide) + @",
                                                       " + get(() => Status_Delivery) + @",
                                                       " + get(() => Data) + @",
                                                       " + get(() => Data_Alteracao) + @",
                                                       " + get(() => Status) + @",
                                                       " + get(() => PendenteIfood) + @"
                                                      ";
        }

        /// <summary>
        /// One entry per written field. It includes Movimento__Ide and Status_Delivery, the two
        /// columns PK filters on, as well as Ide.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                                                       " + equalOnlyField(() => Ide) + @",
                                                       " + equalOnlyField(() => Movimento__Ide) + @",
                                                       " + equalOnlyField(() => Status_Delivery) + @",
                                                       " + equalOnlyField(() => Data) + @",
                                                       " + equalOnlyField(() => Data_Alteracao) + @",
                                                       " + equalOnlyField(() => Status) + @",
                                                       " + equalOnlyField(() => PendenteIfood) + @"
                                                      ";
        }
        #endregion


        #region Reader
        /// <summary>
        /// Builds the entity from the current row using the positions set by buildIndex, which must
        /// run first on the same reader. Otherwise every field is 0 and each getter reads column 0.
        /// </summary>
        public override Movimento_Delivery_Status fill(SqlDataReader dr)
        {
            Movimento_Delivery_Status resultSet = new Movimento_Delivery_Status();
            resultSet.Ide = dr.toGuid(this.Ide);
            resultSet.Id = dr.toInt(this.Id);
            resultSet.Movimento__Ide = dr.toGuid(this.Movimento__Ide);
            resultSet.Status_Delivery = dr.toInt(this.Status_Delivery);
            resultSet.Data = dr.toDateTime(this.Data);
            resultSet.Data_Alteracao = dr.toDateTime(this.Data_Alteracao);
            resultSet.Status = dr.toInt(this.Status);
            resultSet.PendenteIfood = dr.toBool(this.PendenteIfood);
            return resultSet;
        }

        /// <summary>
        /// No related records are read here, so this returns exactly what fill returns.
        /// </summary>
        public override Movimento_Delivery_Status fillJoin(SqlDataReader dr)
        {
            var resultSet = fill(dr);
            return resultSet;
        }

        /// <summary>
        /// Stores the reader position of each of the eight columns, under alias when one is given.
        /// fill relies on these values.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            Movimento__Ide = getIndex(() => Movimento__Ide, dr, alias);
            Status_Delivery = getIndex(() => Status_Delivery, dr, alias);
            Data = getIndex(() => Data, dr, alias);
            Data_Alteracao = getIndex(() => Data_Alteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            PendenteIfood = getIndex(() => PendenteIfood, dr, alias);
        }

        /// <summary>
        /// Nothing is joined, so this only repeats buildIndex.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }
        #endregion

        #region Database
        #endregion

        #region All Fields
        /// <summary>
        /// Select list of all eight columns, Id included, with alias passed to every get call.
        /// These are the same fields buildIndex looks up, listed in the same order.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                                                                    " + get(() => Ide, alias) + @",
                                                                    " + get(() => Id, alias) + @",
                                                                    " + get(() => Movimento__Ide, alias) + @",
                                                                    " + get(() => Status_Delivery, alias) + @",
                                                                    " + get(() => Data, alias) + @",
                                                                    " + get(() => Data_Alteracao, alias) + @",
                                                                    " + get(() => Status, alias) + @",
                                                                    " + get(() => PendenteIfood, alias) + @"
                                                                   ";
        }
        #endregion

        #region Classes Relacionadas
        #endregion
    }
}
