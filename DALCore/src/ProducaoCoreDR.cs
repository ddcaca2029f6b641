/*
 * Maps the Producao entity to a SQL Server table of the same name, for the shared
 * DataRecord<Producao> base. Each int field names a column and holds a reader index. buildIndex
 * (or buildIndexJoin) must run on a SqlDataReader before fill (or fillJoin) turns each row into an
 * entity. The string builders produce the column lists and filter fragments, and getParameters
 * produces the matching SqlParameters. Adding a column means touching every list below and keeping
 * the same order in allInsert and allInsertValues.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Each int member does two jobs: the lambda () =&gt; this.X gives the helpers the member name
    /// to build column and parameter text, and the value stored in X is the index buildIndex
    /// resolved for that column. Until buildIndex runs, every index is the C# default 0, so fill
    /// would read column 0 for every property.
    /// </summary>
    public class ProducaoCoreDR : DataRecord<Producao>
    {
        public FuncionarioCoreDR FuncionarioDR = new FuncionarioCoreDR();
        /// <summary>
        /// Used only by the join path; its own index fields are filled by buildIndexJoin and read
        /// by fillJoin.
        /// </summary>
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();

        /// <summary>
        /// These 23 fields mirror the Producao properties one for one. The int type is for the
        /// stored reader index, not the column's SQL type, which getParameters and fill choose
        /// separately.
        /// </summary>
        public int Ide;
        public int Sequencia;
        public int Movimento__Ide;
        public int ProdutoProduzido__Codigo;
        public int DataProducao;
        public int DataValidade;
        public int Qtde;
        public int Efetivado;
        public int EfetivadoData;
        public int Efetivado_Por;
        public int EfetivadoPor__Ide;
        public int Ordem;
        public int QtdeEstimada;
        public int QtdeProduzida;
        public int Status;
        public int DataAlteracao;
        /// <summary>
        /// Id is selected by allFields, indexed by buildIndex and read by fill. It is absent from
        /// allInsert, allInsertValues, allUpdateValues and getParameters, so this class never
        /// writes it.
        /// </summary>
        public int Id;
        public int StatusProducao;
        public int Tipo;
        public int MovimentoDesagregado__Ide;
        public int MovimentoSubprodutos__Ide;
        public int MovimentoPerda__Ide;
        public int Produto__Ide;

        /// <summary>
        /// Key filter built from Ide alone, with the same helper allUpdateValues uses for each
        /// assignment, so an update or lookup by key matches one row per Ide.
        /// </summary>
        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField<int>(() => this.Ide);
            }
        }

        /// <summary>
        /// Builds one parameter for each of the 22 written columns, named from the same lambdas as
        /// allInsertValues and allUpdateValues, so every placeholder those strings emit has a value
        /// here. Id has no parameter.
        /// </summary>
        public override SqlParameter[] getParameters(Producao obj)
        {
            // The SqlDbType here must agree with the reader call in fill for the same column. For
            // example, Ide goes out as UniqueIdentifier and comes back through toGuid, Efetivado
            // as Bit and toBool, and Ordem as VarChar and toString.
            SqlParameter[] parameters =
            {
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),            
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Sequencia), System.Data.SqlDbType.Int, obj.Sequencia),            
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Movimento__Ide),  
          
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.ProdutoProduzido__Codigo), System.Data.SqlDbType.VarChar, obj.ProdutoProduzido__Codigo),
          
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.DataProducao), System.Data.SqlDbType.DateTime, obj.DataProducao),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.DataValidade), System.Data.SqlDbType.DateTime, obj.DataValidade),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Qtde), System.Data.SqlDbType.Decimal, obj.Qtde),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Efetivado), System.Data.SqlDbType.Bit, obj.Efetivado),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.EfetivadoData), System.Data.SqlDbType.DateTime, obj.EfetivadoData),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Efetivado_Por), System.Data.SqlDbType.Int, obj.Efetivado_Por),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.EfetivadoPor__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.EfetivadoPor__Ide), 
                 SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Ordem), System.Data.SqlDbType.VarChar, obj.Ordem),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.QtdeEstimada), System.Data.SqlDbType.Decimal, obj.QtdeEstimada),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.QtdeProduzida), System.Data.SqlDbType.Decimal, obj.QtdeProduzida),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Status), System.Data.SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.StatusProducao), System.Data.SqlDbType.Int, obj.StatusProducao),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Tipo), System.Data.SqlDbType.Int, obj.Tipo),

                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.MovimentoDesagregado__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.MovimentoDesagregado__Ide),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.MovimentoSubprodutos__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.MovimentoSubprodutos__Ide),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.MovimentoPerda__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.MovimentoPerda__Ide),
                SqlDbParameter.create(SqlFilter.get<Int32>(() => this.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Produto__Ide)
            };
            return parameters;
        }

        /// <summary>
        /// Column list for an INSERT, 22 names in the order allInsertValues uses for the
        /// placeholders. Reordering one list without the other would put values into the wrong
        /// columns.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField<int>(() => this.Ide) + @",
                    " + SqlField.onlyField<int>(() => this.Sequencia) + @",
                    " + SqlField.onlyField<int>(() => this.Movimento__Ide) + @",
                    " + SqlField.onlyField<int>(() => this.ProdutoProduzido__Codigo) + @",
                    " + SqlField.onlyField<int>(() => this.DataProducao) + @",
                    " + SqlField.onlyField<int>(() => this.DataValidade) + @",
                    " + SqlField.onlyField<int>(() => this.Qtde) + @",
                    " + SqlField.onlyField<int>(() => this.Efetivado) + @",
                    " + SqlField.onlyField<int>(() => this.EfetivadoData) + @",
                    " + SqlField.onlyField<int>(() => this.Efetivado_Por) + @",
                    " + SqlField.onlyField<int>(() => this.EfetivadoPor__Ide) + @",
                    " + SqlField.onlyField<int>(() => this.Ordem) + @",
                    " + SqlField.onlyField<int>(() => this.QtdeEstimada) + @",
                    " + SqlField.onlyField<int>(() => this.QtdeProduzida) + @",
                    " + SqlField.onlyField<int>(() => this.Status) + @",
                    " + SqlField.onlyField<int>(() => this.DataAlteracao) + @",
                    " + SqlField.onlyField<int>(() => this.StatusProducao) + @",
                    " + SqlField.onlyField<int>(() => this.Tipo) + @",
                    " + SqlField.onlyField<int>(() => this.MovimentoDesagregado__Ide) + @",
                    " + SqlField.onlyField<int>(() => this.MovimentoSubprodutos__Ide) + @",
                    " + SqlField.onlyField<int>(() => this.MovimentoPerda__Ide) + @",
                    " + SqlField.onlyField<int>(() => this.Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// Placeholder list paired position by position with allInsert; each name produced here
        /// must also exist in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get<int>(() => this.Ide) + @",
                    " + SqlFilter.get<int>(() => this.Sequencia) + @",
                    " + SqlFilter.get<int>(() => this.Movimento__Ide) + @",
                    " + SqlFilter.get<int>(() => this.ProdutoProduzido__Codigo) + @",
                    " + SqlFilter.get<int>(() => this.DataProducao) + @",
                    " + SqlFilter.get<int>(() => this.DataValidade) + @",
                    " + SqlFilter.get<int>(() => this.Qtde) + @",
                    " + SqlFilter.get<int>(() => this.Efetivado) + @",
                    " + SqlFilter.get<int>(() => this.EfetivadoData) + @",
                    " + SqlFilter.get<int>(() => this.Efetivado_Por) + @",
                    " + SqlFilter.get<int>(() => this.EfetivadoPor__Ide) + @",
                    " + SqlFilter.get<int>(() => this.Ordem) + @",
                    " + SqlFilter.get<int>(() => this.QtdeEstimada) + @",
                    " + SqlFilter.get<int>(() => this.QtdeProduzida) + @",
                    " + SqlFilter.get<int>(() => this.Status) + @",
                    " + SqlFilter.get<int>(() => this.DataAlteracao) + @",
                    " + SqlFilter.get<int>(() => this.StatusProducao) + @",
                    " + SqlFilter.get<int>(() => this.Tipo) + @",
                    " + SqlFilter.get<int>(() => this.MovimentoDesagregado__Ide) + @",
                    " + SqlFilter.get<int>(() => this.MovimentoSubprodutos__Ide) + @",
                    " + SqlFilter.get<int>(() => this.MovimentoPerda__Ide) + @",
                    " + SqlFilter.get<int>(() => this.Produto__Ide) + @"
                    ";
        }

        /// <summary>
        /// SET-clause fragment built with the same helper as PK, covering the same 22 columns as
        /// the insert lists, Ide included.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField<int>(() => this.Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Sequencia) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Movimento__Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.ProdutoProduzido__Codigo) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.DataProducao) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.DataValidade) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Qtde) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Efetivado) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.EfetivadoData) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Efetivado_Por) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.EfetivadoPor__Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Ordem) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.QtdeEstimada) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.QtdeProduzida) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Status) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.StatusProducao) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Tipo) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.MovimentoDesagregado__Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.MovimentoSubprodutos__Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.MovimentoPerda__Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => this.Produto__Ide) + @"
                    ";
        }


        /// <summary>
        /// Builds a fresh entity from the reader's current row, reading each column at the index
        /// buildIndex stored in the field with the same name. Call it only after buildIndex has run
        /// for the same reader.
        /// </summary>
        public override Producao fill(SqlDataReader dr)
        {
            Producao c = new Producao();
                // Read as a Guid, matching the UniqueIdentifier type getParameters sends for this
                // column.
                c.Ide = dr.toGuid(Ide);                
                c.Sequencia = dr.toInt(Sequencia);                
                c.Movimento__Ide = dr.toGuid(Movimento__Ide);                
                
                // Read as text, matching the VarChar parameter type, although the field holding
                // its index is an int like all the others.
                c.ProdutoProduzido__Codigo = dr.toString(ProdutoProduzido__Codigo);
                
                c.DataProducao = dr.toDateTime(DataProducao);                
                c.DataValidade = dr.toDateTime(DataValidade);                
                c.Qtde = dr.toDecimal(Qtde);                
                // Bit column read with toBool, paired with the Bit parameter type.
                c.Efetivado = dr.toBool(Efetivado);                
                c.EfetivadoData = dr.toDateTime(EfetivadoData);                
                c.Efetivado_Por = dr.toInt(Efetivado_Por);                
                c.EfetivadoPor__Ide = dr.toGuid(EfetivadoPor__Ide);
                c.Ordem = dr.toString(Ordem);                
                c.QtdeEstimada = dr.toDecimal(QtdeEstimada);                
                c.QtdeProduzida = dr.toDecimal(QtdeProduzida);                
                c.Status = dr.toInt(Status);                
                c.DataAlteracao = dr.toDateTime(DataAlteracao);                
                // Filled on read even though no insert or update sends it.
                c.Id = dr.toInt(Id);                
                c.StatusProducao = dr.toInt(StatusProducao);                
                c.Tipo = dr.toInt(Tipo);                
                c.MovimentoDesagregado__Ide = dr.toGuid(MovimentoDesagregado__Ide);                
                c.MovimentoSubprodutos__Ide = dr.toGuid(MovimentoSubprodutos__Ide);                
                c.MovimentoPerda__Ide = dr.toGuid(MovimentoPerda__Ide);                
                c.Produto__Ide = dr.toGuid(Produto__Ide);
            return c;
        }

        /// <summary>
        /// Reads the base row with fill, then reads a Produto and its Unidade from the same row
        /// using ProdutoDR's own indices. It depends on buildIndexJoin having run so that all three
        /// sets of indices point into this reader.
        /// </summary>
        public override Producao fillJoin(SqlDataReader dr)
        {
            Producao c = fill(dr);
                // Produto is filled from the same reader row, so the joined query must select
                // Produto's columns where ProdutoDR.buildIndex found them.
                c.Produto = ProdutoDR.fill(dr);
                // Unidade is set only after Produto exists, because it is assigned as a property
                // of the object created on the line above.
                c.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);
            return c;
        }

        /// <summary>
        /// Resolves one index for each of the 23 columns through SqlFunction.getIndex, passing
        /// alias so the lookup can tell this table's columns from joined ones. The results are
        /// stored in the fields that fill and fillJoin read.
        /// </summary>
        override public void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => this.Ide, dr, alias);
            Sequencia = SqlFunction.getIndex<int>(() => this.Sequencia, dr, alias);
            Movimento__Ide = SqlFunction.getIndex<int>(() => this.Movimento__Ide, dr, alias);
            
            ProdutoProduzido__Codigo = SqlFunction.getIndex<int>(() => this.ProdutoProduzido__Codigo, dr, alias);
            
            DataProducao = SqlFunction.getIndex<int>(() => this.DataProducao, dr, alias);
            DataValidade = SqlFunction.getIndex<int>(() => this.DataValidade, dr, alias);
            Qtde = SqlFunction.getIndex<int>(() => this.Qtde, dr, alias);
            Efetivado = SqlFunction.getIndex<int>(() => this.Efetivado, dr, alias);
            EfetivadoData = SqlFunction.getIndex<int>(() => this.EfetivadoData, dr, alias);
            Efetivado_Por = SqlFunction.getIndex<int>(() => this.Efetivado_Por, dr, alias);
            EfetivadoPor__Ide = SqlFunction.getIndex<int>(() => this.EfetivadoPor__Ide, dr, alias);
            Ordem = SqlFunction.getIndex<int>(() => this.Ordem, dr, alias);
            QtdeEstimada = SqlFunction.getIndex<int>(() => this.QtdeEstimada, dr, alias);
            QtdeProduzida = SqlFunction.getIndex<int>(() => this.QtdeProduzida, dr, alias);
            Status = SqlFunction.getIndex<int>(() => this.Status, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => this.DataAlteracao, dr, alias);
            // Id is indexed here because allFields selects it, even though it is never written.
            Id = SqlFunction.getIndex<int>(() => this.Id, dr, alias);
            StatusProducao = SqlFunction.getIndex<int>(() => this.StatusProducao, dr, alias);
            Tipo = SqlFunction.getIndex<int>(() => this.Tipo, dr, alias);
            MovimentoDesagregado__Ide = SqlFunction.getIndex<int>(() => this.MovimentoDesagregado__Ide, dr, alias);
            MovimentoSubprodutos__Ide = SqlFunction.getIndex<int>(() => this.MovimentoSubprodutos__Ide, dr, alias);
            MovimentoPerda__Ide = SqlFunction.getIndex<int>(() => this.MovimentoPerda__Ide, dr, alias);
            Produto__Ide = SqlFunction.getIndex<int>(() => this.Produto__Ide, dr, alias);
        }

        /// <summary>
        /// Order matters: this record's indices first, then Produto's, then the Unidade record
        /// reached through ProdutoDR, matching the order fillJoin reads them.
        /// </summary>
        override public void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
                // No alias is passed to the joined records, so their columns are resolved with
                // alias left null.
                ProdutoDR.buildIndex(dr);
                ProdutoDR.Unidade_VendaDR.buildIndex(dr);
        }

        /// <summary>
        /// SELECT list of all 23 columns, optionally prefixed by alias. Unlike the insert lists it
        /// includes Id, as its seventeenth entry.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get<int>(() => this.Ide, alias) + @",
                " + SqlField.get<int>(() => this.Sequencia, alias) + @",
                " + SqlField.get<int>(() => this.Movimento__Ide, alias) + @",
                " + SqlField.get<int>(() => this.ProdutoProduzido__Codigo, alias) + @",
                " + SqlField.get<int>(() => this.DataProducao, alias) + @",
                " + SqlField.get<int>(() => this.DataValidade, alias) + @",
                " + SqlField.get<int>(() => this.Qtde, alias) + @",
                " + SqlField.get<int>(() => this.Efetivado, alias) + @",
                " + SqlField.get<int>(() => this.EfetivadoData, alias) + @",
                " + SqlField.get<int>(() => this.Efetivado_Por, alias) + @",
                " + SqlField.get<int>(() => this.EfetivadoPor__Ide, alias) + @",
                " + SqlField.get<int>(() => this.Ordem, alias) + @",
                " + SqlField.get<int>(() => this.QtdeEstimada, alias) + @",
                " + SqlField.get<int>(() => this.QtdeProduzida, alias) + @",
                " + SqlField.get<int>(() => this.Status, alias) + @",
                " + SqlField.get<int>(() => this.DataAlteracao, alias) + @",
                " + SqlField.get<int>(() => this.Id, alias) + @",
                " + SqlField.get<int>(() => this.StatusProducao, alias) + @",
                " + SqlField.get<int>(() => this.Tipo, alias) + @",
                " + SqlField.get<int>(() => this.MovimentoDesagregado__Ide, alias) + @",
                " + SqlField.get<int>(() => this.MovimentoSubprodutos__Ide, alias) + @",
                " + SqlField.get<int>(() => this.MovimentoPerda__Ide, alias) + @",
                " + SqlField.get<int>(() => this.Produto__Ide, alias) + @"
                ";
        }

        /// <summary>
        /// Bare table name used where no alias is wanted.
        /// </summary>
        public override string TABLE_NAME
        {
            get;
        } = "Producao";
        /// <summary>
        /// Table reference that aliases Producao as ProducaoCoreDR, giving queries a fixed name for
        /// this table's columns.
        /// </summary>
        public override string TABLE_ALIAS
        {
            get;
        } = "Producao AS ProducaoCoreDR";
    }
}
