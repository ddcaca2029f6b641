/*
 * Reads, deletes and assembles movement item rows (Movimento_Produto) and rebuilds product
 * compositions from the raw-material rows stored with each item. Most query methods create their
 * own Movimento_ProdutoDAL, set its where, param and sometimes orderby, then call get, list or
 * exists. The fill methods take loaded rows and replace their Filial, Produto and Vendedor with
 * separate lookups, one per row. Raw-material rows use Tipo 'I' when active and 'D' when deleted;
 * in the rebuilt composition, deleted rows get Linha 0 and Status -1. Additions, combinations and
 * kit items are linked to their parent item through Relacionado__Ide.
 */
using System;
using System.Collections.Generic;
using Util.Extensions;
using System.Linq;
using System.Data.SqlTypes;
using DALCore.Databases;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json;
using DAL.Repositorys;
using static Entity.Movimento_Produto;
using DAL;
using static Entity.Movimento;
using Util.Exceptions;
using Entity;
using DALCore.Databases.SqlRecords;

namespace BLL
{
	public partial class Movimento_ProdutoBLL
	{
		/*
		 * Metodo q remove os insumos de uma op pelo relacionado
		 */
		public static void delInsumos ( Guid relacionadoIde, UnitOfWork unitOfWork )
		{
			// Only active raw-material rows ('I') of this parent are removed; rows already marked
			// 'D' stay. The delete runs in the unit of work's context and is followed by a commit.
			String tpInsumo = 'I'.ToString ( );
			db.Delete ( "Movimento_Produto", String.Format ( "Relacionado__Ide = '{0}' AND Tipo = '{1}'", relacionadoIde, tpInsumo ), unitOfWork.Context );
			db.Commit();
		}

		public static void delAll ( )
		{
			db.Delete ( "Movimento_Produto", String.Format ( "Ide <> '{0}'", Guid.Empty ) );
			db.Commit();
		}

		public static bool valExisteMovProdByFuncionario ( Funcionario func )
		{
			// True as soon as any movement item has this employee's Ide as Vendedor__Ide.
			return db.Get ( i => i.Vendedor__Ide == func.Ide ).Any ( );
		}

		/// <summary>
		/// The checks run in order: unsaved changes on a movement that is not yet effectivated fail
		/// first. Otherwise the operation must allow partial stock write-off. For example,
		/// isAlterado true with Efetivado true skips the first check and reaches the second.
		/// </summary>
		public static void validEfetivarEstoqueItem (bool isAlterado, Movimento mov )
		{
			if ( isAlterado && !mov.Efetivado )
				throw new ExceptionFP ( "Sequência teve alterações, grave antes de prosseguir" );

			if ( !mov.Operacao.Permite_Baixa_Parcial_Estoque )
				throw new ExceptionFP ( "A operação selecionada não permite baixa de estoque parcial" );
		}

		public static Movimento_Produto getLastCompra ( String codigo )
		{
			return db.getLastCompra ( codigo );
		}

		public static bool valExisteMovProdutoByTabelaPreco ( Guid tabelaPreco )
		{
			// A local DAL shadows the class-level db, so the select, where and param set here
			// belong only to this call.
			Movimento_ProdutoDAL db = new Movimento_ProdutoDAL ( );
			db.select = db.tbl.allFields ( ) ?? "";
			// The filter and its parameter both come from the same property expression, which
			// keeps the placeholder and the parameter paired.
			db.where = SqlFilter.equal<int> ( ( ) => db.tbl.Tabela_Preco__Ide ) ?? "";
			db.param = new List<SqlParameter> {
				SqlDbParameter.create ( SqlFilter.get<int>(( ) => db.tbl.Tabela_Preco__Ide ), SqlDbType.UniqueIdentifier, tabelaPreco )
			};
			return db.exists ( );
		}

