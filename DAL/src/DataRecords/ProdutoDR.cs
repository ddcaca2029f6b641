/*
 * Maps SQL result rows into Produto entities for many product queries, each handled by a pair of
 * methods. A buildIndex* method looks up column ordinals in a SqlDataReader and stores them in
 * this record's int fields and in its nested sub-records. The matching fill* method then reads the
 * current row through those stored ordinals and assembles a Produto with its related objects. Both
 * methods must run on the same instance and the same reader shape, with buildIndex called before
 * any fill. Public Needs* flags choose which joined sub-records the search mapping uses, and they
 * must hold the same values for both calls. String builders supply the SELECT column lists, JOIN
 * clauses and GROUP BY lists that those readers are expected to carry.
 */
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System.Linq.Expressions;
using Util.Extensions;
using System.Collections.Generic;
using static DALCore.Databases.SqlRecords.SqlJoin;
using System.Data.SqlClient;
using DALCore.Databases;

namespace DAL.DataRecords
{
    /// <summary>
    /// Extends the core product record with join-specific index/fill pairs. Inherited members such
    /// as Codigo, Nome, Ide and the sub-records SubclasseDR, GrupoDR, FamiliaDR, MarcaDR act here
    /// as holders of column ordinals, which are assigned in buildIndex methods and read back in
    /// fill methods.
    /// </summary>
    public class ProdutoDR : DALCore.DataRecords.ProdutoCoreDR
    {
        #region fields and variables

        /// <summary>
        /// Each flag switches one joined sub-record on in both buildIndexJoinToSearch and
        /// fillJoinToSearch. All default to false, so by default only the product columns and the
        /// sale unit are mapped. Setting a flag to true requires the query to select that
        /// sub-record's columns, or index lookup for them has nothing to find.
        /// </summary>
        public bool NeedsCest = false;
        public bool NeedsEstoqueAtual = false;
        public bool NeedsUnidadeFator = false;
        public bool NeedsEstoqueAtualComposicao = false;
        public bool NeedsPrecos = false;
        public bool NeedsClasseImposto = false;
        public bool NeedsEstoqueTotal = false;
        public bool NeedsImendes = false;
        public bool NeedsClasse = false;
        public bool NeedsSubClasse = false;
        public bool NeedsGrupo = false;
        public bool NeedsFamilia = false;
        public bool NeedsMarca = false;

        /// <summary>
        /// These hold reader column ordinals, not quantities: buildIndex methods store positions
        /// here and fill methods decode values through them. EstoqueAtualComposicao and
        /// EstoqueAtualOrdemProducao are always set together. The Mercos and NuvemShop mappings
        /// reuse EstoqueAtual for the stock record's quantity column.
        /// </summary>
        public int EstoqueAtual;
        public int EstoqueAtualComposicao;
        public int EstoqueAtualOrdemProducao;
        public int EstoqueTotal;

        /// <summary>
        /// Empty by default, so the price loops in the search and price-adjustment mappings do
        /// nothing until the caller adds records. Item i is indexed with i.ToString() as its alias
        /// argument. With two items, the columns are looked up under aliases "0" and "1", and two
        /// prices are then appended to Produto.Precos in that order.
        /// </summary>
        public List<ProdutoPrecoDR> Produto_PrecoDR = new List<ProdutoPrecoDR>();

        /// <summary>
        /// Sub-records are created eagerly, so their buildIndex and fill calls never meet a null
        /// field. Each one keeps its own column ordinals from a buildIndex call until the later
        /// fill calls.
        /// </summary>
        public UnidadesDR Unidade_VendaDR = new UnidadesDR();
        public ClasseDR ClasseDR = new ClasseDR();
        public Classificacao_MercadologicaDR Classificacao_MercadologicaDR = new Classificacao_MercadologicaDR();
        public ProdutoCodigoAdicionalDR CodigoAdicionalDR = new ProdutoCodigoAdicionalDR();
        public FotoDR FotoDR = new FotoDR();
        public ProdutoImendesDR ProdutoImendesDR = new ProdutoImendesDR();
        public CESTDR CESTDR = new CESTDR();
        public ProdutoGradeDR ProdutoGradeDR = new ProdutoGradeDR();
        /// <summary>
        /// Not created here, so it stays null until assigned.
        /// </summary>
        public MovimentoDR movimentoDR;


        public string ALIAS_UNIDADEFATOR = "UnidadeFator";

        /// <summary>
        /// Has no initializer, so it is null until assigned.
        /// </summary>
        public List<string> aliasPrecos;
        #endregion

        #region QUERIES FROM REPOSITORIES


        #region joins        

