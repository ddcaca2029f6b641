/*
 * Maps Jardim rows to and from SQL text, typed parameters and entity objects in the same pattern:
 * buildIndex fills the int fields with column ordinals, and fill reads at those ordinals, while
 * the string builders and getParameters describe the written columns. Id is selected, indexed and
 * read, but it never appears in the parameters, the insert text or the update text. Ide, a unique
 * identifier, is the key. For joined queries, buildIndexJoin also resolves ordinals on a nested
 * JazigoCoreDR.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity;


namespace DALCore.DataRecords
{
    public class JardimCoreDR : DALCore.Databases.DataRecord<Jardim>
    {

        /// <summary>
        /// Ordinal of the Ide column; like the other int fields, it is set by buildIndex and is 0
        /// before that.
        /// </summary>
        public int Ide;
        
        public int Id;
        
        public int Codigo;
        
        public int Nome;
        
        public int Ossuario;
        
        public int Data_Alteracao;
        
        public int Status;
        

        /// <summary>
        /// Created with each instance; in this class only buildIndexJoin uses it.
        /// </summary>
        public JazigoCoreDR JazigoDR = new JazigoCoreDR();
        
        public override string PK
        {
            get
            {
                // The key condition is on Ide, not on Codigo or Id.
                return SqlFilter.equalOnlyField(() => Ide);                   
            }
        }


        /// <summary>
        /// Six parameters, one per written column, with Id left out as in allInsert,
        /// allInsertValues and allUpdateValues; a new column must be added to all four.
        /// </summary>
        public override SqlParameter[] getParameters(Jardim obj)
        {
            SqlParameter[] p =
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => Ossuario), SqlDbType.Bit, obj.Ossuario),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
                
             };
            return p;
        }

        public override string TABLE_NAME { get; } = "Jardim";
        /// <summary>
        /// Evaluates to "Jardim AS JardimCoreDR".
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Jardim AS " + typeof(JardimCoreDR).Name;

        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Ossuario) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Ossuario) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Ide is part of the assignment list, so an update also writes the key column.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Ossuario) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        public override Jardim fill(SqlDataReader dr)
        {
            Jardim obj = new Jardim();
            
	        // The ordinals come from buildIndex, which must be called for this reader before fill.
	        obj.Ide = dr.toGuid(Ide);
	        
	        // Id is read from the reader even though no write path includes it.
	        obj.Id = dr.toInt(Id);
	        
	        obj.Codigo = dr.toInt(Codigo);
	        
	        obj.Nome = dr.toString(Nome);
	        
	        obj.Ossuario = dr.toBool(Ossuario);
            
	        obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
	        
	        obj.Status = dr.toInt(Status);
            
            return obj;
        }
        /// <summary>
        /// Only the Jardim columns are filled; nothing is read through JazigoDR into the result.
        /// </summary>
        public override Jardim fillJoin(SqlDataReader dr)
        {
            Jardim obj = fill(dr);
            

            return obj;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            
                Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            
                Id = SqlFunction.getIndex(() => Id, dr, alias);
            
                Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            
                Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            
                Ossuario = SqlFunction.getIndex(() => Ossuario, dr, alias);
            
                Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            
                Status = SqlFunction.getIndex(() => Status, dr, alias);
            
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // The nested record gets the default null alias rather than the alias passed in for
            // Jardim.
            JazigoDR.buildIndex(dr);
            
        }

        /// <summary>
        /// This list includes Id, so selected rows carry that column even though inserts and
        /// updates do not write it.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Ossuario, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