		public static Movimento_Produto getOnlyMovimentoProduto ( Movimento_Produto movimentoProduto )
		{
			var db = new Movimento_ProdutoDAL ( );
			// Looks up a single row by Ide alone and runs no fill step, so Filial, Produto and
			// Vendedor are not reloaded.
			db.where = "(" + SqlFilter.equalOnlyField<int> ( ( ) => db.tbl.Ide ) + ")";
			db.param = new List<SqlParameter> {
				SqlDbParameter.create( SqlFilter.get<int>(( ) => db.tbl.Ide ), SqlDbType.UniqueIdentifier, movimentoProduto.Ide )
			};

			return db.get ( );
		}

		public static Movimento_Produto getByMovimentoOnlyMovimento_Produto ( Movimento movimento, Produto produto )
		{
			var db = new Movimento_ProdutoDAL ( );
			// Tipo is limited to ITEM or SERVICO. Raw-material, additional and combination rows of
			// the same product in the movement therefore never match.
			db.where = SqlFilter.equalOnlyField<int> ( ( ) => db.tbl.Movimento__Ide ) + " AND " +
					  SqlFilter.equalOnlyField<int> ( ( ) => db.tbl.Produto__Codigo ) + " AND " +
					  SqlFilter.inForString<int> ( ( ) => db.tbl.Tipo, new List<string> { Entity.Movimento_Produto.TIPO.ITEM.toStringDescription(), Entity.Movimento_Produto.TIPO.SERVICO.toStringDescription() } );
			db.param = new List<SqlParameter> {
				SqlDbParameter.create( SqlFilter.get<int>(( ) => db.tbl.Movimento__Ide ), SqlDbType.UniqueIdentifier, movimento.Ide ),
				SqlDbParameter.create( SqlFilter.get<int>(( ) => db.tbl.Produto__Codigo ), SqlDbType.VarChar, produto.Codigo ),
			};

			// Grade products must also match the selected grade code, so SelectedGrade must be
			// set. Other products match by movement and product code only.
			if ( produto.isGrade ( ) ) {
				db.where += " AND " + SqlFilter.equalOnlyField<int> ( () => db.tbl.Produto__Codigo_Grade );
				db.param.Add ( SqlDbParameter.create ( SqlFilter.get<int> ( () => db.tbl.Produto__Codigo_Grade ), SqlDbType.VarChar, produto.SelectedGrade.Codigo ) );
			}

			return db.get ( );
		}

		public static Movimento_Produto getByMovimentoOnlyMovimento_Produto ( Movimento movimento, int linha )
		{
			var db = new Movimento_ProdutoDAL ( );
			// Matches the row by its line number within the movement.
			db.where = SqlFilter.equalOnlyField<int> ( ( ) => db.tbl.Movimento__Ide ) + " AND " +
					  SqlFilter.equalOnlyField<int> ( ( ) => db.tbl.Linha );
			db.param = new List<SqlParameter> {
				SqlDbParameter.create( SqlFilter.get<int>(( ) => db.tbl.Movimento__Ide ), SqlDbType.UniqueIdentifier, movimento.Ide ),
				SqlDbParameter.create( SqlFilter.get<int>(( ) => db.tbl.Linha ), SqlDbType.VarChar, linha ),
			};

			return db.get ( );
		}

		public static int getSequenciaUltimaCompra ( String codigo )
		{
			return db.getSequenciaUltimaCompra ( codigo );
		}

		public static Movimento_Produto getAndValidMovimentoProduto ( Guid ide )
		{
			// The lookup returns an object even when nothing is found, so an empty Ide is what
			// signals a missing item and becomes ExceptionFP. The catch rethrows with the original
			// stack.
			try {
				var obj = Movimento_ProdutoBLL.getWithListAdicionaisECombinados ( ide );
				if ( obj.Ide.isEmpty ( ) )
					throw new ExceptionFP ( "Não foi possível identificar o item selecionado." );
				return obj;
			} catch ( Exception ) {
				throw;
			}
		}

		/*
		 * Metodo para atualizar a liberação do movimento e etapa de produção
		 */
		public static void upLiberarMovimento ( Movimento_Produto obj, UnitOfWork unitOfWork )
		{
			db.upLiberarMovimento ( obj, unitOfWork );
		}

