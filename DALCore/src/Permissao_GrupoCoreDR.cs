using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util;
using Util.Extensions;
using Entity;

namespace DALCore.DataRecords
{
    /* Permissao_GrupoCoreDR
     * Data Record class for inserting, removing, and updating into database.
     * Inherits from DataRecord.
     * Introduces TABLE_NAME and TABLE_ALIAS needed for queries.
     * Introduces fields and relative index, when querying from database.
     * Ideal for reuse.
     */
    public class Permissao_GrupoCoreDR : DataRecord<Permissao_Grupo>
    {
        // Table's full name including schema.
        public override string TABLE_NAME { get; } = "Permissao_Grupo";

        // Table's full name including schema and alias for query.
        public override string TABLE_ALIAS { get; } = "Permissao_Grupo AS Permissao_GrupoCoreDR";

        // Fields: comented below is the field's description on database.
        public int Ide;  //uniqueidentifier  //Ide do Grupo de Permissao
        /// <summary>
        /// As in the other records, these ints are reader column positions set by buildIndex, not
        /// the stored values.
        /// </summary>
        public int Id;  //int  //Id do Grupo de Permissao
        public int Codigo;  //int  //Codigo do Grupo de Permissao
        /// <summary>
        /// Nome holds the position of a varchar column; the text itself goes into the entity's
        /// Nome.
        /// </summary>
        public int Nome;  //varchar  //Nome do Grupo de Permissao
        /// <summary>
        /// Superusuario, Acessa_Todas_Filiais and Padrao point at bit columns that fill reads as
        /// booleans.
        /// </summary>
        public int Superusuario;  //bit  //Se o grupo eh superusuario
        public int Acessa_Todas_Filiais;  //bit  //Se o grupo acessa todas as filiais
        public int Padrao;  //bit  //Se eh um grupo padrao do sistema
        public int Data_Alteracao;  //datetime  //Data de Alteracao
        public int Status;  //int  //Status do Regsitro

        /// <summary>
        /// Created with every instance, yet no method here uses it; fillJoin and buildIndexJoin do
        /// no join work with it.
        /// </summary>
        public Permissao_Grupo_FilialCoreDR PermissaoGrupoFilialDR = new Permissao_Grupo_FilialCoreDR();

        // Primary key build by index, when querying from database.
        public override String PK { get => SqlFilter.equalOnlyField(() => Ide); }

        /* Although it's possible to reuse getParameters, it also can be set as you need it.
         */
        public override SqlParameter[] getParameters(Permissao_Grupo obj)
        {

            // Id is not sent, so the database's value is never overwritten by inserts or updates;
            // the three flags go as Bit and Nome as VarChar.
            SqlParameter[] prm = new SqlParameter[] {
                         SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                         SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                         SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                         SqlDbParameter.create(SqlFilter.get(() => Superusuario), SqlDbType.Bit, obj.Superusuario),
                         SqlDbParameter.create(SqlFilter.get(() => Acessa_Todas_Filiais), SqlDbType.Bit, obj.Acessa_Todas_Filiais),
                         SqlDbParameter.create(SqlFilter.get(() => Padrao), SqlDbType.Bit, obj.Padrao),
                         SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                         SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };

            // Every name here must match a placeholder from allInsertValues or allUpdateValues,
            // since both are built by the same SqlFilter.get on the same fields.
            return prm;
        }

        /* Fields for sql insert query.
         * Although it's possible not to use some fields for inserting, it also can be set as you need it.
         */
        public override String allInsert()
        {
            // This column list and allInsertValues must stay the same length and order, since the
            // insert pairs them by position.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Superusuario) + @",
                    " + SqlField.onlyField(() => Acessa_Todas_Filiais) + @",
                    " + SqlField.onlyField(() => Padrao) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        /* Values for sql insert query.
         * Although it's possible not to use some values for inserting, it also can be set as you need it.
         */
        public override String allInsertValues()
        {
            // Adding a column here needs a matching entry in getParameters, or the statement
            // refers to a parameter that is never supplied.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Superusuario) + @",
                    " + SqlFilter.get(() => Acessa_Todas_Filiais) + @",
                    " + SqlFilter.get(() => Padrao) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        /* Values for sql update query.
         * Although it's possible not to use some values for updating, it also can be set as you need it.
         */
        public override String allUpdateValues()
        {
            // Ide is among the assigned columns, so an update rewrites the key with the value from
            // the supplied object.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Superusuario) + @",
                    " + SqlFilter.equalOnlyField(() => Acessa_Todas_Filiais) + @",
                    " + SqlFilter.equalOnlyField(() => Padrao) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /* Fill entity with objects from database query.
         */
        public override Permissao_Grupo fill(SqlDataReader dr)
        {
            // fill needs buildIndex to have run for this reader first; otherwise every position is
            // still its default.
            Permissao_Grupo obj = new Permissao_Grupo();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toInt(Codigo);
            // Nome is read through toString and the three flags through toBool, matching their
            // varchar and bit column types.
            obj.Nome = dr.toString(Nome);
            obj.Superusuario = dr.toBool(Superusuario);
            obj.Acessa_Todas_Filiais = dr.toBool(Acessa_Todas_Filiais);
            obj.Padrao = dr.toBool(Padrao);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);

            return obj;
        }

        /* Fill entity that contains joins with objects from database query.
         */
        public override Permissao_Grupo fillJoin(SqlDataReader dr)
        {
            // Permissao_Grupo has no joined data filled here, so a join fill returns the same
            // object as a plain fill.
            Permissao_Grupo obj = fill(dr);

            return obj;
        }

        /* Populate fields' index from reader, when querying from database.
         */
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // Positions are looked up once per query and reused for each row; passing an alias
            // finds columns selected with that alias.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Superusuario = SqlFunction.getIndex(() => Superusuario, dr, alias);
            Acessa_Todas_Filiais = SqlFunction.getIndex(() => Acessa_Todas_Filiais, dr, alias);
            Padrao = SqlFunction.getIndex(() => Padrao, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /* Populate fields' index from reader, when querying one entity with join.
         * For specific case, when querying and filling object.
         */
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // The join index adds no columns of its own and only repeats the plain index.
            buildIndex(dr, alias);
        }

        /* Fields with alias when querying from database.
         */
        public override String allFields(String alias = null)
        {
            // Id is selected but never inserted or updated, so read results hold the
            // database-assigned value; the alias must match the one given to buildIndex.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Superusuario, alias) + @",
                " + SqlField.get(() => Acessa_Todas_Filiais, alias) + @",
                " + SqlField.get(() => Padrao, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
