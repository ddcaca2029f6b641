/*
 * Maps rows of the FuncionarioFuncao table to FuncionarioFuncao entities and back by overriding
 * the DataRecord hooks. Each public int field does two jobs: buildIndex stores a reader column
 * position in it, and the same field is passed as a lambda to the SqlField, SqlFilter and
 * SqlFunction helpers that build column names and parameter placeholders. A read runs buildIndex
 * on the reader, with the alias given to allFields, before fill is called for each row. Writes
 * pair getParameters with allInsert, allInsertValues or allUpdateValues, all built from the same
 * fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{	
    public class FuncionarioFuncaoCoreDR : DataRecord<FuncionarioFuncao>
    {
        public override string TABLE_NAME { get; } = "FuncionarioFuncao";
        /// <summary>
        /// Pairs the table with the alias FuncionarioFuncaoCoreDR, the class's own name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "FuncionarioFuncao AS FuncionarioFuncaoCoreDR";

	/// <summary>
	/// Column positions set by buildIndex; they stay 0 until it runs, so calling fill first would
	/// read column 0 for every property.
	/// </summary>
	public int Ide;
		/// <summary>
		/// Id is selected and read by fill, but getParameters, allInsert and allUpdateValues leave
		/// it out, so it is never written.
		/// </summary>
		public int Id;
		public int Codigo;
		public int Nome;
		public int CnpjSindicato;
		public int DataAlteracao;
		public int Status;
		public int CodigoCbo;
		
	
		/// <summary>
		/// A row is identified by Ide alone.
		/// </summary>
		public override string PK => SqlFilter.equalOnlyField(() => Ide);
		

		// Acoes de CRUD
		
		public override SqlParameter[] getParameters(FuncionarioFuncao obj)
		{
			// Parameter names come from SqlFilter.get on each field, the same call that writes the
			// placeholders in allInsertValues and allUpdateValues, so names and placeholders
			// match; each SqlDbType must suit the entity value, e.g. UniqueIdentifier for Ide and
			// VarChar for CodigoCbo.
			SqlParameter[] parameters = {
				
				SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
				SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
				SqlDbParameter.create(SqlFilter.get(() => CnpjSindicato), SqlDbType.VarChar, obj.CnpjSindicato),
				SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
				SqlDbParameter.create(SqlFilter.get(() => CodigoCbo), SqlDbType.VarChar, obj.CodigoCbo)
			};
			return parameters;
		}
		
		/// <summary>
		/// Column list for an insert; its order must match allInsertValues entry for entry, or
		/// values land in the wrong columns, and the last entry carries no comma.
		/// </summary>
		public override string allInsert() => @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => CnpjSindicato) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => CodigoCbo) + @"
                    ";

		public override string allInsertValues() => @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => CnpjSindicato) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => CodigoCbo) + @"
                    ";
		 
		/// <summary>
		/// Assignment list for an update, seven entries including Ide; Id is not among them.
		/// </summary>
		public override string allUpdateValues() => @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => CnpjSindicato) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => CodigoCbo) + @"
                    ";

		
         /// <summary>
         /// Each reader call uses the position stored by buildIndex, so the reader must have the
         /// same column layout as the one buildIndex ran against.
         /// </summary>
         public override FuncionarioFuncao fill(SqlDataReader dr)
		{
			var obj = new FuncionarioFuncao();
			obj.Ide = dr.toGuid(Ide);
			obj.Id = dr.toInt(Id);
			obj.Codigo = dr.toInt(Codigo);
			obj.Nome = dr.toString(Nome);
			obj.CnpjSindicato = dr.toString(CnpjSindicato);
			obj.DataAlteracao = dr.toDateTime(DataAlteracao);
			obj.Status = dr.toInt(Status);
			obj.CodigoCbo = dr.toString(CodigoCbo);
			
			return obj;
		}
		
		/// <summary>
		/// No joined tables are read, so a join read yields the same object as fill.
		/// </summary>
		public override FuncionarioFuncao fillJoin(SqlDataReader dr)
		{
			FuncionarioFuncao obj = fill(dr);
			
			return obj;
		}
		
		/// <summary>
		/// Looks up each column's position in dr, passing alias through to getIndex; it must run
		/// before fill on that reader.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			Ide = SqlFunction.getIndex( () => Ide, dr, alias  );
			Id = SqlFunction.getIndex( () => Id, dr, alias  );
			Codigo = SqlFunction.getIndex( () => Codigo, dr, alias  );
			Nome = SqlFunction.getIndex( () => Nome, dr, alias  );
			CnpjSindicato = SqlFunction.getIndex( () => CnpjSindicato, dr, alias  );
			DataAlteracao = SqlFunction.getIndex( () => DataAlteracao, dr, alias  );
			Status = SqlFunction.getIndex( () => Status, dr, alias  );
			CodigoCbo = SqlFunction.getIndex( () => CodigoCbo, dr, alias  );
		}
		
		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
		{
			buildIndex(dr, alias);
		}
		
		/// <summary>
		/// Select list with alias forwarded to each SqlField.get; it includes Id, unlike the insert
		/// list, so fill can read it, and holds the same eight columns buildIndex looks up.
		/// </summary>
		public override string allFields(string alias = null)
		{
			return @"
                " + SqlField.get( () => Ide, alias ) + @",
                " + SqlField.get( () => Id, alias ) + @",
                " + SqlField.get( () => Codigo, alias ) + @",
                " + SqlField.get( () => Nome, alias ) + @",
                " + SqlField.get( () => CnpjSindicato, alias ) + @",
                " + SqlField.get( () => DataAlteracao, alias ) + @",
                " + SqlField.get( () => Status, alias ) + @",
                " + SqlField.get( () => CodigoCbo, alias ) + @"

                ";
		}		
	}
}