        #region JoinToSearch
        /// <summary>
        /// Seta o indice das colunas que foram pesquisadas em .AllFieldsProd do reposotiroy. Pode ser usado tanto pra retornar uma lista dos objetos,
        /// Quanto pra um unico objeto como no caso da Busca por nome que utilizada no TraService
        /// </summary>
        /// <param name="dr"> Reader que traz as informacoes do banco</param>
        public void buildIndexJoinToSearch(SqlDataReader dr, string alias = null)
        {
            // Product columns are indexed first, with the given alias. The sale unit is indexed
            // every time, while each other sub-record depends on its Needs* flag. fillJoinToSearch
            // repeats the same checks.
            this.buildIndex(dr, alias);
            Unidade_VendaDR.buildIndex(dr);
            if (NeedsClasse)
                this.ClasseDR.buildIndex(dr);
            if (NeedsSubClasse)
                this.SubclasseDR.buildIndex(dr);
            if (NeedsGrupo)
                this.GrupoDR.buildIndex(dr);
            if (NeedsFamilia)
                this.FamiliaDR.buildIndex(dr);
            if (NeedsMarca)
                this.MarcaDR.buildIndex(dr);
            if (NeedsCest)
                this.CESTDR.buildIndex(dr);
            if (NeedsUnidadeFator)
                Unidade_FatorDR.buildIndex(dr);
            if (NeedsEstoqueAtual)
            {
                // Stores the reader ordinal of the current-stock column under the product alias.
                // fillJoinToSearch later reads that column as a decimal.
                EstoqueAtual = SqlFunction.getIndex(() => EstoqueAtual, dr, alias);
            }
            if (NeedsEstoqueAtualComposicao)
            {
                // One flag gates both composition columns, so the query must select both when
                // NeedsEstoqueAtualComposicao is true. The second column is read as a bool, not a
                // decimal.
                EstoqueAtualComposicao = SqlFunction.getIndex(() => EstoqueAtualComposicao, dr, alias);

                EstoqueAtualOrdemProducao = SqlFunction.getIndex(() => EstoqueAtualOrdemProducao, dr, alias);
            }
            if (NeedsClasseImposto)
                this.ClasseImpostoDR.buildIndex(dr);
            if (NeedsEstoqueTotal)
            {
                EstoqueTotal = SqlFunction.getIndex(() => EstoqueTotal, dr, alias);
            }
            if (NeedsImendes)
                this.ProdutoImendesCoreDR.buildIndex(dr);
            // The counter gives each price record its positional alias. The loop order must match
            // the fill loop so that each record reads its own set of columns.
            int i = 0;
            foreach (var item in this.Produto_PrecoDR)
            {
                item.buildIndex(dr, i.ToString());
                i++;
            }
        }
        /// <summary>
        /// Preenche as informacoes do banco retornadas pelo reader
        /// </summary>
        /// <param name="dr"> reader que contem as informacoes vindas do banco </param>
        /// <returns>Retorna um objeto de produto...</returns>
        public Produto fillJoinToSearch(SqlDataReader dr)
        {
            var produto = new Produto();
            produto = this.fill(dr);
            // The unit is filled unconditionally, matching the unconditional index call. Each flag
            // check below mirrors one in buildIndexJoinToSearch. Flipping a flag between the two
            // calls would make fill read ordinals that were never set for this reader.
            produto.Unidade = Unidade_VendaDR.fill(dr);
            if (NeedsClasse)
                produto.objClasse = this.ClasseDR.fill(dr);
            if (NeedsSubClasse)
                produto.objSubclasse = this.SubclasseDR.fill(dr);
            if (NeedsGrupo)
                produto.objGrupo = this.GrupoDR.fill(dr);
            if (NeedsFamilia)
                produto.objFamilia = this.FamiliaDR.fill(dr);
            if (NeedsMarca)
                produto.objMarca = this.MarcaDR.fill(dr);
            if (NeedsCest)
                produto.CESTobj = this.CESTDR.fill(dr);
            if (NeedsUnidadeFator)
                produto.Fator_Unidade = Unidade_FatorDR.fill(dr);
            // The int field EstoqueAtual holds the ordinal. The decimal value read through it goes
            // to Estoque_Atual.
            if (NeedsEstoqueAtual)
                produto.Estoque_Atual = dr.toDecimal(EstoqueAtual);
            if (NeedsEstoqueAtualComposicao)
            {
                produto.Estoque_Atual_Composicao = dr.toDecimal(EstoqueAtualComposicao);
                produto.EstoqueAtualOrdemProducao = dr.toBool(EstoqueAtualOrdemProducao);
            }
            // Prices are appended in list order, so Precos[i] comes from the columns indexed with
            // alias i. Precos is added to, not replaced.
            foreach (var item in this.Produto_PrecoDR)
            {
                produto.Precos.Add(item.fill(dr));
            }
            if (NeedsClasseImposto)
                produto.ClasseImposto = this.ClasseImpostoDR.fill(dr);
            if (NeedsEstoqueTotal)
                produto.EstoqueTotal = dr.toDecimal(EstoqueTotal);
            if (NeedsImendes)
                produto.ProdutoImendes = this.ProdutoImendesCoreDR.fill(dr);
            return produto;
        }
        #endregion

        #region builIndexJoinClassificacoes
        /// <summary>
        /// Indexes all five classification sub-records with no alias passed. The alias parameter is
        /// not forwarded to them.
        /// </summary>
        public void buildIndexClassificacoes(SqlDataReader dr, string alias = null)
        {
            this.ClasseDR.buildIndex(dr);
            this.SubclasseDR.buildIndex(dr);
            this.GrupoDR.buildIndex(dr);
            this.FamiliaDR.buildIndex(dr);
            this.MarcaDR.buildIndex(dr);
        }
        /// <summary>
        /// The product and grade are indexed first, then the classifications.
        /// fillJoinClassificacoesAndGrade reads all of these ordinals, so this is the index method
        /// it needs.
        /// </summary>
        public void buildIndexJoinClassificacoesAndGrade(SqlDataReader dr, string alias = null)
        {
            buildIndexJoinGrade(dr, alias);
            buildIndexClassificacoes(dr);
        }
        #endregion

        #region fillJoinClassificacoes
        /// <summary>
        /// Builds the product through fillJoinGrade, then attaches the five classification objects.
        /// The reader must first go through buildIndexJoinClassificacoesAndGrade on this same
        /// instance.
        /// </summary>
        public Produto fillJoinClassificacoesAndGrade(SqlDataReader dr)
        {
            var prod = fillJoinGrade(dr);
            prod.objClasse = this.ClasseDR.fill(dr);
            prod.objSubclasse= this.SubclasseDR.fill(dr);
            prod.objGrupo = this.GrupoDR.fill(dr);
            prod.objFamilia = this.FamiliaDR.fill(dr);
            prod.objMarca = this.MarcaDR.fill(dr);
            return prod;
        }
        #endregion

