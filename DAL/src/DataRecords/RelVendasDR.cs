/*
 * Maps sales report rows between SQL Server and RelVendas objects. Each int field has two roles.
 * Lambdas such as () => Codigo pass the member to the SqlField, SqlFilter and SqlFunction helpers,
 * which build column lists, placeholders and SET pairs. The field's value holds a reader column
 * position, stored by a build method and read back by the matching fill method. So each reader
 * needs its build step first: buildIndex before fill, buildIndexJoin before fillJoin,
 * buildIndexVendasProduto before fillVendasProduto, and buildIndexWidget before fillWidget.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DAL.DataRecords
{
    /// <summary>
    /// An instance keeps per-reader state in its int fields and its nested records. A reader with a
    /// different column layout needs its build step run again before any fill.
    /// </summary>
    public class RelVendasDR : DataRecord<RelVendas>
    {
        /// <summary>
        /// Aliased table name, kept next to the bare TABLE_NAME below.
        /// </summary>
        public override string TABLE_ALIAS
        {
            get;
        } = "Rel_Vendas AS Rel_VendasDR";
        public override string TABLE_NAME
        {
            get;
        } = "Rel_Vendas";

        /// <summary>
        /// The row key is the Codigo column alone.
        /// </summary>
        public override string PK
        {
            get => SqlFilter.equalOnlyField(() => Codigo);
        }

        /// <summary>
        /// Column positions set by the build methods. Like any int field they start at 0, so a fill
        /// that runs before its build step reads column 0 for every field.
        /// </summary>
        public int Codigo;
        public int Codigo_Fabricante1;
        public int Codigo_Fabricante2;
        public int Codigo_EAN;
        public int Nome;
        public int Qtde;
        public int Total;
        public int Filial;
        public int Data;
        public int Efetivado;
        public int Desefetivado;
        public int Tipo_Operacao;
        public int Tipo;
        public int Classe;
        public int Subclasse;
        public int Grupo;
        public int Familia;
        public int Operacao;
        public int Codigo_Cliente;
        public int Nome_Cliente;
        public int Marca;
        /// <summary>
        /// Set only by buildIndexVendasProduto when joinEstoqueAtual is true. It is absent from the
        /// insert, update and select lists.
        /// </summary>
        public int EstoqueAtual__Qtde;
        public int Produto__CodigoGrade;
        /// <summary>
        /// Nested records for the joined tables. Each keeps its own column positions, which
        /// buildIndexJoin sets and fillJoin reads, and buildIndex also uses their members to name
        /// the columns it looks up.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public int TipoProduto;
        public FuncionarioDR Operador_CaixaDR = new FuncionarioDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public Cli_ForDR ClienteDR = new Cli_ForDR();
        public Estoque_AtualDR EstoqueAtualDR = new Estoque_AtualDR();
        /// <summary>
        /// Read by both buildIndexVendasProduto and fillVendasProduto, so keep it unchanged between
        /// the two calls. If it turns true only after the build, EstoqueAtual__Qtde still holds its
        /// earlier position (0 on a fresh instance), and the stock quantity is read from that
        /// column.
        /// </summary>
        public bool joinEstoqueAtual = false;

        /// <summary>
        /// Builds one parameter per column, each named through SqlFilter.get just as
        /// allInsertValues names its placeholders, so the two lists must keep the same 21 members.
        /// SQL types follow the RelVendas values: codes and names as VarChar, amounts as Decimal,
        /// flags as Bit, and Marca as UniqueIdentifier.
        /// </summary>
        public override SqlParameter[] getParameters(RelVendas obj)
        {
            var _params = new[] {
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.VarChar, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Codigo_Fabricante1), SqlDbType.VarChar, obj.Codigo_Fabricante1),
                SqlDbParameter.create(SqlFilter.get(() => Codigo_Fabricante2), SqlDbType.VarChar, obj.Codigo_Fabricante2),
                SqlDbParameter.create(SqlFilter.get(() => Codigo_EAN), SqlDbType.VarChar, obj.Codigo_EAN),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => Qtde), SqlDbType.Decimal, obj.Qtde),
                SqlDbParameter.create(SqlFilter.get(() => Total), SqlDbType.Decimal, obj.Total),
                SqlDbParameter.create(SqlFilter.get(() => Filial), SqlDbType.Int, obj.Filial),
                SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
                SqlDbParameter.create(SqlFilter.get(() => Efetivado), SqlDbType.Bit, obj.Efetivado),
                SqlDbParameter.create(SqlFilter.get(() => Desefetivado), SqlDbType.Bit, obj.Desefetivado),
                SqlDbParameter.create(SqlFilter.get(()=>Tipo_Operacao),SqlDbType.VarChar,obj.Tipo_Operacao),
                SqlDbParameter.create(SqlFilter.get(()=>Tipo),SqlDbType.VarChar,obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(()=>Classe),SqlDbType.Int,obj.Classe),
                SqlDbParameter.create(SqlFilter.get(()=>Subclasse),SqlDbType.Int,obj.Subclasse),
                SqlDbParameter.create(SqlFilter.get(()=>Grupo),SqlDbType.Int,obj.Grupo),
                SqlDbParameter.create(SqlFilter.get(()=>Familia),SqlDbType.Int,obj.Familia),
                SqlDbParameter.create(SqlFilter.get(()=>Operacao),SqlDbType.Int,obj.Operacao),
                SqlDbParameter.create(SqlFilter.get(()=>Codigo_Cliente),SqlDbType.VarChar,obj.Codigo_Cliente),
                SqlDbParameter.create(SqlFilter.get(()=>Nome_Cliente),SqlDbType.VarChar,obj.Nome_Cliente),
                SqlDbParameter.create(SqlFilter.get(()=>Marca),SqlDbType.UniqueIdentifier,obj.Marca)
            };
            return _params;
        }

        /// <summary>
        /// Column list for an insert. Its order matches allInsertValues one to one, so adding a
        /// column means adding it to both.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(()=>Codigo)},
                    {SqlField.onlyField(()=>Codigo_Fabricante1)},
                    {SqlField.onlyField(()=>Codigo_Fabricante2)},
                    {SqlField.onlyField(()=>Codigo_EAN)},                    
                    {SqlField.onlyField(()=>Nome)},
                    {SqlField.onlyField(()=>Qtde)},
                    {SqlField.onlyField(()=>Total)},
                    {SqlField.onlyField(()=>Filial)},
                    {SqlField.onlyField(()=>Data)},
                    {SqlField.onlyField(()=>Efetivado)},
                    {SqlField.onlyField(()=>Desefetivado)},
                    {SqlField.onlyField(()=>Tipo_Operacao)},
                    {SqlField.onlyField(()=>Tipo)},
                    {SqlField.onlyField(()=>Classe)},
                    {SqlField.onlyField(()=>Subclasse)},
                    {SqlField.onlyField(()=>Grupo)},
                    {SqlField.onlyField(()=>Familia)},
                    {SqlField.onlyField(()=>Operacao)},
                    {SqlField.onlyField(()=>Codigo_Cliente)},
                    {SqlField.onlyField(()=>Nome_Cliente)},
                    {SqlField.onlyField(()=>Marca)}
                    ";
        }

        /// <summary>
        /// Placeholders in the same order as allInsert, whose values come from the parameters built
        /// in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Codigo_Fabricante1)},
                    {SqlFilter.get(() => Codigo_Fabricante2)},
                    {SqlFilter.get(() => Codigo_EAN)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => Qtde)},
                    {SqlFilter.get(() => Total)},
                    {SqlFilter.get(() => Filial)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => Efetivado)},
                    {SqlFilter.get(() => Desefetivado)},
                    {SqlFilter.get(()=>Tipo_Operacao)},
                    {SqlFilter.get(()=>Tipo)},
                    {SqlFilter.get(()=>Classe)},
                    {SqlFilter.get(()=>Subclasse)},
                    {SqlFilter.get(()=>Grupo)},
                    {SqlFilter.get(()=>Familia)},
                    {SqlFilter.get(()=>Operacao)},
                    {SqlFilter.get(()=>Codigo_Cliente)},
                    {SqlFilter.get(()=>Nome_Cliente)},
                    {SqlFilter.get(()=>Marca)}
                    ";
        }

        /// <summary>
        /// SET list of column-equals-placeholder pairs for all 21 columns, including the key Codigo
        /// itself.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(()=>Codigo)},
                    {SqlFilter.equalOnlyField(()=>Codigo_Fabricante1)},
                    {SqlFilter.equalOnlyField(()=>Codigo_Fabricante2)},
                    {SqlFilter.equalOnlyField(()=>Codigo_EAN)},
                    {SqlFilter.equalOnlyField(()=>Nome)},
                    {SqlFilter.equalOnlyField(()=>Qtde)},
                    {SqlFilter.equalOnlyField(()=>Total)},
                    {SqlFilter.equalOnlyField(()=>Filial)},
                    {SqlFilter.equalOnlyField(()=>Data)},
                    {SqlFilter.equalOnlyField(()=>Efetivado)},
                    {SqlFilter.equalOnlyField(()=>Desefetivado)},
                    {SqlFilter.equalOnlyField(()=>Tipo_Operacao)},
                    {SqlFilter.equalOnlyField(()=>Tipo)},
                    {SqlFilter.equalOnlyField(()=>Classe)},
                    {SqlFilter.equalOnlyField(()=>Subclasse)},
                    {SqlFilter.equalOnlyField(()=>Grupo)},
                    {SqlFilter.equalOnlyField(()=>Familia)},
                    {SqlFilter.equalOnlyField(()=>Operacao)},
                    {SqlFilter.equalOnlyField(()=>Codigo_Cliente)},
                    {SqlFilter.equalOnlyField(()=>Nome_Cliente)},
                    {SqlFilter.equalOnlyField(()=>Marca)}
                    ";
        }

        /// <summary>
        /// Reads the base columns at the positions buildIndex stored. For example, if buildIndex
        /// found the product code at position 0 and Qtde at 5, obj.Codigo comes from dr.toString(0)
        /// and obj.Qtde from dr.toDecimal(5). The related objects are left as RelVendas constructs
        /// them.
        /// </summary>
        public override RelVendas fill(SqlDataReader dr)
        {
            RelVendas obj = new RelVendas();
            obj.Codigo = dr.toString(Codigo);
            obj.Codigo_Fabricante1 = dr.toString(Codigo_Fabricante1);
            obj.Codigo_Fabricante2 = dr.toString(Codigo_Fabricante2);
            obj.Codigo_EAN = dr.toString(Codigo_EAN);
            obj.Nome = dr.toString(Nome);
            obj.Qtde = dr.toDecimal(Qtde);
            obj.Total = dr.toDecimal(Total);
            obj.Filial = dr.toInt(Filial);
            obj.Data = dr.toDateTime(Data);
            obj.Efetivado = dr.toBool(Efetivado);
            obj.Desefetivado = dr.toBool(Desefetivado);
            obj.Tipo_Operacao = dr.toString(Tipo_Operacao);
            obj.Tipo = dr.toString(Tipo);
            obj.Classe = dr.toInt(Classe);
            obj.Subclasse = dr.toInt(Subclasse);
            obj.Grupo = dr.toInt(Grupo);
            obj.Familia = dr.toInt(Familia);
            obj.Operacao = dr.toInt(Operacao);
            obj.Codigo_Cliente = dr.toLong(Codigo_Cliente);
            obj.Nome_Cliente = dr.toString(Nome_Cliente);
            obj.Marca = dr.toGuid(Marca);

            return obj;
        }

        /// <summary>
        /// Needs buildIndexJoin first, because each nested record reads with positions it stored
        /// there. All nested reads use the same current row, so product, cashier, movement, item
        /// and client come from one joined result; EstoqueAtualDR is not read here.
        /// </summary>
        public override RelVendas fillJoin(SqlDataReader dr)
        {
            RelVendas obj = fill(dr);
            obj.Produto = ProdutoDR.fill(dr);
            obj.Operador_Caixa = Operador_CaixaDR.fill(dr);
            obj.Movimento = MovimentoDR.fill(dr);
            obj.Movimento_Produto = Movimento_ProdutoDR.fill(dr);
            obj.Cliente = ClienteDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// Most positions are looked up by the member of the joined record the value comes from,
        /// not by this record's own member. Codigo, product names, classes and Marca use ProdutoDR;
        /// Filial, Data, flags, Tipo and Operacao use MovimentoDR; client code and name use
        /// ClienteDR. Only Qtde and Total use their own names.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            Codigo_Fabricante1 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante1, dr, alias);
            Codigo_Fabricante2 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante2, dr, alias);
            Codigo_EAN = SqlFunction.getIndex(() => ProdutoDR.Codigo_EAN, dr, alias);
            Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Total = SqlFunction.getIndex(() => Total, dr, alias);
            Filial = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias);
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Efetivado = SqlFunction.getIndex(() => MovimentoDR.Efetivado, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => MovimentoDR.Desefetivado, dr, alias);
            Tipo_Operacao = SqlFunction.getIndex(() => MovimentoDR.Tipo_Operacao, dr, alias);
            Tipo = SqlFunction.getIndex(() => MovimentoDR.Tipo, dr, alias);
            Classe = SqlFunction.getIndex(() => ProdutoDR.Classe, dr, alias);
            Subclasse = SqlFunction.getIndex(() => ProdutoDR.Subclasse, dr, alias);
            Grupo = SqlFunction.getIndex(() => ProdutoDR.Grupo, dr, alias);
            Familia = SqlFunction.getIndex(() => ProdutoDR.Familia, dr, alias);
            Operacao = SqlFunction.getIndex(() => MovimentoDR.Operacao__Codigo, dr, alias);
            Codigo_Cliente = SqlFunction.getIndex(() => ClienteDR.Codigo, dr, alias);
            Nome_Cliente = SqlFunction.getIndex(() => ClienteDR.Nome, dr, alias);
            Marca = SqlFunction.getIndex(() => ProdutoDR.Marca, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // This record's lookups get the alias, but the nested buildIndex calls below get none.
            buildIndex(dr, alias);
            ProdutoDR.buildIndex(dr);
            Operador_CaixaDR.buildIndex(dr);
            MovimentoDR.buildIndex(dr);
            Movimento_ProdutoDR.buildIndex(dr);
            ClienteDR.buildIndex(dr);
            // Runs after Movimento_ProdutoDR.buildIndex, so this aliased lookup replaces any
            // position that call stored for the grade id. Moving it above would let the nested
            // call overwrite it.
            Movimento_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => Movimento_ProdutoDR.ProdutoGrade__Ide, dr, alias);
        }

        /// <summary>
        /// Select list of this record's 21 columns with the optional alias, in the same member
        /// order as the insert and update lists.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(()=>Codigo,alias)},
                {SqlField.get(()=>Codigo_Fabricante1,alias)},
                {SqlField.get(()=>Codigo_Fabricante2,alias)},
                {SqlField.get(()=>Codigo_EAN,alias)},
                {SqlField.get(()=>Nome,alias)},
                {SqlField.get(()=>Qtde,alias)},
                {SqlField.get(()=>Total,alias)},
                {SqlField.get(()=>Filial,alias)},
                {SqlField.get(()=>Data,alias)},
                {SqlField.get(()=>Efetivado,alias)},
                {SqlField.get(()=>Desefetivado,alias)},
                {SqlField.get(()=>Tipo_Operacao,alias)},
                {SqlField.get(()=>Tipo,alias)},
                {SqlField.get(()=>Classe,alias)},
                {SqlField.get(()=>Subclasse,alias)},
                {SqlField.get(()=>Grupo,alias)},
                {SqlField.get(()=>Familia,alias)},
                {SqlField.get(()=>Operacao,alias)},
                {SqlField.get(()=>Codigo_Cliente,alias)},
                {SqlField.get(()=>Nome_Cliente,alias)},
                {SqlField.get(()=>Marca,alias)},
                ";
        }

        /// <summary>
        /// Narrow build for a per-product sales listing. Qtde and Total are found by their own
        /// names, and product code, ordering and name through ProdutoDR's helper. Then come the
        /// product's id, type and decimal settings, the grade id and, when joinEstoqueAtual is set,
        /// the stock quantity.
        /// </summary>
        public void buildIndexVendasProduto(SqlDataReader dr, string alias = null)
        {
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Total = SqlFunction.getIndex(() => Total, dr, alias);
            // Must precede fillVendasProduto's call to fillCodigoOrdenacaoAndNome, which reads
            // with the positions this helper stores.
            ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);
            ProdutoDR.Ide = SqlFunction.getIndex(() => ProdutoDR.Ide, dr, alias);
            ProdutoDR.Tipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
            ProdutoDR.Fracionado = SqlFunction.getIndex(() => ProdutoDR.Fracionado, dr, alias);
            ProdutoDR.Utiliza_Mais_De_2_Casas_Decimais = SqlFunction.getIndex(() => ProdutoDR.Utiliza_Mais_De_2_Casas_Decimais, dr, alias);
            ProdutoDR.Qtde_Decimal = SqlFunction.getIndex(() => ProdutoDR.Qtde_Decimal, dr, alias);
            ProdutoDR.Preco_Decimal = SqlFunction.getIndex(() => ProdutoDR.Preco_Decimal, dr, alias);

            Movimento_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => Movimento_ProdutoDR.ProdutoGrade__Ide, dr, alias);
            if (joinEstoqueAtual)
                EstoqueAtual__Qtde = SqlFunction.getIndex(() => EstoqueAtualDR.Qtde, dr, alias);
        }

        /// <summary>
        /// Fills only what buildIndexVendasProduto located. Base fields such as Codigo, Filial and
        /// Data keep the defaults of a new RelVendas.
        /// </summary>
        public RelVendas fillVendasProduto(SqlDataReader dr)
        {
            RelVendas obj = new RelVendas();
            obj.Qtde = dr.toDecimal(Qtde);
            obj.Total = dr.toDecimal(Total);
            // The product object comes from ProdutoDR's helper, and the lines below add the id,
            // type and decimal settings to that same object.
            obj.Produto = ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
            obj.Produto.Ide = dr.toGuid(ProdutoDR.Ide);
            obj.Produto.Tipo = dr.toString(ProdutoDR.Tipo);
            obj.Produto.Fracionado = dr.toBool(ProdutoDR.Fracionado);
            obj.Produto.Utiliza_Mais_De_2_Casas_Decimais = dr.toBool(ProdutoDR.Utiliza_Mais_De_2_Casas_Decimais);
            obj.Produto.Qtde_Decimal = dr.toInt(ProdutoDR.Qtde_Decimal);
            obj.Produto.Preco_Decimal = dr.toInt(ProdutoDR.Preco_Decimal);

            obj.Movimento_Produto.ProdutoGrade__Ide = dr.toGuid(Movimento_ProdutoDR.ProdutoGrade__Ide);
            if (joinEstoqueAtual)
                obj.EstoqueAtual__Qtde = dr.toDecimal(EstoqueAtual__Qtde);
            return obj;
        }

        /// <summary>
        /// Finds only the five columns fillWidget reads. Data is looked up here by this record's
        /// own member, while buildIndex uses MovimentoDR.Data, so the widget query's date column
        /// has to match this record's name.
        /// </summary>
        public void buildIndexWidget(SqlDataReader dr, string alias = null)
        {
            Total = SqlFunction.getIndex(() => Total, dr, alias);
            Filial = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Efetivado = SqlFunction.getIndex(() => MovimentoDR.Efetivado, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => MovimentoDR.Desefetivado, dr, alias);
        }

        /// <summary>
        /// Reads total, branch, date and the two flags at the positions buildIndexWidget stored.
        /// Every other field, such as Codigo or Qtde, keeps its RelVendas default.
        /// </summary>
        public RelVendas fillWidget(SqlDataReader dr)
        {
            RelVendas obj = new RelVendas();
            obj.Total = dr.toDecimal(Total);
            obj.Filial = dr.toInt(Filial);
            obj.Data = dr.toDateTime(Data);
            obj.Efetivado = dr.toBool(Efetivado);
            obj.Desefetivado = dr.toBool(Desefetivado);
            return obj;
        }
    }
}
