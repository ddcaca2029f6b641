/*
 * Maps rows of the Permissao_Grupo_Operacao table to Permissao_Grupo_Operacao entities and builds
 * the SQL pieces used to insert and update them. As with the other group permission record, the
 * int fields are column ordinals filled by buildIndex and used by fill, so buildIndex must be
 * called on a reader first. buildIndexJoin followed by fillJoin extends this to the related
 * Operacao through a nested OperacaoCoreDR sharing the reader.
 */
using System.Data.SqlClient;
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using System;
using System.Linq.Expressions;

namespace DALCore.DataRecords
{
    public class Permissao_Grupo_OperacaoCoreDR : DataRecord<Permissao_Grupo_Operacao>
    {
        /// <summary>
        /// These fields are ordinals after buildIndex and are also passed to the SQL helpers to
        /// stand for their columns.
        /// </summary>
        public int Ide;
        public int Id;
        public int Grupo__Ide;
        public int Operacao__Codigo;
        public int Data_Alteracao;
        public int Status;

        public override string PK { get { return SqlFilter.equalOnlyField<int>(() => Ide); } }

        /// <summary>
        /// The five parameters cover every column but Id, which is only read. The types pair with
        /// fill's converters: UniqueIdentifier with toGuid, DateTime with toDateTime, and Int with
        /// toInt.
        /// </summary>
        public override SqlParameter[] getParameters (Permissao_Grupo_Operacao obj)
        {
            return new SqlParameter[] {
            SqlDbParameter.create(SqlFilter.get<int>(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Grupo__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Grupo__Ide)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Operacao__Codigo), System.Data.SqlDbType.Int, obj.Operacao__Codigo)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Data_Alteracao), System.Data.SqlDbType.DateTime, obj.Data_Alteracao)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Status), System.Data.SqlDbType.Int, obj.Status)
            };
        }

        /// <summary>
        /// The order and membership here match allInsertValues and getParameters, and adding a
        /// column means extending all three plus allUpdateValues.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField<int>(() => Ide) + @",
                    " + SqlField.onlyField<int>(() => Grupo__Ide) + @",
                    " + SqlField.onlyField<int>(() => Operacao__Codigo) + @",
                    " + SqlField.onlyField<int>(() => Data_Alteracao) + @",
                    " + SqlField.onlyField<int>(() => Status) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get<int>(() => Ide) + @",
                    " + SqlFilter.get<int>(() => Grupo__Ide) + @",
                    " + SqlFilter.get<int>(() => Operacao__Codigo) + @",
                    " + SqlFilter.get<int>(() => Data_Alteracao) + @",
                    " + SqlFilter.get<int>(() => Status) + @"
                    ";
        }

        /// <summary>
        /// The update sets every written column, Ide included, and PK supplies the row filter.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField<int>(() => Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Grupo__Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Operacao__Codigo) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Each field holds its ordinal from buildIndex, and with no prior call every read targets
        /// column 0.
        /// </summary>
        public override  Permissao_Grupo_Operacao fill( SqlDataReader dr  )
        {
            var obj = new Permissao_Grupo_Operacao();

            obj.Ide = dr.toGuid( Ide );
            obj.Id = dr.toInt( Id );
            obj.Grupo__Ide = dr.toGuid( Grupo__Ide );
            obj.Operacao__Codigo = dr.toInt( Operacao__Codigo );
            obj.Data_Alteracao = dr.toDateTime( Data_Alteracao );
            obj.Status = dr.toInt( Status );

            return obj;
        }

        /// <summary>
        /// This depends on buildIndexJoin, since OperacaoDR.fill reads with ordinals set only
        /// there.
        /// </summary>
        public override  Permissao_Grupo_Operacao fillJoin( SqlDataReader dr  )
        {
            var obj = fill( dr );

            obj.Operacao = OperacaoDR.fill( dr );

            return obj;
        }

        public override void buildIndex( SqlDataReader dr, string alias = null )
        {
            Ide = SqlFunction.getIndex<int>( () => Ide, dr, alias );
            Id = SqlFunction.getIndex<int>( () => Id, dr, alias );
            Grupo__Ide = SqlFunction.getIndex<int>( () => Grupo__Ide, dr, alias );
            Operacao__Codigo = SqlFunction.getIndex<int>( () => Operacao__Codigo, dr, alias );
            Data_Alteracao = SqlFunction.getIndex<int>( () => Data_Alteracao, dr, alias );
            Status = SqlFunction.getIndex<int>( () => Status, dr, alias );
        }

        public override void buildIndexJoin( SqlDataReader dr, string alias = null )
        {
            // Only this record's lookups use the alias, and OperacaoDR resolves its columns
            // without one.
            buildIndex( dr, alias );

            OperacaoDR.buildIndex( dr );
        }

        /// <summary>
        /// This holds the Operacao ordinals between buildIndexJoin and fillJoin, so it is tied to
        /// the reader last indexed.
        /// </summary>
        public OperacaoCoreDR OperacaoDR = new OperacaoCoreDR();

        /// <summary>
        /// The select list includes Id, unlike the insert and update lists.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get<int>(() => Ide, alias) + @",
                " + SqlField.get<int>(() => Id, alias) + @",
                " + SqlField.get<int>(() => Grupo__Ide, alias) + @",
                " + SqlField.get<int>(() => Operacao__Codigo, alias) + @",
                " + SqlField.get<int>(() => Data_Alteracao, alias) + @",
                " + SqlField.get<int>(() => Status, alias) + @"
                ";
        }

        public override string TABLE_NAME { get; } = "Permissao_Grupo_Operacao";
        /// <summary>
        /// The table is aliased with the class name for FROM clauses.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Permissao_Grupo_Operacao AS Permissao_Grupo_OperacaoCoreDR";
    }

}