        #region buildIndexJoinGrade
        /// <summary>
        /// Metodo responsavel por seta o index na query com produto e grade. 
        /// </summary>
        /// <param name="dr">Reader do banco</param>
        /// <param name="alias">Alias da tabela caso nao passado o da tabela do DR eh inicializado</param>
        public void buildIndexJoinGrade(SqlDataReader dr, string alias = null)
        {
            // The product is indexed with the alias. The grade uses its join-specific index
            // method, which pairs with fillJoin in fillJoinGrade rather than with plain fill.
            this.buildIndex(dr,alias);
            this.ProdutoGradeDR.buildIndexJoin(dr);
        }
        #endregion 

        #region fillJoinGrade
        /// <summary>
        /// SelectedGrade comes from the grade record's join fill. It needs the ordinals set by
        /// buildIndexJoinGrade.
        /// </summary>
        public Produto fillJoinGrade(SqlDataReader dr)
        {
            var prod = this.fill(dr);
            prod.SelectedGrade = this.ProdutoGradeDR.fillJoin(dr);
            return prod;
        }
        #endregion

        #region builIndexJoinFornecedores
        /// <summary>
        /// Indexes the product, its supplier and its grade. The supplier and grade are called
        /// without the alias.
        /// </summary>
        public void buildIndexJoinFornecedores(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            Produto_FornecedorDR.buildIndex(dr);
            this.ProdutoGradeDR.buildIndex(dr);
        }
        #endregion

        #region fillJoinFornecedores
        /// <summary>
        /// Each row yields one supplier, so every Produto returned here holds only that row's
        /// supplier in Fornecedores. Several rows for the same product produce separate Produto
        /// objects.
        /// </summary>
        public Produto fillJoinFornecedores(SqlDataReader dr)
        {
            var prod = this.fill(dr);
            prod.Fornecedores.Add(Produto_FornecedorDR.fill(dr));
            prod.SelectedGrade = this.ProdutoGradeDR.fill(dr);
            return prod;
        }
        #endregion

        #region builIndexJoinUnidade
        /// <summary>
        /// Indexes the product plus the sale unit only.
        /// </summary>
        public void buildIndexJoinUnidade(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            Unidade_VendaDR.buildIndex(dr);
        }
        #endregion

        #region fillJoinUnidade
        /// <summary>
        /// Fills the product and sets Unidade from the sale-unit columns indexed by
        /// buildIndexJoinUnidade.
        /// </summary>
        public Produto fillJoinUnidade(SqlDataReader dr)
        {
            var prod = this.fill(dr);
            prod.Unidade = Unidade_VendaDR.fill(dr);
            return prod;
        }
        #endregion 

        #region builIndexJoinProdutoImendes
        /// <summary>
        /// Indexes the tax-data record ProdutoImendesDR, not the inherited ProdutoImendesCoreDR
        /// that the search mapping uses, together with the CEST record.
        /// </summary>
        public void buildIndexJoinProdutoImendes(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ProdutoImendesDR.buildIndex(dr);
            this.CESTDR.buildIndex(dr);
        }
        #endregion

        #region fillJoinProdutoImendes
        /// <summary>
        /// Fills ProdutoImendes and CESTobj from the two sub-records indexed by
        /// buildIndexJoinProdutoImendes.
        /// </summary>
        public Produto fillJoinProdutoImendes(SqlDataReader dr)
        {
            var prod = this.fill(dr);
            prod.ProdutoImendes = this.ProdutoImendesDR.fill(dr);
            prod.CESTobj = this.CESTDR.fill(dr);
            return prod;
        }
        #endregion
     
