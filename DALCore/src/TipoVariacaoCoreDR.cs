/*
 * Maps rows of the TipoVariacao table to Entity.TipoVariacao objects, following the same pattern
 * as FotoCoreDR with five columns. Each int field holds a column position that buildIndex looks up
 * in a SqlDataReader and that fill uses to read a row, so buildIndex must run on a reader before
 * fill. The remaining members derive the select, insert and update SQL fragments and the
 * parameters from the same fields.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using Util;
using Util.Extensions;

namespace DALCore.DataRecords
{
	public class TipoVariacaoCoreDR : DataRecord<Entity.TipoVariacao>
	{
        /// <summary>
        /// The five fields stay 0 until buildIndex assigns them.
        /// </summary>
        public int Ide;
        public int Codigo;
        public int Nome;
        public int DataAlteracao;
        public int Status;


        public override string PK
        {
            get { return SqlFilter.equalOnlyField(() => Ide); }
        }
        
        /// <summary>
        /// Codigo and Status are sent as Int and Nome as VarChar. These types must agree with toInt
        /// and toString in fill.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.TipoVariacao obj)
        {
            SqlParameter[] prams = {
SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
};
            return prams;
        }
        /// <summary>
        /// Insert column list in the same order as allInsertValues. The two lists must stay paired
        /// when a column is added.
        /// </summary>
        public override string allInsert()
        {	return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    "; 
        }
        
        public override string allInsertValues()
        {	return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    "; 
        }
        
        /// <summary>
        /// Every column, Ide included, appears as an assignment.
        /// </summary>
        public override string allUpdateValues()
        {	return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    "; 
            
        }
        /// <summary>
        /// Creates a new entity per row from the positions set by buildIndex. For example, if Nome
        /// was found at position 2, it is read with dr.toString(2).
        /// </summary>
        public override Entity.TipoVariacao fill(SqlDataReader dr)
        {
            Entity.TipoVariacao obj = new Entity.TipoVariacao();
            obj.Ide = dr.toGuid(Ide);
            obj.Codigo = dr.toInt(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }

        /// <summary>
        /// Adds nothing beyond what fill returns.
        /// </summary>
        public override Entity.TipoVariacao fillJoin(SqlDataReader dr)
        {
            Entity.TipoVariacao obj = fill(dr);
            
            return obj;
        }
        
        /// <summary>
        /// Makes one lookup per column and stores each in its own field, passing the alias to every
        /// lookup.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Uses the same lookups as buildIndex, since there are no joined columns to index.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of the five columns, each passed through SqlField.get with the optional
        /// alias.
        /// </summary>
        public override  string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }

        /// <summary>
        /// TABLE_NAME is the plain table name; TABLE_ALIAS adds the class name as the SQL alias.
        /// </summary>
        public override string TABLE_NAME {get;} = "TipoVariacao";
        public override string TABLE_ALIAS {get;} = "TipoVariacao AS TipoVariacaoCoreDR";
	}
}
