/*
 * Maps rows of the Produto_Fornecedores table to Produto_Fornecedores entities, and generates the
 * SQL fragments and typed parameters for inserts and updates. The int fields are column ordinals,
 * not values. buildIndex fills them from a SqlDataReader's columns, and fill then reads each
 * column by its ordinal and converts it to the entity's type. buildIndexJoin and fillJoin repeat
 * that pair for the nested Cli_For, Tamanho and Cor records so one joined row yields the entity
 * with those objects attached. Every column appears in the same order in the parameter, insert,
 * update, fill, index and select methods.
 */
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Produto_FornecedoresCoreDR : DataRecord<Produto_Fornecedores>
    {
        public override string TABLE_NAME { get; } = "Produto_Fornecedores";
        public override string TABLE_ALIAS { get; } = "Produto_Fornecedores AS Produto_FornecedoresCoreDR";

        /// <summary>
        /// The nested helpers hold their own ordinals, so each one must be indexed through
        /// buildIndexJoin before fillJoin reads it.
        /// </summary>
        public Cli_ForCoreDR Cli_ForDR = new Cli_ForCoreDR();

        public TamanhoCoreDR TamanhoDR = new TamanhoCoreDR();

        public CorCoreDR CorDR = new CorCoreDR();

        /// <summary>
        /// Each of these ints stores the reader ordinal of the column with the same member name;
        /// they start at 0 and only change when buildIndex runs.
        /// </summary>
        public int Ide;
        public int Produto__Codigo;
        public int Cli_For__Ide;
        public int Cli_For__Codigo;
        public int Codigo_Fornecedor;
        /// <summary>
        /// Holds an ordinal like the others; the column itself is bound as DateTime and read with
        /// toDateTime.
        /// </summary>
        public int Data_Alteracao;
        public int Status;
        public int Caixa_Com;
        /// <summary>
        /// Produto__Tamanho and Produto__Cor carry int values on the entity, while fillJoin also
        /// attaches the full TamanhoObj and CorObj records.
        /// </summary>
        public int Produto__Codigo_Grade;
        public int Produto__Tamanho;
        public int Produto__Cor;
        public int NomeProdutoNoFornecedor;
        public int Produto__Ide;
        public int ProdutoGrade__Ide;

        /// <summary>
        /// Row identity is the single Ide column, which getParameters binds as UniqueIdentifier and
        /// fill reads as a Guid.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Builds all fourteen parameters on every call. The names match the placeholders from
        /// allInsertValues, and the SqlDbType must suit each property: Guid columns as
        /// UniqueIdentifier, Cli_For__Codigo as BigInt, Caixa_Com as Decimal and the text columns
        /// as VarChar.
        /// </summary>
        public override SqlParameter[] getParameters(Produto_Fornecedores obj)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                    SqlDbParameter.create(SqlFilter.get(() => Ide,null), SqlDbType.UniqueIdentifier, obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo,null), SqlDbType.VarChar, obj.Produto__Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => Cli_For__Ide,null), SqlDbType.UniqueIdentifier, obj.Cli_For__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Cli_For__Codigo,null), SqlDbType.BigInt, obj.Cli_For__Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => Codigo_Fornecedor,null), SqlDbType.VarChar, obj.Codigo_Fornecedor),
                    SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao,null), SqlDbType.DateTime, obj.Data_Alteracao),
                    SqlDbParameter.create(SqlFilter.get(() => Status,null), SqlDbType.Int, obj.Status),
                    SqlDbParameter.create(SqlFilter.get(() => Caixa_Com,null), SqlDbType.Decimal, obj.Caixa_Com),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo_Grade,null), SqlDbType.VarChar, obj.Produto__Codigo_Grade),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Tamanho,null), SqlDbType.Int, obj.Produto__Tamanho),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Cor,null), SqlDbType.Int, obj.Produto__Cor),
                    SqlDbParameter.create(SqlFilter.get(() => NomeProdutoNoFornecedor,null), SqlDbType.VarChar, obj.NomeProdutoNoFornecedor),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Ide,null), SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => ProdutoGrade__Ide,null), SqlDbType.UniqueIdentifier, obj.ProdutoGrade__Ide),
            };

            return parameters;
        }

        /// <summary>
        /// Column names without alias, in the same order as allInsertValues, so the nth name lines
        /// up with the nth placeholder in an INSERT.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Produto__Codigo) + @",
                    " + SqlField.onlyField(() => Cli_For__Ide) + @",
                    " + SqlField.onlyField(() => Cli_For__Codigo) + @",
                    " + SqlField.onlyField(() => Codigo_Fornecedor) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Caixa_Com) + @",
                    " + SqlField.onlyField(() => Produto__Codigo_Grade) + @",
                    " + SqlField.onlyField(() => Produto__Tamanho) + @",
                    " + SqlField.onlyField(() => Produto__Cor) + @",
                    " + SqlField.onlyField(() => NomeProdutoNoFornecedor) + @",
                    " + SqlField.onlyField(() => Produto__Ide) + @",
                    " + SqlField.onlyField(() => ProdutoGrade__Ide) + @"
                    ";
        }

        /// <summary>
        /// Emits the same parameter names that getParameters creates, so the values bound there
        /// fill these placeholders one-for-one.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide,null) + @",
                    " + SqlFilter.get(() => Produto__Codigo,null) + @",
                    " + SqlFilter.get(() => Cli_For__Ide,null) + @",
                    " + SqlFilter.get(() => Cli_For__Codigo,null) + @",
                    " + SqlFilter.get(() => Codigo_Fornecedor,null) + @",
                    " + SqlFilter.get(() => Data_Alteracao,null) + @",
                    " + SqlFilter.get(() => Status,null) + @",
                    " + SqlFilter.get(() => Caixa_Com,null) + @",
                    " + SqlFilter.get(() => Produto__Codigo_Grade,null) + @",
                    " + SqlFilter.get(() => Produto__Tamanho,null) + @",
                    " + SqlFilter.get(() => Produto__Cor,null) + @",
                    " + SqlFilter.get(() => NomeProdutoNoFornecedor,null) + @",
                    " + SqlFilter.get(() => Produto__Ide,null) + @",
                    " + SqlFilter.get(() => ProdutoGrade__Ide,null) + @"
                    ";

        }

        /// <summary>
        /// The assignment list covers all fourteen columns, Ide included, and getParameters
        /// supplies every property. The object passed must therefore carry current values for all
        /// columns, not only the changed ones.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Cli_For__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Cli_For__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Codigo_Fornecedor) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Caixa_Com) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Codigo_Grade) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Tamanho) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Cor) + @",
                    " + SqlFilter.equalOnlyField(() => NomeProdutoNoFornecedor) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => ProdutoGrade__Ide) + @"
                    ";
        }

        /// <summary>
        /// Reads each column by the ordinal stored in buildIndex, so a call before buildIndex would
        /// read position 0 for every field.
        /// </summary>
        public override Produto_Fornecedores fill(SqlDataReader dr)
        {
            Produto_Fornecedores obj = new Produto_Fornecedores();

            // Guid columns go through toGuid, and the BigInt Cli_For__Codigo goes through toLong,
            // matching the SqlDbTypes used in getParameters.
            obj.Ide = dr.toGuid(Ide);
            obj.Produto__Codigo = dr.toString(Produto__Codigo);
            obj.Cli_For__Ide = dr.toGuid(Cli_For__Ide);
            obj.Cli_For__Codigo = dr.toLong(Cli_For__Codigo);
            obj.Codigo_Fornecedor = dr.toString(Codigo_Fornecedor);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            obj.Caixa_Com = dr.toDecimal(Caixa_Com);
            obj.Produto__Codigo_Grade = dr.toString(Produto__Codigo_Grade);
            obj.Produto__Tamanho = dr.toInt(Produto__Tamanho);
            obj.Produto__Cor = dr.toInt(Produto__Cor);
            obj.NomeProdutoNoFornecedor = dr.toString(NomeProdutoNoFornecedor);
            obj.Produto__Ide = dr.toGuid(Produto__Ide);
            obj.ProdutoGrade__Ide = dr.toGuid(ProdutoGrade__Ide);

            return obj;
        }

        /// <summary>
        /// Starts from the plain fill of this table's columns, then attaches the supplier, size and
        /// color records read from the same joined row.
        /// </summary>
        public override Produto_Fornecedores fillJoin(SqlDataReader dr)
        {
            Produto_Fornecedores obj = fill(dr);

            // Cli_ForDR reads its own ordinals, so the reader must include that table's columns
            // and buildIndexJoin must have run.
            obj.Cli_For = Cli_ForDR.fill(dr);

            obj.TamanhoObj = TamanhoDR.fill(dr);

            obj.CorObj = CorDR.fill(dr);

            return obj;
        }

        /// <summary>
        /// Each call resolves one column position from the reader, optionally under the given
        /// alias, and stores it in the field of the same name for later fill calls.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias); 
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias); 
            Cli_For__Ide = SqlFunction.getIndex(() => Cli_For__Ide, dr, alias); 
            Cli_For__Codigo = SqlFunction.getIndex(() => Cli_For__Codigo, dr, alias); 
            Codigo_Fornecedor = SqlFunction.getIndex(() => Codigo_Fornecedor, dr, alias); 
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias); 
            Status = SqlFunction.getIndex(() => Status, dr, alias); 
            Caixa_Com = SqlFunction.getIndex(() => Caixa_Com, dr, alias); 
            Produto__Codigo_Grade = SqlFunction.getIndex(() => Produto__Codigo_Grade, dr, alias); 
            Produto__Tamanho = SqlFunction.getIndex(() => Produto__Tamanho, dr, alias); 
            Produto__Cor = SqlFunction.getIndex(() => Produto__Cor, dr, alias); 
            NomeProdutoNoFornecedor = SqlFunction.getIndex(() => NomeProdutoNoFornecedor, dr, alias); 
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias); 
            ProdutoGrade__Ide = SqlFunction.getIndex(() => ProdutoGrade__Ide, dr, alias); 
        }

        /// <summary>
        /// Indexes this record with the caller's alias first, then each nested helper without an
        /// alias, so their columns are looked up by their own default naming.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            Cli_ForDR.buildIndex(dr);

            TamanhoDR.buildIndex(dr);

            CorDR.buildIndex(dr);
        }

        /// <summary>
        /// Lists all fourteen columns, optionally qualified by alias, in the order used by the
        /// other methods, for use in a SELECT.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Produto__Codigo, alias) + @",
                " + SqlField.get(() => Cli_For__Ide, alias) + @",
                " + SqlField.get(() => Cli_For__Codigo, alias) + @",
                " + SqlField.get(() => Codigo_Fornecedor, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Caixa_Com, alias) + @",
                " + SqlField.get(() => Produto__Codigo_Grade, alias) + @",
                " + SqlField.get(() => Produto__Tamanho, alias) + @",
                " + SqlField.get(() => Produto__Cor, alias) + @",
                " + SqlField.get(() => NomeProdutoNoFornecedor, alias) + @",
                " + SqlField.get(() => Produto__Ide, alias) + @",
                " + SqlField.get(() => ProdutoGrade__Ide, alias) + @"
                ";
        }
    }
}