        #region BuildIndexJoinEtiqueta
        /// <summary>
        /// Color and size are indexed through the grade record's nested CorDR and TamanhoDR. The
        /// five classification sub-records follow without alias. fillJoinEtiqueta reads every one
        /// of these.
        /// </summary>
        public void buildIndexJoinEtiqueta(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ProdutoGradeDR.buildIndex(dr);
            Unidade_VendaDR.buildIndex(dr);
            this.ProdutoGradeDR.CorDR.buildIndex(dr);
            this.ProdutoGradeDR.TamanhoDR.buildIndex(dr);
            this.ClasseDR.buildIndex(dr);
            this.SubclasseDR.buildIndex(dr);
            this.GrupoDR.buildIndex(dr);
            this.FamiliaDR.buildIndex(dr);
            this.MarcaDR.buildIndex(dr);

        }
        #endregion
        #region fillJoinEtiqueta
        public Produto fillJoinEtiqueta(SqlDataReader dr)
        {
            var prod = this.fill(dr);
            prod.SelectedGrade = this.ProdutoGradeDR.fill(dr);
            prod.Unidade = Unidade_VendaDR.fill(dr);
            // The grade must be filled first, because Cor and Tamanho are assigned onto the
            // SelectedGrade object set just above.
            prod.SelectedGrade.Cor = this.ProdutoGradeDR.CorDR.fill(dr);
            prod.SelectedGrade.Tamanho = this.ProdutoGradeDR.TamanhoDR.fill(dr);
            prod.objClasse = this.ClasseDR.fill(dr);
            prod.objSubclasse = this.SubclasseDR.fill(dr);
            prod.objGrupo = this.GrupoDR.fill(dr);
            prod.objFamilia = this.FamiliaDR.fill(dr);
            prod.objMarca = this.MarcaDR.fill(dr);
            return prod;
        }
        #endregion
        #region BuildIndexJoinCodigoNomeProduto
        /// <summary>
        /// Indexes only five product columns: code, EAN, the two maker codes and name.
        /// fillJoinCodigoNomeProduto reads exactly these.
        /// </summary>
        public void buildIndexJoinCodigoNomeProduto(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Codigo_EAN = SqlFunction.getIndex(() => Codigo_EAN, dr, alias);
            Codigo_Fabricante1 = SqlFunction.getIndex(() => Codigo_Fabricante1, dr, alias);
            Codigo_Fabricante2 = SqlFunction.getIndex(() => Codigo_Fabricante2, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
        }
        #endregion
        #region fillJoinCodigoNomeProduto
        /// <summary>
        /// Starts from a new Produto instead of the full fill, so every member other than these
        /// five keeps its default value.
        /// </summary>
        public Produto fillJoinCodigoNomeProduto(SqlDataReader dr)
        {
            var prod = new Produto();
            prod.Codigo = dr.toString(Codigo);
            prod.Codigo_EAN = dr.toString(Codigo_EAN);
            prod.Codigo_Fabricante1 = dr.toString(Codigo_Fabricante1);
            prod.Codigo_Fabricante2 = dr.toString(Codigo_Fabricante2);
            prod.Nome = dr.toString(Nome);
            return prod;
        }
        #endregion
        /// <summary>
        /// Returns a comma-separated list of product columns, each qualified with the table alias.
        /// There is no comma after the last column, so a caller appending more columns must add its
        /// own separator. A column added here still needs a buildIndex/fill path to reach a
        /// Produto.
        /// </summary>
        public string allFieldsTableAndField(string alias = null)
        {
            return $@"
                {SqlField.tableAndField(() => Codigo, alias)},
                {SqlField.tableAndField(() => Codigo_Ordenacao, alias)},
                {SqlField.tableAndField(() => Nome, alias)},
                {SqlField.tableAndField(() => Tipo, alias)},
                {SqlField.tableAndField(() => Adicional, alias)},
                {SqlField.tableAndField(() => Classificacao_Mercadologica__Ide, alias)},
                {SqlField.tableAndField(() => Venda_Por_Preco, alias)},
                {SqlField.tableAndField(() => Classe, alias)},
                {SqlField.tableAndField(() => Subclasse, alias)},
                {SqlField.tableAndField(() => Grupo, alias)},
                {SqlField.tableAndField(() => Familia, alias)},
                {SqlField.tableAndField(() => ClasseImposto__Ide, alias)},
                {SqlField.tableAndField(() => Area_Impressao__Ide, alias)},
                {SqlField.tableAndField(() => NCM, alias)},
                {SqlField.tableAndField(() => Controlar_Estoque, alias)},
                {SqlField.tableAndField(() => Fracionado, alias)},
                {SqlField.tableAndField(() => Inativo, alias)},
                {SqlField.tableAndField(() => Complemento, alias)},
                {SqlField.tableAndField(() => Obs, alias)},
                {SqlField.tableAndField(() => Codigo_Fabricante1, alias)},
                {SqlField.tableAndField(() => Codigo_Fabricante2, alias)},
                {SqlField.tableAndField(() => Custo1, alias)},
                {SqlField.tableAndField(() => Data_Cadastro, alias)},
                {SqlField.tableAndField(() => Ultima_Alteracao, alias)},
                {SqlField.tableAndField(() => Comissao_Sobrepoe, alias)},
                {SqlField.tableAndField(() => Comissao_Perc, alias)},
                {SqlField.tableAndField(() => Comissao_Valor, alias)},
                {SqlField.tableAndField(() => Exportar_Balanca, alias)},
                {SqlField.tableAndField(() => Departamento, alias)},
                {SqlField.tableAndField(() => Margem, alias)},
                {SqlField.tableAndField(() => Localizacao, alias)},
                {SqlField.tableAndField(() => CEST, alias)},
                {SqlField.tableAndField(() => Insumo, alias)},
                {SqlField.tableAndField(() => Fabricado, alias)},
                {SqlField.tableAndField(() => Produto_Especifico, alias)},
                {SqlField.tableAndField(() => CProdANP, alias)},
                {SqlField.tableAndField(() => UFCons, alias)},
                {SqlField.tableAndField(() => Marca, alias)},
                {SqlField.tableAndField(() => Codigo_EAN, alias)},
                {SqlField.tableAndField(() => Codigo_Fabricante1_Ordenacao, alias)},
                {SqlField.tableAndField(() => Codigo_Fabricante2_Ordenacao, alias)},
                {SqlField.tableAndField(() => Codigo_EAN_Ordenacao, alias)},
                {SqlField.tableAndField(() => Unidade_Venda__Ide, alias)},
                {SqlField.tableAndField(() => Tipo_Comissao, alias)},
                {SqlField.tableAndField(() => Utiliza_Mais_De_2_Casas_Decimais, alias)},
                {SqlField.tableAndField(() => Qtde_Decimal, alias)},
                {SqlField.tableAndField(() => Preco_Decimal, alias)},
                {SqlField.tableAndField(() => Produto_Couvert, alias)},
                {SqlField.tableAndField(() => Relacionado_Ide, alias)},
                {SqlField.tableAndField(() => Tipo_Promocao, alias)},
                {SqlField.tableAndField(() => Adicional_Max, alias)},
                {SqlField.tableAndField(() => Fator, alias)},
                {SqlField.tableAndField(() => Fator_Unidade__Ide, alias)},
                {SqlField.tableAndField(() => Indicador_Escala, alias)},
                {SqlField.tableAndField(() => CNPJ_Fabricante, alias)},
                {SqlField.tableAndField(() => Beneficio_UF, alias)},
                {SqlField.tableAndField(() => Validade_Dias, alias)},
                {SqlField.tableAndField(() => Bloqueado, alias)},
                {SqlField.tableAndField(() => Desc_ANP, alias)},
                {SqlField.tableAndField(() => pGLP, alias)},
                {SqlField.tableAndField(() => pGNn, alias)},
                {SqlField.tableAndField(() => pGNi, alias)},
                {SqlField.tableAndField(() => vPart, alias)},
                {SqlField.tableAndField(() => Peso_Liquido, alias)},
                {SqlField.tableAndField(() => Peso_Bruto, alias)},
                {SqlField.tableAndField(() => Origem_Mercadoria, alias)},
                {SqlField.tableAndField(() => Desconto_Maximo_Perc, alias)},
                {SqlField.tableAndField(() => Combinado, alias)},
                {SqlField.tableAndField(() => Combinado_Qtde_Maxima, alias)},
                {SqlField.tableAndField(() => Combinado_Classificacao__Ide, alias)},
                {SqlField.tableAndField(() => xPed, alias)},
                {SqlField.tableAndField(() => nItemPed, alias)},
                {SqlField.tableAndField(() => Status, alias)},
                {SqlField.tableAndField(() => UtilizaKit, alias)},
                {SqlField.tableAndField(() => PermiteAlterarKit, alias)},
                {SqlField.tableAndField(() => MedAbc, alias)},
                {SqlField.tableAndField(() => MedNegPos, alias)},
                {SqlField.tableAndField(() => MedCodigoAnvisa, alias)},
                {SqlField.tableAndField(() => MedPrincipioAtivo, alias)},
                {SqlField.tableAndField(() => Compra_Por_Preco, alias)},
                {SqlField.tableAndField(() => ImprimeDataEmbalagem, alias)},
                {SqlField.tableAndField(() => NomeApelido, alias)},
                {SqlField.tableAndField(() => NomeNF, alias)},
                {SqlField.tableAndField(() => MedPrecoMaximoConsumidor, alias)},
                {SqlField.tableAndField(() => Desagregado, alias)},
                {SqlField.tableAndField(() => BloqueadoParaVenda, alias)},
                {SqlField.tableAndField(() => EditarFator, alias)},
                {SqlField.tableAndField(() => IdMercos, alias)},
                {SqlField.tableAndField(() => NatRecPisCofins, alias)}
                ";
        }
        #region SpedFiscal

        /// <summary>
        /// Seta o indice Utilizado para a geração do Sped Fiscal de entradas e saidas,definindo o formato de cada coluna da pesquisa. 
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias">Caso seja nulo, usa o alias da classe do DR</param>
        public void buildIndexForSped(SqlDataReader dr, string alias = null)
        {
            // Indexes the product, its unit, one price record, the current-stock record and the
            // grade, all needed by fillForSped.
            this.buildIndex(dr, alias);
            Unidade_VendaDR.buildIndex(dr);
            this.ProdutoPrecoDR.buildIndex(dr);
            this.Estoque_AtualDR.buildIndex(dr);
            this.ProdutoGradeDR.buildIndex(dr);
        }
        /// <summary>
        /// Of the price and stock records, only Preco and Qtde are kept: Preco goes to Custo1 and
        /// Qtde goes to Estoque_Atual.
        /// </summary>
        public Produto fillForSped(SqlDataReader dr)
        {
            Produto prod = this.fill(dr);
            prod.Unidade = Unidade_VendaDR.fill(dr);
            prod.Custo1 = this.ProdutoPrecoDR.fill(dr).Preco;
            prod.Estoque_Atual = this.Estoque_AtualDR.fill(dr).Qtde;
            prod.SelectedGrade = this.ProdutoGradeDR.fill(dr);
            return prod;
        }
        #endregion

        #region buildIndexJoinReajustePreco
        /// <summary>
        /// Same positional price loop as the search mapping, but without any Needs* checks. Only
        /// the product, its unit and the listed prices are indexed.
        /// </summary>
        public void buildIndexJoinReajustePreco(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            Unidade_VendaDR.buildIndex(dr);
            int i = 0;
            foreach (var item in this.Produto_PrecoDR)
            {
                item.buildIndex(dr, i.ToString());
                i++;
            }
        }
        #endregion
        #region fillJoinReajustePreco
        /// <summary>
        /// Appends one price per entry in Produto_PrecoDR, in list order. This relies on
        /// buildIndexJoinReajustePreco having indexed the same list.
        /// </summary>
        public Produto fillJoinReajustePreco(SqlDataReader dr)
        {
            var produto = this.fill(dr);
            produto.Unidade = Unidade_VendaDR.fill(dr);
            foreach (var item in this.Produto_PrecoDR)
                produto.Precos.Add(item.fill(dr));
            return produto;
        }
        #endregion

        #region buildIndexJoinByBuscaPreco
        /// <summary>
        /// Build index que traz os preços do grupo.
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="alias"></param>
        public void buildIndexJoinByBuscaPreco(SqlDataReader dr, string alias = null)
        {
            // Indexes the product and a single price record. fillJoinByBuscaPreco reads only the
            // price value from it.
            this.buildIndex(dr, alias);
            this.ProdutoPrecoDR.buildIndex(dr);
        }
        #endregion
        #region fillJoinByBuscaPreco        

        /// <summary>
        /// Fill que traz os preços do grupo.
        /// </summary>
        /// <param name="dr"></param>
        public Produto fillJoinByBuscaPreco(SqlDataReader dr)
        {
            // Reads just the Preco column, through the ordinal that buildIndex stored in
            // ProdutoPrecoDR.Preco, into SelectedPreco. No other price field is filled.
            var produto = this.fill(dr);
            produto.SelectedPreco = dr.toDecimal(this.ProdutoPrecoDR.Preco);
            return produto;
        }
        #endregion 

        #region fillForJoinClassificacao
        /// <summary>
        /// Uses the classification record's fill variant without photos, which must match
        /// buildIndexJoinWithoutFotos in buildIndexJoinClassificacao.
        /// </summary>
        public Produto fillJoinClassificacao(SqlDataReader dr)
        {
            Produto produto = this.fill(dr);
            produto.Classificacao_Mercadologica = this.Classificacao_MercadologicaDR.fillJoinWithoutFotos(dr);
            return produto;
        }
        #endregion
        #region buildIndexJoinClassificacao
        /// <summary>
        /// The same alias goes to both the product and the classification record.
        /// </summary>
        public void buildIndexJoinClassificacao(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.Classificacao_MercadologicaDR.buildIndexJoinWithoutFotos(dr, alias);
        }
        #endregion

        #region selectJoinClassificacoes
        /// <summary>
        /// Traz os campos do Produto, Clas,sub,Grupo,familia
        /// </summary>
        /// <returns></returns>
        public string selectJoinClassificacoes()
        {

           // Column order is product, Classe, Subclasse, Grupo, Familia, Marca, comma-separated
           // with no trailing comma. It matches the tables that joinClassificacoes adds.
           return $@"
                            {this.allFields()},
                            {this.ClasseDR.allFields()},
                            {this.SubclasseDR.allFields()},
                            {this.GrupoDR.allFields()},
                            {this.FamiliaDR.allFields()},
                            {this.MarcaDR.allFields()}";
        }
        /// <summary>
        /// Select com os campos de SelectJoinClassificacoes e UnidadesDR
        /// </summary>
        /// <returns></returns>
        public string selectJoinClassificacoesUnidade()
        {

            // Extends the classification select with the sale-unit columns. Pair it with
            // joinClassificacoesUnidade so the unit table is present.
            return $@"
                            {selectJoinClassificacoes()},
                            {Unidade_VendaDR.allFields()}";
        }

        /// <summary>
        /// Joins com Classificoes
        /// </summary>
        /// <returns></returns>
        public string joinClassificacoes()
        {   
            // All five are LEFT joins, so products without a classification still come back, with
            // that sub-record's columns null. Only the Classe join gets the product's table alias
            // as its last argument; the others pass an empty string. Marca is matched on
            // MarcaDR.Ide, the others on Codigo.
            return $@"
                            {join(TIPO_JOIN.LEFT, this.ClasseDR.TABLE_ALIAS, (() => this.Classe), (() => this.ClasseDR.Codigo), this.TABLE_ALIAS)}
                            {join(TIPO_JOIN.LEFT, this.SubclasseDR.TABLE_ALIAS,(() => this.Subclasse), (() => this.SubclasseDR.Codigo),"")}
                            {join(TIPO_JOIN.LEFT, this.GrupoDR.TABLE_ALIAS, (() => this.Grupo), (() => this.GrupoDR.Codigo),"")}
                            {join(TIPO_JOIN.LEFT, this.FamiliaDR.TABLE_ALIAS,(() => this.Familia), (() => this.FamiliaDR.Codigo),"")}
                            {join(TIPO_JOIN.LEFT, this.MarcaDR.TABLE_ALIAS, (() => this.Marca), (() => this.MarcaDR.Ide),"")}
                            ";
        }

        public string joinClassificacoesUnidade()
        {
            // Adds a LEFT join from the product's Unidade_Venda__Ide to the unit's Ide after the
            // classification joins. A product without a unit keeps its row.
            return $@"
                            {joinClassificacoes()}                            
                            {join(TIPO_JOIN.LEFT, this.Unidade_VendaDR.TABLE_ALIAS, (() => this.Unidade_Venda__Ide), (() => this.Unidade_VendaDR.Ide),"")}
                           ";
        }
        #endregion

        /// <summary>
        /// Indexes the product, the grade and one price record for fillForRelEstoque.
        /// </summary>
        public void buildIndexForRelEstoque(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ProdutoGradeDR.buildIndex(dr);
            this.ProdutoPrecoDR.buildIndex(dr);
        }
        /// <summary>
        /// Custo gets the whole price record, unlike fillForSped, which keeps only its Preco value.
        /// </summary>
        public Produto fillForRelEstoque(SqlDataReader dr)
        {
            Produto item = this.fill(dr);
            item.SelectedGrade = this.ProdutoGradeDR.fill(dr);
            item.Custo = this.ProdutoPrecoDR.fill(dr);
            return item;
        }

        /// <summary>
        /// traz os campos concatenados com o join do tamanho e cor
        /// </summary>
        /// <returns></returns>
        public string selectJoinGrade()
        {
            // Product columns followed by the grade's size/color select, with a comma between the
            // two parts.
            return $@"
                                             {this.allFields()},
                                             {this.ProdutoGradeDR.selectJoinTamCor()}
                                             ";
        }

        #region Codigo Ordenacao , Nome
        public string selectCodigoOrdenacaoAndNome()
        {
            // Uses SqlField.get here, while groupByCodigoOrdenacaoAndNome uses tableAndField for
            // the same nine columns in the same order. Any column added to one list needs adding
            // to the other.
            return $@"{SqlField.get(() => Nome)},
            {SqlField.get(() => Codigo)},
            {SqlField.get(() => Codigo_Ordenacao)},
            {SqlField.get(() => Codigo_Fabricante1)},
            {SqlField.get(() => Codigo_Fabricante1_Ordenacao)},
            {SqlField.get(() => Codigo_Fabricante2)},
            {SqlField.get(() => Codigo_Fabricante2_Ordenacao)},
            {SqlField.get(() => Codigo_EAN)},
            {SqlField.get(() => Codigo_EAN_Ordenacao)}
        ";
        }

        public string groupByCodigoOrdenacaoAndNome()
        {
            return $@"{SqlField.tableAndField(() => Nome)},
            {SqlField.tableAndField(() => Codigo)},
            {SqlField.tableAndField(() => Codigo_Ordenacao)},
            {SqlField.tableAndField(() => Codigo_Fabricante1)},
            {SqlField.tableAndField(() => Codigo_Fabricante1_Ordenacao)},
            {SqlField.tableAndField(() => Codigo_Fabricante2)},
            {SqlField.tableAndField(() => Codigo_Fabricante2_Ordenacao)},
            {SqlField.tableAndField(() => Codigo_EAN)},
            {SqlField.tableAndField(() => Codigo_EAN_Ordenacao)}
        ";
        }

        /// <summary>
        /// Reads only the nine columns indexed by buildIndexCodigoOrdenacaoAndNome into a new
        /// Produto.
        /// </summary>
        public Produto fillCodigoOrdenacaoAndNome(SqlDataReader dr)
        {
            return new Produto()
            {
                Codigo = dr.toString(Codigo),
                Codigo_Ordenacao = dr.toString(Codigo_Ordenacao),
                Codigo_Fabricante1 = dr.toString(Codigo_Fabricante1),
                Codigo_Fabricante1_Ordenacao = dr.toString(Codigo_Fabricante1_Ordenacao),
                Codigo_Fabricante2 = dr.toString(Codigo_Fabricante2),
                Codigo_Fabricante2_Ordenacao = dr.toString(Codigo_Fabricante2_Ordenacao),
                Codigo_EAN = dr.toString(Codigo_EAN),
                Codigo_EAN_Ordenacao = dr.toString(Codigo_EAN_Ordenacao),
                Nome = dr.toString(Nome),
            };
        }

        /// <summary>
        /// Adds Ide to the base result. It needs buildIndexIdeCodigoOrdenacaoAndNome, because the
        /// plain index method does not set the Ide ordinal.
        /// </summary>
        public Produto fillIdeCodigoOrdenacaoAndNome(SqlDataReader dr)
        {
            var prod = fillCodigoOrdenacaoAndNome(dr);
            prod.Ide = dr.toGuid(Ide);
            return prod;
        }


        public void buildIndexCodigoOrdenacaoAndNome(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Codigo_Ordenacao = SqlFunction.getIndex(() => Codigo_Ordenacao, dr, alias);
            Codigo_Fabricante1 = SqlFunction.getIndex(() => Codigo_Fabricante1, dr, alias);
            Codigo_Fabricante1_Ordenacao = SqlFunction.getIndex(() => Codigo_Fabricante1_Ordenacao, dr, alias);
            Codigo_Fabricante2 = SqlFunction.getIndex(() => Codigo_Fabricante2, dr, alias);
            Codigo_Fabricante2_Ordenacao = SqlFunction.getIndex(() => Codigo_Fabricante2_Ordenacao, dr, alias);
            Codigo_EAN = SqlFunction.getIndex(() => Codigo_EAN, dr, alias);
            Codigo_EAN_Ordenacao = SqlFunction.getIndex(() => Codigo_EAN_Ordenacao, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
        }

        /// <summary>
        /// Indexes Ide first, then delegates the other nine columns with the same alias.
        /// </summary>
        public void buildIndexIdeCodigoOrdenacaoAndNome(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            buildIndexCodigoOrdenacaoAndNome(dr, alias);
        }
        #endregion


        #region build fill ( Mercos )

        /// <summary>
        /// EstoqueAtual and EstoqueTotal both receive the ordinal of the stock record's Qtde
        /// column, and fillProdutoForMercos reads only EstoqueAtual. The unit and class use their
        /// Mercos-specific index methods without alias.
        /// </summary>
        public void buildIndexProdutoForMercos(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Codigo_EAN = SqlFunction.getIndex(() => Codigo_EAN, dr, alias);
            Codigo_Fabricante1 = SqlFunction.getIndex(() => Codigo_Fabricante1, dr, alias);
            Codigo_Fabricante2 = SqlFunction.getIndex(() => Codigo_Fabricante2, dr, alias);
            NCM = SqlFunction.getIndex(() => NCM, dr, alias);
            ClasseImposto__Ide = SqlFunction.getIndex(() => ClasseImposto__Ide, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
            Comissao_Perc = SqlFunction.getIndex(() => Comissao_Perc, dr, alias);
            Peso_Bruto = SqlFunction.getIndex(() => Peso_Bruto, dr, alias);
            Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Obs = SqlFunction.getIndex(() => Obs, dr, alias);
            EstoqueAtual = SqlFunction.getIndex(() => this.Estoque_AtualDR.Qtde, dr, alias);

            Unidade_VendaDR.buildIndexUnidadeForMercos(dr);
            this.ClasseDR.buildIndexClasseForMercos(dr);

            EstoqueTotal = SqlFunction.getIndex(() => this.Estoque_AtualDR.Qtde, dr, alias);

        }

        /// <summary>
        /// Builds a new Produto from just the columns indexed above. Stock is read as a decimal,
        /// IdMercos and Status as ints.
        /// </summary>
        public Produto fillProdutoForMercos(SqlDataReader dr)
        {
            var produtos = new Produto();
            produtos.Ide = dr.toGuid(Ide);
            produtos.Codigo = dr.toString(Codigo);
            produtos.Codigo_EAN = dr.toString(Codigo_EAN);
            produtos.Codigo_Fabricante1 = dr.toString(Codigo_Fabricante1);
            produtos.Codigo_Fabricante2 = dr.toString(Codigo_Fabricante2);
            produtos.NCM = dr.toString(NCM);
            produtos.ClasseImposto__Ide = dr.toGuid(ClasseImposto__Ide);
            produtos.Nome = dr.toString(Nome);
            produtos.Tipo = dr.toString(Tipo);
            produtos.IdMercos = dr.toInt(IdMercos);
            produtos.Comissao_Perc = dr.toDecimal(Comissao_Perc);
            produtos.Peso_Bruto = dr.toDecimal(Peso_Bruto);
            produtos.Inativo = dr.toBool(Inativo);
            produtos.Status = dr.toInt(Status);
            produtos.Obs = dr.toString(Obs);
            produtos.Estoque_Atual = dr.toDecimal(EstoqueAtual);
            produtos.Unidade = Unidade_VendaDR.fillUnidadeForMercos(dr);
            produtos.objClasse = this.ClasseDR.fillClasseForMercos(dr);
            return produtos;
        }

        #endregion

        #region build e fill ( Mercos Preco)
        /// <summary>
        /// Only the code and IdMercos are indexed for price export.
        /// </summary>
        public void buildIndexProdutoPrecoForMercos(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
        }

        /// <summary>
        /// Returns a Produto carrying only Codigo and IdMercos.
        /// </summary>
        public Produto fillProdutoPrecoForMercos(SqlDataReader dr)
        {
            var produtos = new Produto();
            produtos.Codigo = dr.toString(Codigo);
            produtos.IdMercos = dr.toInt(IdMercos);
            return produtos;
        }


        #endregion

        #region JoinAdicional
        /// <summary>
        /// Three product columns, kept in the same order as groupByJoinAdicional.
        /// </summary>
        public string selectJoinAdicional()
        {
            return $@"{SqlField.get(() => Codigo)},
                                                  {SqlField.get(() => Codigo_Ordenacao)},
                                                  {SqlField.get(() => Nome)}";
        }

        public string joinAdicional()
        {
            // A RIGHT join, so every row from the Adicional side is kept even when no product
            // matches, and the product columns are null for such rows. The match is product Codigo
            // against AdicionalDR.Produto__Codigo.
            return   $@"{join(TIPO_JOIN.RIGHT, this.AdicionalDR.TABLE_ALIAS,(()=>this.Codigo),(()=>this.AdicionalDR.Produto__Codigo), this.TABLE_ALIAS)}";
        }

        /// <summary>
        /// Same three columns as selectJoinAdicional, qualified with the table, for use as the
        /// GROUP BY list.
        /// </summary>
        public string groupByJoinAdicional()
        {
            return $@"{SqlField.tableAndField(() => Codigo)},
                                                   {SqlField.tableAndField(() => Codigo_Ordenacao)},
                                                   {SqlField.tableAndField(() => Nome)}";
        }
        public void buildIndexJoinAdicional(SqlDataReader dr, string alias = null)
        {
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Codigo_Ordenacao = SqlFunction.getIndex(() => Codigo_Ordenacao, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
        }

        /// <summary>
        /// Reads only the three indexed columns. For rows without a product from the RIGHT join,
        /// these come from null columns.
        /// </summary>
        public Produto fillForJoinAdicional(SqlDataReader dr)
        {
            Produto produto = new Produto();
            produto.Codigo = dr.toString(Codigo);
            produto.Codigo_Ordenacao = dr.toString(Codigo_Ordenacao);
            produto.Nome = dr.toString(Nome);
            return produto;
        }
        #endregion

        #region JoinCustoPadrao

        /// <summary>
        /// Indexes the product and a single price record, used as the standard cost.
        /// </summary>
        public void buildIndexJoinCustoPadrao(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ProdutoPrecoDR.buildIndex(dr);
        }

        /// <summary>
        /// Adds that one price record to Precos, so Precos gets one more entry for each row read.
        /// </summary>
        public Produto fillJoinCustoPadrao(SqlDataReader dr)
        {
            var produto = this.fill(dr);
            produto.Precos.Add(this.ProdutoPrecoDR.fill(dr));
            return produto;
        }
        #endregion

        #region JoinInformacaoNutricional
        /// <summary>
        /// Join entre a informacao nutricional e o produto
        /// </summary>
        public void buildIndexForJoinInformacaoNutricional(SqlDataReader dr, string alias = null)
        {            
            // Product columns with the alias, then the nutrition record without it.
            this.buildIndex(dr, alias);            
            this.InformacaoNutricionalDR.buildIndex(dr);            
        }
        /// <summary>
        /// Join entre a informacao nutricional e o produto
        /// </summary>        
        public Produto fillForJoinInformacaoNutricional(SqlDataReader dr)
        {            
            // Sets InformacaoNutricional from the nutrition columns indexed by
            // buildIndexForJoinInformacaoNutricional.
            Produto produto = this.fill(dr);
            produto.InformacaoNutricional = this.InformacaoNutricionalDR.fill(dr);            
            return produto;
        }
        #endregion

        #region JoinNuvemshop
        /// <summary>
        /// Unlike most mappings here, the alias is passed to every sub-record. The stock quantity
        /// ordinal is kept in EstoqueAtual, not in Estoque_AtualDR.
        /// </summary>
        public void buildIndexJoinNuvemShop(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.Classificacao_MercadologicaDR.buildIndex(dr, alias);
            this.MarcaDR.buildIndex(dr, alias);
            this.ProdutoPrecoDR.buildIndex(dr, alias);
            this.EstoqueAtual = SqlFunction.getIndex(() => this.Estoque_AtualDR.Qtde, dr, alias);
        }

        /// <summary>
        /// Fills the classification, brand and a single price into Produto_Preco1, then decodes
        /// stock through the EstoqueAtual ordinal as a decimal.
        /// </summary>
        public Produto fillJoinNuvemShop(SqlDataReader dr)
        {
            var produto = this.fill(dr);
            produto.Classificacao_Mercadologica = Classificacao_MercadologicaDR.fill(dr);
            produto.objMarca = this.MarcaDR.fill(dr);
            produto.Produto_Preco1 = this.ProdutoPrecoDR.fill(dr);
            produto.Estoque_Atual = dr.toDecimal(EstoqueAtual);
            return produto;
        }
        #endregion

        #endregion

        #endregion
    }
}
