/*
 * Reads a product-composition row together with its product, unit and price columns, and builds
 * the select list and LEFT JOIN text that such a query uses.
 */
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util;
using DAL.DataRecords;
using DALCore.Databases;

namespace DAL.DataRecords
{
    public class ProdutoComposicaoDR : ProdutoComposicaoCoreDR
    {

  		/// <summary>
  		/// Fills three nested entities from one reader row, pairing with buildIndexJoinUnidade,
  		/// which prepares the same composition, product and unit records.
  		/// </summary>
  		public Entity.ProdutoComposicao fillJoinUnidade (SqlDataReader dr) {
			Entity.ProdutoComposicao campos = fill (dr);
			campos.Produto = ProdutoDR.fill (dr);
			campos.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill (dr);
			return campos;
		}

		public void buildIndexJoinUnidade (SqlDataReader dr, string alias = null) {
			buildIndex (dr, alias);
			ProdutoDR.buildIndex (dr);
			ProdutoDR.Unidade_VendaDR.buildIndex (dr);
		}

		public void buildIndexJoinPrecos (SqlDataReader dr, string alias = null) {
			buildIndex (dr, alias);
			ProdutoDR.buildIndex (dr);
			ProdutoPrecoDR.buildIndexJoin(dr);
		}

		public string allFieldsForJoinProduto () {
			return allFields () + ", " + ProdutoDR.allFields ();
		}

		/// <summary>
		/// Joins Produto__Codigo to ProdutoDR.Codigo; a null from SqlJoin.join becomes an empty
		/// string, so callers that concatenate still get text.
		/// </summary>
		public string joinForJoinProduto () {
			return ((SqlJoin.join<int> (SqlJoin.TIPO_JOIN.LEFT, ProdutoDR.TABLE_ALIAS, ()=> Produto__Codigo, ()=> ProdutoDR.Codigo, TABLE_ALIAS)) ?? "");
		}

	}
}
