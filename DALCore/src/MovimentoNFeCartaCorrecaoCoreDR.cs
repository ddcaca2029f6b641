/*
 * Maps rows of the MovimentoNFeCartaCorrecao table to MovimentoNFeCartaCorrecao entities and back.
 * Each public int field stands for one column. buildIndex stores in that field the position
 * getIndex reports for the column in a reader, and fill later passes that position to the reader's
 * typed getters to build the entity. getParameters and the query-builder methods build parameters
 * and SQL text fragments from the same fields through lambdas, so a column added here has to be
 * added to each of them in step.
 */
using static DALCore.Databases.SqlRecords.SqlFunction;
using Entity;
using System.Data.SqlClient;
using static DALCore.Databases.SqlRecords.SqlField;
using System.Data;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using static DALCore.Databases.SqlRecords.SqlFilter;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class MovimentoNFeCartaCorrecaoCoreDR : DataRecord<MovimentoNFeCartaCorrecao>
    {

        /// <summary>
        /// Ide is the Guid sent as UniqueIdentifier and the only field PK matches on. Until
        /// buildIndex runs, this and every other int field holds the default 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is read by fill, buildIndex and allFields but appears in no parameter, insert or
        /// update list, so it is only ever read from the database, never written from the entity.
        /// </summary>
        public int Id;
        public int MovimentoNFe__Ide;
        public int SequenciaCartaCorrecao;
        public int Protocolo;
        public int Data;
        public int Xml;
        public int XmlRetorno;
        public int Texto;
        public int DataAlteracao;
        public int Status;
        public override string PK => equalOnlyField(() => Ide);

        public override string TABLE_NAME { get; } = "MovimentoNFeCartaCorrecao";
        public override string TABLE_ALIAS { get; } = "MovimentoNFeCartaCorrecao AS MovimentoNFeCartaCorrecaoCoreDR";

        /// <summary>
        /// Builds one SqlParameter from obj for each of the ten written fields, Id excluded. Each
        /// parameter name comes from the same get(() =&gt; X) call that allInsertValues emits, so
        /// the two must list the same fields.
        /// </summary>
        public override SqlParameter[] getParameters(MovimentoNFeCartaCorrecao obj)
        {
            SqlParameter[] parameters = {
				SqlDbParameter.create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(get(() => MovimentoNFe__Ide), SqlDbType.UniqueIdentifier, obj.MovimentoNFe__Ide),
				SqlDbParameter.create(get(() => SequenciaCartaCorrecao), SqlDbType.Int, obj.SequenciaCartaCorrecao),
				SqlDbParameter.create(get(() => Protocolo), SqlDbType.VarChar, obj.Protocolo),
				SqlDbParameter.create(get(() => Data), SqlDbType.DateTime, obj.Data),
				SqlDbParameter.create(get(() => Xml), SqlDbType.VarChar, obj.Xml),
				SqlDbParameter.create(get(() => XmlRetorno), SqlDbType.VarChar, obj.XmlRetorno),
				SqlDbParameter.create(get(() => Texto), SqlDbType.VarChar, obj.Texto),
				SqlDbParameter.create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				SqlDbParameter.create(get(() => Status), SqlDbType.Int, obj.Status)
			};
            return parameters;
        }


		#region Query Builder


        /// <summary>
        /// Column list for an insert, holding the same ten fields as getParameters. It has to keep
        /// the order of allInsertValues, because the two lists pair up by position.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + onlyField(() => Ide) + @",
                    " + onlyField(() => MovimentoNFe__Ide) + @",
                    " + onlyField(() => SequenciaCartaCorrecao) + @",
                    " + onlyField(() => Protocolo) + @",
                    " + onlyField(() => Data) + @",
                    " + onlyField(() => Xml) + @",
                    " + onlyField(() => XmlRetorno) + @",
                    " + onlyField(() => Texto) + @",
                    " + onlyField(() => DataAlteracao) + @",
                    " + onlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Value list that matches allInsert entry for entry. Each item is the same get(() =&gt; X)
        /// text that names a parameter in getParameters, so the three methods change together.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + get(() => Ide) + @",
                    " + get(() => MovimentoNFe__Ide) + @",
                    " + get(() => SequenciaCartaCorrecao) + @",
                    " + get(() => Protocolo) + @",
                    " + get(() => Data) + @",
                    " + get(() => Xml) + @",
                    " + get(() => XmlRetorno) + @",
                    " + get(() => Texto) + @",
                    " + get(() => DataAlteracao) + @",
                    " + get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// One entry per written field. Ide is among them, so this list also carries the very
        /// column that PK filters on.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + equalOnlyField(() => Ide) + @",
                    " + equalOnlyField(() => MovimentoNFe__Ide) + @",
                    " + equalOnlyField(() => SequenciaCartaCorrecao) + @",
                    " + equalOnlyField(() => Protocolo) + @",
                    " + equalOnlyField(() => Data) + @",
                    " + equalOnlyField(() => Xml) + @",
                    " + equalOnlyField(() => XmlRetorno) + @",
                    " + equalOnlyField(() => Texto) + @",
                    " + equalOnlyField(() => DataAlteracao) + @",
                    " + equalOnlyField(() => Status) + @"
                    ";
        }

        #endregion


        #region Reader

        /// <summary>
        /// Builds the entity from the reader's current row using the positions stored by
        /// buildIndex, which must already have run on the same reader. With every field still 0,
        /// each getter would read column 0. Guid, int, string and DateTime columns each go through
        /// the matching dr.toX extension.
        /// </summary>
        public override MovimentoNFeCartaCorrecao fill(SqlDataReader dr)
        {
            MovimentoNFeCartaCorrecao resultSet = new MovimentoNFeCartaCorrecao();
            resultSet.Ide = dr.toGuid(this.Ide);
            resultSet.Id = dr.toInt(this.Id);
            resultSet.MovimentoNFe__Ide = dr.toGuid(this.MovimentoNFe__Ide);
            resultSet.SequenciaCartaCorrecao = dr.toInt(this.SequenciaCartaCorrecao);
            resultSet.Protocolo = dr.toString(this.Protocolo);
            resultSet.Data = dr.toDateTime(this.Data);
            resultSet.Xml = dr.toString(this.Xml);
            resultSet.XmlRetorno = dr.toString(this.XmlRetorno);
            resultSet.Texto = dr.toString(this.Texto);
            resultSet.DataAlteracao = dr.toDateTime(this.DataAlteracao);
            resultSet.Status = dr.toInt(this.Status);
            return resultSet;
        }

        /// <summary>
        /// No related records are read for this table, so the join variant returns exactly what
        /// fill returns.
        /// </summary>
        public override MovimentoNFeCartaCorrecao fillJoin(SqlDataReader dr)
        {
            var resultSet = fill(dr);
            return resultSet;
        }

        /// <summary>
        /// Stores, for each of the eleven fields, the position getIndex finds for that column in
        /// dr, passing alias along when one is given. fill relies on these values.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            MovimentoNFe__Ide = getIndex(() => MovimentoNFe__Ide, dr, alias);
            SequenciaCartaCorrecao = getIndex(() => SequenciaCartaCorrecao, dr, alias);
            Protocolo = getIndex(() => Protocolo, dr, alias);
            Data = getIndex(() => Data, dr, alias);
            Xml = getIndex(() => Xml, dr, alias);
            XmlRetorno = getIndex(() => XmlRetorno, dr, alias);
            Texto = getIndex(() => Texto, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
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
        /// Select list of all eleven columns, Id included, with alias passed to every get call.
        /// These are the same fields buildIndex looks up, listed in the same order.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + get(() => Ide, alias) + @",
                " + get(() => Id, alias) + @",
                " + get(() => MovimentoNFe__Ide, alias) + @",
                " + get(() => SequenciaCartaCorrecao, alias) + @",
                " + get(() => Protocolo, alias) + @",
                " + get(() => Data, alias) + @",
                " + get(() => Xml, alias) + @",
                " + get(() => XmlRetorno, alias) + @",
                " + get(() => Texto, alias) + @",
                " + get(() => DataAlteracao, alias) + @",
                " + get(() => Status, alias) + @"
                ";
        }
#endregion


        #region Classes Relacionadas
        #endregion


    }
}