		//-----------------  <<<<<<<<  METODOS PRIVADOS  >>>>>>>>  -------------------------//

		private static Movimento_Produto fill ( Movimento_Produto obj )
		{
			// Filial and Vendedor must be non-null because their Codigo and Ide are read to load
			// the full objects.
			obj.Filial = FilialBLL.get ( obj.Filial.Codigo );
			// A non-empty ProdutoGrade__Ide loads the product through its grade; otherwise the
			// product is loaded by code.
			obj.Produto = obj.ProdutoGrade__Ide.isEmpty ( ) ? ProdutoBLL.get ( obj.Produto__Codigo ) : ProdutoBLL.getByIdeGrade ( obj.ProdutoGrade__Ide ); 
			obj.Vendedor = FuncionarioBLL.get ( obj.Vendedor.Ide );

			return obj;
		}

		private static List<Movimento_Produto> fillList ( List<Movimento_Produto> lo )
		{
			// Does the same loading as fill for each row. Fabricated products also get their
			// composition rebuilt from the stored raw-material rows.
			foreach ( var obj in lo ) {
				obj.Filial = FilialBLL.get ( obj.Filial.Codigo );
				obj.Produto = obj.ProdutoGrade__Ide.isEmpty ( ) ? ProdutoBLL.get ( obj.Produto__Codigo ) : ProdutoBLL.getByIdeGrade ( obj.ProdutoGrade__Ide );
				obj.Vendedor = FuncionarioBLL.get ( obj.Vendedor.Ide );

				if ( obj.Produto.Fabricado ) {
					obj.Composicao = criaComposicaoByFabIde ( obj.Ide, obj.Produto.Codigo );
					// Points the composition at the product already loaded for this item, avoiding
					// another lookup.
					obj.Composicao.Produto = obj.Produto;
				}
			}

			return lo;
		}

		private static List<Movimento_Produto> fillLightListToGourmet ( Movimento mov, List<Movimento_Produto> lo )
		{
			foreach ( var obj in lo ) {
				// The grade Ide is read before obj.Produto is replaced below and is used later to
				// select the grade.
				var parentGradeIde = obj.ProdutoGrade__Ide;
				obj.ProdutoCarregado = true;
				obj.Filial = FilialBLL.get ( obj.Filial.Codigo );
				obj.Produto = ProdutoBLL.getLightToGourmet ( obj.Produto.Codigo );
				// Only top-level rows, whose Relacionado__Ide is Guid.Empty, get vendedor, grade,
				// composition and additions. Related rows keep just Filial and the light product.
				if ( obj.Relacionado__Ide.Equals ( Guid.Empty ) ) {
					obj.Vendedor = FuncionarioBLL.get ( obj.Vendedor.Ide );
					if ( obj.Produto.isGrade() )
						obj.Produto.SelectedGrade = ProdutoGradeBLL.get(parentGradeIde);
					if ( obj.Produto.Fabricado ) {
						obj.Composicao = criaComposicaoByFabIde ( obj.Ide, obj.Produto.Codigo );
						obj.Composicao.Produto = obj.Produto;
					}
					obj.Adicionais = listAdicionais ( obj.Ide );
				}
			}

			return lo;
		}

		//
		// --- MÉTODOS PARA KIT ---
		//

