/*
 * Builds RelModeloP7 rows from a reader whose columns come from several joined tables, using only
 * the buildIndexJoin/fillJoin pair. buildIndexJoin stores some indexes on nested records
 * (ProdutoDR, its Unidade_VendaDR and ClasseImpostoDR) and others on this record's own int fields.
 * fillJoin reads each index back from the place it was stored. The two must therefore run in that
 * order on the same reader and be changed together when a column is added.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using Util;
using Util.Extensions;
using System;
using System.Data.SqlClient;

namespace DAL.DataRecords.Reports
{
    public class RelModeloP7DR : DataRecord<RelModeloP7>
    {
        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allInsert()
        {
            throw new NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }

        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every lookup passes the alias. The column name comes from the member named in each
        /// lambda, and the resulting index is stored on the object that owns that member.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.Ide = SqlFunction.getIndex(() => ProdutoDR.Ide, dr, alias);
            ProdutoDR.Codigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            ProdutoDR.Codigo_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Ordenacao, dr, alias);
            ProdutoDR.Codigo_Fabricante1 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante1, dr, alias);
            ProdutoDR.Codigo_Fabricante1_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante1_Ordenacao, dr, alias);
            ProdutoDR.Codigo_Fabricante2 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante2, dr, alias);
            ProdutoDR.Codigo_Fabricante2_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante2_Ordenacao, dr, alias);
            ProdutoDR.Codigo_EAN = SqlFunction.getIndex(() => ProdutoDR.Codigo_EAN, dr, alias);
            ProdutoDR.Codigo_EAN_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_EAN_Ordenacao, dr, alias);
            ProdutoDR.Tipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
            ProdutoDR.Fabricado = SqlFunction.getIndex(() => ProdutoDR.Fabricado, dr, alias);
            // Produto__Codigo_Grade and Valor_Unit are this record's fields, but their indexes are
            // looked up under Estoque_AtualDR's and Produto_PrecoDR.Preco's member names. The
            // query must expose columns matching those names.
            Produto__Codigo_Grade = SqlFunction.getIndex(() => Estoque_AtualDR.Produto__Codigo_Grade, dr, alias);
            Valor_Unit = SqlFunction.getIndex(() => Produto_PrecoDR.Preco, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            ProdutoDR.Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            ProdutoDR.Unidade_VendaDR.Unidade = SqlFunction.getIndex(() => ProdutoDR.Unidade_VendaDR.Unidade, dr, alias);
            Estoque_AtualDR.Qtde = SqlFunction.getIndex(() => Estoque_AtualDR.Qtde, dr, alias);

            // The tax class indexes go onto the nested ClasseImpostoDR, and fillJoin reads them
            // from there.
            ClasseImpostoDR.Ide = SqlFunction.getIndex(() => ClasseImpostoDR.Ide, dr, alias);
            ClasseImpostoDR.Codigo = SqlFunction.getIndex(() => ClasseImpostoDR.Codigo, dr, alias);
            ClasseImpostoDR.Nome = SqlFunction.getIndex(() => ClasseImpostoDR.Nome, dr, alias);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills the Produto, Unidade and ClasseImposto members of a new RelModeloP7 field by field
        /// rather than assigning new objects to them.
        /// </summary>
        public override RelModeloP7 fillJoin(SqlDataReader dr)
        {
            var empty = new RelModeloP7();
            // Ide is read as a Guid, Fabricado as a bool, and the code and ordering columns as
            // strings.
            empty.Produto.Ide = dr.toGuid(ProdutoDR.Ide);
            empty.Produto.Codigo = dr.toString(ProdutoDR.Codigo);
            empty.Produto.Codigo_Ordenacao = dr.toString(ProdutoDR.Codigo_Ordenacao);
            empty.Produto.Codigo_Fabricante1 = dr.toString(ProdutoDR.Codigo_Fabricante1);
            empty.Produto.Codigo_Fabricante1_Ordenacao = dr.toString(ProdutoDR.Codigo_Fabricante1_Ordenacao);
            empty.Produto.Codigo_Fabricante2 = dr.toString(ProdutoDR.Codigo_Fabricante2);
            empty.Produto.Codigo_Fabricante2_Ordenacao = dr.toString(ProdutoDR.Codigo_Fabricante2_Ordenacao);
            empty.Produto.Codigo_EAN = dr.toString(ProdutoDR.Codigo_EAN);
            empty.Produto.Codigo_EAN_Ordenacao = dr.toString(ProdutoDR.Codigo_EAN_Ordenacao);
            empty.Produto.Fabricado = dr.toBool(ProdutoDR.Fabricado);
            empty.Produto.Tipo = dr.toString(ProdutoDR.Tipo);
            // Quantity, grade code and unit value use indexes stored on this record, not on the
            // nested records.
            empty.Qtde = dr.toDecimal(Qtde);
            empty.Produto__Codigo_Grade = dr.toString(Produto__Codigo_Grade);
            empty.Valor_Unit = dr.toDecimal(Valor_Unit);
            empty.Produto.Nome = dr.toString(ProdutoDR.Nome);
            // The unit text uses the index held on ProdutoDR.Unidade_VendaDR, not the separate
            // UnidadeDR field.
            empty.Unidade.Unidade = dr.toString(ProdutoDR.Unidade_VendaDR.Unidade);

            empty.ClasseImposto.Ide = dr.toGuid(ClasseImpostoDR.Ide);
            // The tax class code is read as an int, while the product Codigo is read as text.
            empty.ClasseImposto.Codigo = dr.toInt(ClasseImpostoDR.Codigo);
            empty.ClasseImposto.Nome = dr.toString(ClasseImpostoDR.Nome);
            return empty;
        }

        public override RelModeloP7 fill(SqlDataReader dr)
        {
            throw new NotImplementedException();
        }

        public override SqlParameter[] getParameters(RelModeloP7 obj)
        {
            throw new NotImplementedException();
        }

        public override string TABLE_NAME => "RelModeloP7";
        public override string TABLE_ALIAS => "RelModeloP7 AS RelModeloP7DR";


        /// <summary>
        /// Qtde, Produto__Codigo_Grade and Valor_Unit hold indexes set in buildIndexJoin. The
        /// nested record fields carry their own indexes.
        /// </summary>
        public int Qtde;
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Estoque_AtualDR Estoque_AtualDR = new Estoque_AtualDR();
        public ProdutoPrecoDR Produto_PrecoDR = new ProdutoPrecoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public UnidadesDR UnidadeDR = new UnidadesDR();
        public int Produto__Codigo_Grade;
        public ClasseImpostoDR ClasseImpostoDR = new ClasseImpostoDR();
        public ProdutoComposicaoDR ProdutoComposicaoDR = new ProdutoComposicaoDR();
        public int Valor_Unit;
        public int TabelaPreco__Ide;
    }
}
