/*
 * Maps rows of the Foto table to Entity.Foto objects for the data layer. Each int field stands for
 * one column. After buildIndex runs, the field holds the position that SqlFunction.getIndex
 * reported for that column in a SqlDataReader, and fill reads a row through those positions. The
 * other overrides build the select, insert and update SQL fragments and the parameters from the
 * same ten fields, each handed to a helper through a lambda. A reader must go through buildIndex
 * (or buildIndexJoin) before fill or fillJoin is called on it.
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
	public class FotoCoreDR : DataRecord<Entity.Foto>
	{
        /// <summary>
        /// Every field here is 0 until buildIndex assigns it, so calling fill first would read all
        /// ten properties from the same position.
        /// </summary>
        public int Ide;
        public int RelacionadoIde;
        public int Imagem;
        public int DataAlteracao;
        public int Status;
        public int Principal;
        public int FotoUrl;
        public int Tabela__Ide;
        public int Tabela;
        public int IdNuvemShop;


        /// <summary>
        /// The primary key condition, built from Ide alone.
        /// </summary>
        public override string PK
        {
            get { return SqlFilter.equalOnlyField(() => Ide); }
        }
        
        /// <summary>
        /// Creates one parameter per column, named by SqlFilter.get on the same field that
        /// allInsertValues and allUpdateValues use. The SqlDbType chosen here matches the reader
        /// method in fill; for example, Imagem is VarBinary here and is read with toByteArray
        /// there. A new column needs an entry here as well as in the string lists.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.Foto obj)
        {
            SqlParameter[] prams = {
SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
SqlDbParameter.create(SqlFilter.get(() => RelacionadoIde), SqlDbType.UniqueIdentifier, obj.RelacionadoIde),
SqlDbParameter.create(SqlFilter.get(() => Imagem), SqlDbType.VarBinary, obj.Imagem),
SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
SqlDbParameter.create(SqlFilter.get(() => Principal), SqlDbType.Bit, obj.Principal),
SqlDbParameter.create(SqlFilter.get(() => FotoUrl), SqlDbType.VarChar, obj.FotoUrl),
SqlDbParameter.create(SqlFilter.get(() => Tabela__Ide), SqlDbType.UniqueIdentifier, obj.Tabela__Ide),
SqlDbParameter.create(SqlFilter.get(() => Tabela), SqlDbType.Int, obj.Tabela),
SqlDbParameter.create(SqlFilter.get(() => IdNuvemShop), SqlDbType.Int, obj.IdNuvemShop),
};
            return prams;
        }
        /// <summary>
        /// Select list of all ten columns, with the optional alias passed through to SqlField.get
        /// for every column.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => RelacionadoIde, alias) + @",
                " + SqlField.get(() => Imagem, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Principal, alias) + @",
                " + SqlField.get(() => FotoUrl, alias) + @",
                " + SqlField.get(() => Tabela__Ide, alias) + @",
                " + SqlField.get(() => Tabela, alias) + @",
                " + SqlField.get(() => IdNuvemShop, alias) + @"
                ";
        }

        /// <summary>
        /// Column list for an insert, in the same order as allInsertValues. If the two are paired
        /// positionally in an INSERT, adding or moving a column in one without the other misassigns
        /// values.
        /// </summary>
        public override string allInsert()
        {	return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => RelacionadoIde) + @",
                    " + SqlField.onlyField(() => Imagem) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Principal) + @",
                    " + SqlField.onlyField(() => FotoUrl) + @",
                    " + SqlField.onlyField(() => Tabela__Ide) + @",
                    " + SqlField.onlyField(() => Tabela) + @",
                    " + SqlField.onlyField(() => IdNuvemShop) + @"
                    "; 
        }
        
        public override string allInsertValues()
        {	return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => RelacionadoIde) + @",
                    " + SqlFilter.get(() => Imagem) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Principal) + @",
                    " + SqlFilter.get(() => FotoUrl) + @",
                    " + SqlFilter.get(() => Tabela__Ide) + @",
                    " + SqlFilter.get(() => Tabela) + @",
                    " + SqlFilter.get(() => IdNuvemShop) + @"
                    "; 
        }
        
        /// <summary>
        /// Assignment list for an update, with one equalOnlyField entry per column, Ide included.
        /// </summary>
        public override string allUpdateValues()
        {	return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => RelacionadoIde) + @",
                    " + SqlFilter.equalOnlyField(() => Imagem) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Principal) + @",
                    " + SqlFilter.equalOnlyField(() => FotoUrl) + @",
                    " + SqlFilter.equalOnlyField(() => Tabela__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Tabela) + @",
                    " + SqlFilter.equalOnlyField(() => IdNuvemShop) + @"
                    "; 
            
        }
        /// <summary>
        /// Looks up each column in the reader once and stores the result in the matching field. For
        /// example, if getIndex reports 4 for Status, fill later calls dr.toInt(4) for that
        /// property. A new column needs a line here and in fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            RelacionadoIde = SqlFunction.getIndex(() => RelacionadoIde, dr, alias);
            Imagem = SqlFunction.getIndex(() => Imagem, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Principal = SqlFunction.getIndex(() => Principal, dr, alias);
            FotoUrl = SqlFunction.getIndex(() => FotoUrl, dr, alias);
            Tabela__Ide = SqlFunction.getIndex(() => Tabela__Ide, dr, alias);
            Tabela = SqlFunction.getIndex(() => Tabela, dr, alias);
            IdNuvemShop = SqlFunction.getIndex(() => IdNuvemShop, dr, alias);
        }

        /// <summary>
        /// Joined reads have no extra columns for this record, so they use the same lookups as
        /// buildIndex with the given alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }
        /// <summary>
        /// Builds a new Entity.Foto from the current row and converts each column by its SQL type:
        /// UniqueIdentifier uses toGuid, Bit uses toBool and VarBinary uses toByteArray.
        /// </summary>
        public override Entity.Foto fill(SqlDataReader dr)
        {
            Entity.Foto obj = new Entity.Foto();
            obj.Ide = dr.toGuid(Ide);
            obj.RelacionadoIde = dr.toGuid(RelacionadoIde);
            obj.Imagem = dr.toByteArray(Imagem);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            obj.Principal = dr.toBool(Principal);
            obj.FotoUrl = dr.toString(FotoUrl);
            obj.Tabela__Ide = dr.toGuid(Tabela__Ide);
            obj.Tabela = dr.toInt(Tabela);
            obj.IdNuvemShop = dr.toInt(IdNuvemShop);
            return obj;
        }

        /// <summary>
        /// Returns exactly what fill returns; no joined data is added.
        /// </summary>
        public override Entity.Foto fillJoin(SqlDataReader dr)
        {
            Entity.Foto obj = fill(dr);
            
            return obj;
        }

        /// <summary>
        /// TABLE_ALIAS gives the table the class name as its SQL alias.
        /// </summary>
        public override string TABLE_NAME {get;} = "Foto";
        public override string TABLE_ALIAS {get;} = "Foto AS FotoCoreDR";
	}
}