		public static ProdutoComposicao criaComposicaoByFabIde ( Guid ide, String codProd )
		{
			int linha = 1;//monta as linha sequenciais dos insumos
			var tipoInsumoApagado = 'D'.ToString ( );
			var tipoInsumo = 'I'.ToString ( );
			// Only rows of Tipo 'I' or 'D' whose Relacionado__Ide points at this item are raw materials of it. The
			// header data comes from the product's registered composition, but the raw-material
			// list is always rebuilt from the stored movement rows.
			var insumos = db.Get( i => i.Relacionado__Ide.Equals ( ide ) && ( i.Tipo.Equals ( tipoInsumo ) || i.Tipo.Equals ( tipoInsumoApagado ) ) ).ToList ( );
			// Only the header fields are copied into a new ProdutoComposicao, so the registered
			// composition's own insumos are not carried over.
			var comp = ProdutoComposicaoBLL.getHeaderComposicao ( codProd );
			var composicao = new ProdutoComposicao {
				Ide = comp.Ide,
				Produto__Codigo = comp.Produto__Codigo,
				Produto__Ide = comp.Produto__Ide,
				AlterarComposicao = comp.AlterarComposicao,
				BaixarEstoque = comp.BaixarEstoque
			};
			foreach ( var insumo in insumos ) {//lista os itens da compra relacionados aos itens fabricados
				var insumoApagado = insumo.Tipo.Equals ( tipoInsumoApagado );
				var pi = new ProdutoInsumo ( );
				pi.Linha = insumoApagado ? 0 : linha;
				pi.Qtde = insumo.Qtde;
				// Each raw material's product is reloaded by code. The two variants below reuse
				// the Produto already on the row.
				pi.Produto = ProdutoBLL.get ( insumo.Produto.Codigo );
				pi.ProdutoInsumo__Codigo = insumo.Produto.Codigo;
				pi.Status = insumoApagado ? -1 : 0;
				if ( !insumoApagado ) linha++;
				composicao.AddInsumo ( pi );
			}

			return composicao;
		}

		/// <summary>
		/// Works on the rows in lo instead of querying, so lo must already hold the item's
		/// raw-material rows.
		/// </summary>
		public static ProdutoComposicao criaComposicaoByRelacionadoSql ( Movimento_Produto mp, List<Movimento_Produto> lo )
		{
			int linha = 1;//monta as linha sequenciais dos insumos
			var tipoInsumoApagado = 'D'.ToString ( );
			var insumos = lo.Where(i => i.Relacionado__Ide.Equals ( mp.Ide ) && ( i.Tipo.Equals ( 'I'.ToString ( ) ) || i.Tipo.Equals ( tipoInsumoApagado ) ) ).ToList();
			// The header is fetched by product Ide. Its Insumos are cleared so that only the rows
			// found in lo end up in the composition.
			var composicao = ProdutoComposicaoBLL.getHeaderComposicao ( mp.Produto.Ide );
			composicao.Insumos.Clear ( );
			foreach ( var insumo in insumos ) {//lista os itens da compra relacionados aos itens fabricados
				var insumoApagado = insumo.Tipo.Equals ( tipoInsumoApagado );
				var pi = new ProdutoInsumo ( );
				pi.Linha = insumoApagado ? 0 : linha;
				pi.Qtde = insumo.Qtde;
				pi.Produto = insumo.Produto; 
				pi.ProdutoInsumo__Codigo = insumo.Produto.Codigo;
				pi.Status = insumoApagado ? -1 : 0;
				if ( !insumoApagado ) linha++;
				composicao.AddInsumo ( pi );
			}

			return composicao;
		}		

		/// <summary>
		/// The header comes from itemMovimento.Composicao, which must already be set. The result is
		/// a new object, so the item's current composition is not changed.
		/// </summary>
		public static ProdutoComposicao criaComposicaoForItemFabricado(Movimento_Produto itemMovimento, List<Movimento_Produto> lo )
		{
			int linha = 1;
			var tipoInsumoApagado = 'D'.ToString ( );
			var insumos = lo.Where ( i => i.Relacionado__Ide.Equals ( itemMovimento.Ide ) && ( i.Tipo.Equals ( 'I'.ToString ( ) ) || i.Tipo.Equals ( tipoInsumoApagado ) ) ).ToList ( );
			var comp = itemMovimento.Composicao;
			var composicao = new ProdutoComposicao {
				Ide = comp.Ide,
				Produto__Codigo = comp.Produto__Codigo,
				Produto__Ide = comp.Produto__Ide,
				AlterarComposicao = comp.AlterarComposicao,
				BaixarEstoque = comp.BaixarEstoque
			};
			foreach ( var insumo in insumos ) {//lista os itens da compra relacionados aos itens fabricados
				var insumoApagado = insumo.Tipo.Equals ( tipoInsumoApagado );
				var pi = new ProdutoInsumo ( );
				pi.Linha = insumoApagado ? 0 : linha;
				pi.Qtde = insumo.Qtde;
				pi.Produto = insumo.Produto;
				pi.ProdutoInsumo__Codigo = insumo.Produto.Codigo;
				pi.Status = insumoApagado ? -1 : 0;
				if ( !insumoApagado ) linha++;
				composicao.AddInsumo ( pi );
			}

			return composicao;
		}

