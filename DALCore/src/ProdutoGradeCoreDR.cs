/*
 * Maps the ProdutoGrade entity to its SQL table in both directions: it builds parameter arrays and
 * the column, value and SET lists for insert, update and select text, and it turns reader rows
 * back into entities. The int fields do double duty. Their names, passed through lambdas to the
 * SqlField, SqlFilter and SqlFunction helpers, identify the columns. Their values hold each
 * column's ordinal in the current SqlDataReader. So buildIndex, or buildIndexJoin, must run on a
 * reader before fill, or fillJoin, reads rows from it, and the join variants also drive the
 * Tamanho and Cor records.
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
    public class ProdutoGradeCoreDR : DataRecord<ProdutoGrade>
    {
        /// <summary>
        /// Each of these fields starts at zero and holds a real column ordinal only after
        /// buildIndex; before that, fill would read every value from column 0.
        /// </summary>
        public int Id;
        public int Ide;
        public int Produto__Codigo;
        public int Tamanho__Codigo;
        public int Cor__Codigo;
        public int Codigo;
        public int AlteracaoData;
        public int AlteracaoFuncionario;
        public int AlteracaoFuncionario__Ide;
        public int Status;
        public int Produto__Ide;
        public int CodigoEan;
        public Estoque_AtualCoreDR Estoque_AtualDR;

        // Chave de negócio!
        public override string PK { get { return SqlFilter.equalOnlyField(() => Ide); } }

        /// <summary>
        /// Builds one parameter per mapped field, named through SqlFilter.get, with its SQL type
        /// and the entity's value. Id is included here even though the insert and update lists
        /// below leave it out.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoGrade obj)
        {
            var param = new SqlParameter[] {
                SqlDbParameter.create(SqlFilter.get(() => Id), SqlDbType.Int, obj.Id),
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo), SqlDbType.VarChar, obj.Produto__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Tamanho__Codigo), SqlDbType.Int, obj.Tamanho__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Cor__Codigo), SqlDbType.Int, obj.Cor__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.VarChar, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => AlteracaoData), SqlDbType.DateTime, obj.AlteracaoData),
                SqlDbParameter.create(SqlFilter.get(() => AlteracaoFuncionario), SqlDbType.Int, obj.AlteracaoFuncionario),
                SqlDbParameter.create(SqlFilter.get(() => AlteracaoFuncionario__Ide), SqlDbType.UniqueIdentifier, obj.AlteracaoFuncionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                SqlDbParameter.create(SqlFilter.get(() => CodigoEan), SqlDbType.VarChar, obj.CodigoEan)
            };

            return param;
        }

        #region Métodos SQL -> Persistência de entidade 
        /// <summary>
        /// Método que retorna uma instrução SQL com todos os campos da tabela no Insert.
        /// </summary>
        public override string allInsert()
        {
            // Column list for the insert; Id is not written. The order here must match
            // allInsertValues position by position, or values land in the wrong columns.
            return
                    @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Produto__Codigo) + @",
                    " + SqlField.onlyField(() => Tamanho__Codigo) + @",
                    " + SqlField.onlyField(() => Cor__Codigo) + @",
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => AlteracaoData) + @",
                    " + SqlField.onlyField(() => AlteracaoFuncionario) + @",
                    " + SqlField.onlyField(() => AlteracaoFuncionario__Ide) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Produto__Ide) + @",
                    " + SqlField.onlyField(() => CodigoEan) + @"
                    ";
        }

        /// <summary>
        /// Método que retorna uma instrução SQL com todos os campos da tabela no Values.
        /// </summary>
        public override string allInsertValues()
        {
            // The same eleven fields in the same order as allInsert, each rendered by
            // SqlFilter.get, the same call that names the parameters in getParameters, so each
            // placeholder lines up with a parameter. Adding a column means editing allInsert, this
            // list, allUpdateValues, getParameters, fill, buildIndex and allFields together.
            return
                    @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Produto__Codigo) + @",
                    " + SqlFilter.get(() => Tamanho__Codigo) + @",
                    " + SqlFilter.get(() => Cor__Codigo) + @",
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => AlteracaoData) + @",
                    " + SqlFilter.get(() => AlteracaoFuncionario) + @",
                    " + SqlFilter.get(() => AlteracaoFuncionario__Ide) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Produto__Ide) + @",
                    " + SqlFilter.get(() => CodigoEan) + @"
                    ";
        }

        /// <summary>
        /// Método que retorna uma instrução SQL com todos os campos da tabela no Update.
        /// </summary>
        public override string allUpdateValues()
        {
            // Assignment list for the update, built with the same equalOnlyField call that PK
            // uses, so Ide appears both here and in the key expression; Id is never assigned.
            return
                    @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Tamanho__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Cor__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => AlteracaoData) + @",
                    " + SqlFilter.equalOnlyField(() => AlteracaoFuncionario) + @",
                    " + SqlFilter.equalOnlyField(() => AlteracaoFuncionario__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => CodigoEan) + @"
                    ";
        }


        /// <summary>
        /// Método que preenche um DataRecord com os dados inseridos em um SqlDataReader.
        /// </summary>
        /// <param name="dr">SqlDataReader.</param>
        /// <returns>Uma Entidade com os valores do SqlDataReader.</returns>
        public override ProdutoGrade fill(SqlDataReader dr)
        {
            // Reads each column at the ordinal stored by buildIndex. The reader extension chosen
            // per field must fit the column's type; for example, Produto__Codigo is read as a
            // string, matching its VarChar parameter.
            ProdutoGrade _ProdutoGrade = new ProdutoGrade();
            _ProdutoGrade.Id = dr.toInt(Id);
            _ProdutoGrade.Ide = dr.toGuid(Ide);
            _ProdutoGrade.Produto__Codigo = dr.toString(Produto__Codigo);
            _ProdutoGrade.Tamanho__Codigo = dr.toInt(Tamanho__Codigo);
            _ProdutoGrade.Cor__Codigo = dr.toInt(Cor__Codigo);
            _ProdutoGrade.Codigo = dr.toString(Codigo);
            _ProdutoGrade.AlteracaoData = dr.toDateTime(AlteracaoData);
            _ProdutoGrade.AlteracaoFuncionario = dr.toInt(AlteracaoFuncionario);
            _ProdutoGrade.AlteracaoFuncionario__Ide = dr.toGuid(AlteracaoFuncionario__Ide);
            _ProdutoGrade.Status = dr.toInt(Status);
            _ProdutoGrade.Produto__Ide = dr.toGuid(Produto__Ide);
            _ProdutoGrade.CodigoEan = dr.toString(CodigoEan);
            return _ProdutoGrade;

        }

        public override ProdutoGrade fillJoin(SqlDataReader dr)
        {
            // Relies on buildIndexJoin having run, because TamanhoDR and CorDR read the same
            // reader row at their own stored ordinals. The base entity is filled first and the
            // related objects are then attached to it.
            ProdutoGrade _ProdutoGrade = fill(dr);
            _ProdutoGrade.Tamanho = TamanhoDR.fill(dr);
            _ProdutoGrade.Cor = CorDR.fill(dr);

            return _ProdutoGrade;

        }

        /// <summary>
        /// Método que busca todas as propriedades dos índices de campos válidos da tabela baseado em um SqlDataReader.
        /// </summary>
        /// <param name="dr">SqlDataReader que possui índices de campos válidos.</param>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The same optional alias is handed to every lookup, so the ordinals are found under
            // the same prefix that allFields applies when given that alias.
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias);
            Tamanho__Codigo = SqlFunction.getIndex(() => Tamanho__Codigo, dr, alias);
            Cor__Codigo = SqlFunction.getIndex(() => Cor__Codigo, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            AlteracaoData = SqlFunction.getIndex(() => AlteracaoData, dr, alias);
            AlteracaoFuncionario = SqlFunction.getIndex(() => AlteracaoFuncionario, dr, alias);
            AlteracaoFuncionario__Ide = SqlFunction.getIndex(() => AlteracaoFuncionario__Ide, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
            CodigoEan = SqlFunction.getIndex(() => CodigoEan, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // This record's own columns are indexed with the alias, while TamanhoDR and CorDR are
            // indexed with no alias argument.
            buildIndex(dr, alias);
            TamanhoDR.buildIndex(dr);
            CorDR.buildIndex(dr);
        }

        public override string allFields(string alias = null)
        {
            // Select list covering the same twelve fields that buildIndex looks up, including Id,
            // each rendered by SqlField.get with the given alias.
            return
                @"
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Produto__Codigo, alias) + @",
                " + SqlField.get(() => Tamanho__Codigo, alias) + @",
                " + SqlField.get(() => Cor__Codigo, alias) + @",
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => AlteracaoData, alias) + @",
                " + SqlField.get(() => AlteracaoFuncionario, alias) + @",
                " + SqlField.get(() => AlteracaoFuncionario__Ide, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Produto__Ide, alias) + @",
                " + SqlField.get(() => CodigoEan, alias) + @"
                ";
        }
        #endregion

        public override string TABLE_NAME { get; } = "ProdutoGrade";
        /// <summary>
        /// Names the table with the class name as its alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ProdutoGrade AS ProdutoGradeCoreDR";
        /// <summary>
        /// Each instance owns its Tamanho and Cor records, so their ordinals are kept alongside
        /// this record's and reused for every row of the same reader.
        /// </summary>
        public TamanhoCoreDR TamanhoDR = new TamanhoCoreDR();
        public CorCoreDR CorDR = new CorCoreDR();
    }
}