		/// <summary>
		/// Builds a stock-count row of Tipo 'E' for the selected product, appends it after the
		/// movement's last line and saves it at once.
		/// </summary>
		public static Movimento_Produto genEstoqueContagem ( Movimento obj, Produto selProd, decimal qtde, Estoque_Atual ea )
		{
			try {
				Entity.Movimento_Produto mp = new Entity.Movimento_Produto ( );
				mp.Vendedor = Login.get.copyUser;
				mp.Ide = Guid.NewGuid ( );
				mp.Tipo = 'E'.ToString ( );
				mp.Movimento__Ide = obj.Ide;
				mp.Filial__Codigo = obj.Filial__Codigo;
				// The new line is the count from getTotalLinhas plus one; for example, a total of
				// 5 gives Linha 6.
				mp.Linha = getTotalLinhas ( obj, true ) + 1;
				mp.Produto = selProd;
				mp.Qtde_Estoque_Atual = ea.Qtde;
				// The first character of Contagem_Comportamento is cast to TIPO_CONTAGEM. An empty
				// string throws IndexOutOfRangeException here.
				mp.setContagemDigitado ( qtde, Entity.Movimento.TIPO_ATUALIZACAO_ITEM.NUMERICO, ( Entity.Movimento.TIPO_CONTAGEM ) obj.Contagem_Comportamento[0] );
				Movimento_ProdutoBLL.save ( mp, true, true, false, false, false, false );

				return mp;
			} catch ( Exception e ) {
				throw e;
			}
		}

		/// <summary>
		/// listar dados do item movimento_produto com join completo
		/// </summary>
		/// <param name="movimentoIde"></param>
		/// <returns></returns>
		public static List<Movimento_Produto> listJoinCompleto ( Guid movimentoIde )
		{
			// Uses the DAL from createDalForMovimentoProdutoComplete and lets listJoinOrderBy
			// apply its join and ordering.
			var db = Movimento_ProdutoBLL.createDalForMovimentoProdutoComplete ( );
			db.where = "(" + SqlFilter.equal<int> ( ( ) => db.tbl.Movimento__Ide ) + ")";
			db.param = new List<SqlParameter> {
				SqlDbParameter.create ( SqlFilter.get<int> ( ( ) => db.tbl.Movimento__Ide ), SqlDbType.UniqueIdentifier, movimentoIde )
			};

			return db.listJoinOrderBy ( );
		}

		/// <summary>
		/// listar dos itens do movimento_produto
		/// </summary>
		/// <param name="movimentoIde"></param>
		/// <returns></returns>
		public static List<Movimento_Produto> litOnlyMovimentoProduto ( Guid movimentoIde )
		{
			var db = new Movimento_ProdutoDAL ( );
			db.where = "(" + SqlFilter.equal<int> ( ( ) => db.tbl.Movimento__Ide ) + ")";
			// Rows come back in ascending Linha order, which listAll and listAllLightToGourmet
			// keep.
			db.orderby = SqlOrderBy.ascending ( ( ) => db.tbl.Linha ) ?? "";
			db.param = new List<SqlParameter> {
				SqlDbParameter.create ( SqlFilter.get<int> ( ( ) => db.tbl.Movimento__Ide ), SqlDbType.UniqueIdentifier, movimentoIde )
			};

			return db.list ( );
		}

		private static List<Movimento_Produto> listAdicionais ( Guid ide )
		{
			// 'A' marks additions. The joined rows are sorted by Id, and only the
			// Movimento_Produto part of each is returned.
			String tipo = 'A'.ToString ( );
			List<Movimento_Produto> lista = db.listByJoinProduto_Movimento ( i => 
														   i.Movimento_Produto.Relacionado__Ide.Equals ( ide ) &&
														   i.Movimento_Produto.Tipo.Equals ( tipo ) ).OrderBy ( i => i.Movimento_Produto.Id ).ToList ( )
												 .Select ( i => i.Movimento_Produto ).ToList ( );

			return lista;
		}

		//
		// --- OUTROS MÉTODOS, INTERFACE, ABSTRATOS  ---
		// 

		public static List<Movimento_Produto> listAll ( Guid movimentoIde )
		{
			// Returns the items of one movement ordered by Linha, with related entities and
			// compositions loaded.
			return fillList ( litOnlyMovimentoProduto ( movimentoIde ) );
		}

		public static List<Movimento_Produto> listAllLightToGourmet ( Movimento mov )
		{
			return fillLightListToGourmet ( mov, litOnlyMovimentoProduto ( mov.Ide ) );
		}

		public static List<Movimento_Produto> listByFabricadoIde ( Guid ide )
		{
			// Returns every row linked to this parent, whatever its Tipo, and runs each one
			// through fillList.
			return fillList ( db.Get ( i => i.Relacionado__Ide.Equals ( ide ) ).ToList ( ) );
		}

		public static List<Movimento_Produto> listOnlyMovimentoProdutoByIdes ( List<Guid> ides )
		{
			var db = new Movimento_ProdutoDAL ( );
			// The Ides are written into an IN filter as strings rather than passed as parameters.
			db.where = SqlFilter.inForString<int> ( ( ) => db.tbl.Ide, ides.Select(i => i.ToString()).ToList() ) ?? "";
			db.param = new List<SqlParameter> ( ) { };//evitando null
			return db.list ( );
		}

		// --- OUTROS ---
		/// <summary>
		/// preenche os itens de adicionais e combinados
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="mp"></param>
		private static void fillRelacionados ( Movimento obj, Movimento_Produto mp )
		{
			// Grouping uses only the rows already in obj.Produtos, with no query. Kit items are
			// handled recursively at every depth, while combinations receive only their own
			// additions.
			mp.ItensKit = obj.Produtos.Where(i => i.Relacionado__Ide.Equals ( mp.Ide ) && i.Tipo.Equals ( Entity.Movimento_Produto.TIPO.ITEM_KIT.toStringDescription ( ) ) ).ToList ( );
			mp.Adicionais = obj.Produtos.Where ( i => i.Relacionado__Ide.Equals ( mp.Ide ) && i.Tipo.Equals ( Entity.Movimento_Produto.TIPO.ADICIONAL.toStringDescription ( ) ) ).ToList ( );
			mp.Combinacoes = obj.Produtos.Where ( i => i.Relacionado__Ide.Equals ( mp.Ide ) && i.Tipo.Equals ( Entity.Movimento_Produto.TIPO.COMBINACAO.toStringDescription ( ) ) ).ToList ( );
			foreach (var item in mp.Combinacoes )
				fillAdicionais ( obj, item );
			foreach (var item in mp.ItensKit )
				fillRelacionados ( obj, item );

		}

		private static void fillAdicionais ( Movimento obj, Movimento_Produto mp )
		{
			// Sets mp.Adicionais to the rows in obj.Produtos of type ADICIONAL whose
			// Relacionado__Ide is mp.Ide.
			mp.Adicionais = obj.Produtos.Where ( i => i.Relacionado__Ide.Equals ( mp.Ide ) && 
													  i.Tipo.Equals ( Entity.Movimento_Produto.TIPO.ADICIONAL.toStringDescription ( ) ) ).ToList ( );
		}
	}
}
