/*
 * Builds and runs two report queries that list stocked products together with their validity
 * records whose date falls within a window. Each static method creates its own DAL object and sets
 * its select, join, where, param and orderby text, then returns the result of listJoinOrderBy, so
 * no state carries over between calls. The where text and the parameter list must stay in step:
 * each placeholder written by SqlFilter.equal, notEqual or between is matched by a SqlDbParameter
 * named through SqlFilter.get on the same column, with the same suffix. list takes its window,
 * branch and optional filters from a parameter object, while listByAgenda uses a fixed window
 * starting today.
 */
using System.Collections.Generic;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Parameters;

namespace BLL.Reports
{
    /// <summary>
    /// Holds only static query builders and no fields, so it needs no instance.
    /// </summary>
    public class RelEstoqueProdutoVencerBLL
    {
        /// <summary>
        /// Fixed filters go first, then optional filters are appended to both db.where and db.param
        /// only when the caller has set them.
        /// </summary>
        public static List<RelEstoqueProdutoVencer> list( RelEstoqueProdutoVencerParameter parameter )
        {
            var db = new RelEstoqueProdutoVencerDAL();
            // Selects every column of the product, its five classification tables and its brand,
            // plus the stock and validity rows, so the result can carry all of this data in one
            // query.
            db.select = db.tbl.ProdutoDR.allFields() + @",
                           " + db.tbl.ProdutoDR.ClasseDR.allFields() + @",
                           " + db.tbl.ProdutoDR.SubclasseDR.allFields() + @",
                           " + db.tbl.ProdutoDR.GrupoDR.allFields() + @",
                           " + db.tbl.ProdutoDR.FamiliaDR.allFields() + @",
                           " + db.tbl.ProdutoDR.MarcaDR.allFields() + @",
                           " + db.tbl.ProdutoDR.Classificacao_MercadologicaDR.allFields() + @",
                           " + db.tbl.EstoqueDR.allFields() + @",
                           " + db.tbl.ValidadeDR.allFields() + @"
                        ";

            // Stock is inner joined to product, so only products that have a stock row appear;
            // classification, brand and validity tables are left joined, so a product missing one
            // of them is not dropped by the join itself.
            db.join = SqlJoin.join( SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, (() => db.tbl.EstoqueDR.Produto), (() => db.tbl.ProdutoDR.Codigo ), db.tbl.EstoqueDR.TABLE_ALIAS ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.ClasseDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Classe), (() => db.tbl.ProdutoDR.ClasseDR.Codigo), "" ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.SubclasseDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Subclasse), (() => db.tbl.ProdutoDR.SubclasseDR.Codigo), "" ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.GrupoDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Grupo), (() => db.tbl.ProdutoDR.GrupoDR.Codigo), "" ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.FamiliaDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Familia), (() => db.tbl.ProdutoDR.FamiliaDR.Codigo), "" ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.MarcaDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Marca), (() => db.tbl.ProdutoDR.MarcaDR.Ide), "" ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoDR.Classificacao_MercadologicaDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), (() => db.tbl.ProdutoDR.Classificacao_MercadologicaDR.Ide), "" ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ValidadeDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Codigo), (() => db.tbl.ValidadeDR.Produto__Codigo), "" ) + @"
                        ";

            db.where = SqlFilter.between( ( () => db.tbl.ValidadeDR.Validade ), null, "IN", "FN" ) + @" AND
                          " + SqlFilter.equal( (() => db.tbl.EstoqueDR.Filial ) ) + @" AND
                          " + SqlFilter.notEqual( (() => db.tbl.ValidadeDR.Status ) ) + @"
                        ";

            // Each parameter is named with SqlFilter.get on the same column, and the same suffix
            // where one is used, as the filter that wrote the placeholder, so the names match the
            // where text.
            List<System.Data.SqlClient.SqlParameter> param = new List<System.Data.SqlClient.SqlParameter>();
            // The bounds of the validity window come from DataSemVenda: StartDate binds the "IN"
            // placeholder and EndDate binds the "FN" one.
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ValidadeDR.Validade ), "IN" ), System.Data.SqlDbType.DateTime, parameter.DataSemVenda.StartDate ));
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ValidadeDR.Validade ), "FN" ), System.Data.SqlDbType.DateTime, parameter.DataSemVenda.EndDate ));
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.EstoqueDR.Filial ) ), System.Data.SqlDbType.Int, parameter.Filial.Codigo ) );
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ValidadeDR.Status ) ), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Todos.toInt() ) );
            db.param = param;

            // A classification code of zero means "any" and adds no filter; db.param is the same
            // list as param, so Add extends the bound parameters.
            if ( parameter.ClassificacaoCollection.Classe.Codigo.isNotZero() )
            {
                db.where += @" AND " + SqlFilter.equal( (() => db.tbl.ProdutoDR.Classe ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ProdutoDR.Classe ) ), System.Data.SqlDbType.Int, parameter.ClassificacaoCollection.Classe.Codigo ) );
            }

            if ( parameter.ClassificacaoCollection.Subclasse.Codigo.isNotZero() )
            {
                db.where += @" AND " + SqlFilter.equal( (() => db.tbl.ProdutoDR.Subclasse ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ProdutoDR.Subclasse ) ), System.Data.SqlDbType.Int, parameter.ClassificacaoCollection.Subclasse.Codigo ) );
            }

            if ( parameter.ClassificacaoCollection.Grupo.Codigo.isNotZero() )
            {
                db.where += @" AND " + SqlFilter.equal( (() => db.tbl.ProdutoDR.Grupo ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ProdutoDR.Grupo ) ), System.Data.SqlDbType.Int, parameter.ClassificacaoCollection.Grupo.Codigo ) );
            }

            if ( parameter.ClassificacaoCollection.Familia.Codigo.isNotZero() )
            {
                db.where += @" AND " + SqlFilter.equal( (() => db.tbl.ProdutoDR.Familia ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ProdutoDR.Familia ) ), System.Data.SqlDbType.Int, parameter.ClassificacaoCollection.Familia.Codigo ) );
            }

            // Brand and market classification are identified by a Guid Ide and are filtered only
            // when that value is not empty.
            if ( parameter.ClassificacaoCollection.Marca.Ide.isNotEmpty() )
            {
                db.where += @" AND " + SqlFilter.equal( (() => db.tbl.ProdutoDR.Marca ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ProdutoDR.Marca ) ), System.Data.SqlDbType.UniqueIdentifier, parameter.ClassificacaoCollection.Marca.Ide ) );
            }

            if ( parameter.ClassificacaoMercadologica.Ide.isNotEmpty() )
            {
                db.where += @" AND " + SqlFilter.equal( (() => db.tbl.ProdutoDR.Classificacao_MercadologicaDR.Ide ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ProdutoDR.Classificacao_MercadologicaDR.Ide ) ), System.Data.SqlDbType.UniqueIdentifier, parameter.ClassificacaoMercadologica.Ide ) );
            }

            // When Inativo is false, this binds false and keeps only products whose Inativo flag
            // is false; when it is true, no filter is added and both active and inactive products
            // are listed.
            if ( !parameter.Inativo )
            {
                db.where += @" AND " + SqlFilter.equal( (() => db.tbl.ProdutoDR.Inativo ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ProdutoDR.Inativo ) ), System.Data.SqlDbType.Bit, parameter.Inativo ) );
            }

            // Zerado set to true excludes stock rows whose quantity equals 0; when it is false,
            // zero-quantity rows stay in the list.
            if ( parameter.Zerado )
            {
                db.where += @" AND " + SqlFilter.notEqual( (() => db.tbl.EstoqueDR.Qtde ) );
                db.param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.EstoqueDR.Qtde ) ), System.Data.SqlDbType.Decimal, 0 ) );
            }

            // Starts empty, so an order value other than the three handled below leaves the query
            // without any sort column.
            db.orderby = string.Empty;
            if ( parameter.OrderByProdutoVencer.Equals( RelEstoqueProdutoVencerParameter.ORDEM_REL_PRODUTO_VENCER.DATA_ASC ) )
                db.orderby += SqlOrderBy.ascending( (() => db.tbl.ValidadeDR.Validade) );

            else if ( parameter.OrderByProdutoVencer.Equals( RelEstoqueProdutoVencerParameter.ORDEM_REL_PRODUTO_VENCER.DESCRICAO ) )
                db.orderby += SqlOrderBy.ascending( (() => db.tbl.ProdutoDR.Nome) );

            else if ( parameter.OrderByProdutoVencer.Equals( RelEstoqueProdutoVencerParameter.ORDEM_REL_PRODUTO_VENCER.CODIGO ) )
                db.orderby += SqlOrderBy.ascending( (() => db.tbl.ProdutoDR.Codigo) );
            
            return db.listJoinOrderBy();
        }

        /// <summary>
        /// Builds the fixed seven-day query from the logged-in branch, with fewer columns and no
        /// optional filters; unlike list, it always excludes zero-quantity stock.
        /// </summary>
        public static List<RelEstoqueProdutoVencer> listByAgenda()
        {
            var db = new RelEstoqueProdutoVencerDAL();
            // Only product, stock and validity columns are selected, because no classification
            // tables are joined here.
            db.select = db.tbl.ProdutoDR.allFields() + @",
                           " + db.tbl.EstoqueDR.allFields() + @",
                           " + db.tbl.ValidadeDR.allFields() + @"
                        ";

            db.join = SqlJoin.join( SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, (() => db.tbl.EstoqueDR.Produto), (() => db.tbl.ProdutoDR.Codigo ), db.tbl.EstoqueDR.TABLE_ALIAS ) + @"
                         " + SqlJoin.join( SqlJoin.TIPO_JOIN.LEFT, db.tbl.ValidadeDR.TABLE_ALIAS, (() => db.tbl.ProdutoDR.Codigo), (() => db.tbl.ValidadeDR.Produto__Codigo), "" ) + @"
                        ";

            // Same filters as the fixed part of list, plus a fixed filter that quantity is not 0.
            db.where = SqlFilter.between( ( () => db.tbl.ValidadeDR.Validade ), null, "IN", "FN" ) + @" AND
                          " + SqlFilter.notEqual( (() => db.tbl.EstoqueDR.Qtde ) ) + @" AND
                          " + SqlFilter.equal( (() => db.tbl.EstoqueDR.Filial ) ) + @" AND
                          " + SqlFilter.notEqual( (() => db.tbl.ValidadeDR.Status ) ) + @"
                        ";

            List<System.Data.SqlClient.SqlParameter> param = new List<System.Data.SqlClient.SqlParameter>();
            // Now.Date drops the time of day, so the window runs from today's midnight to the
            // midnight seven days later, for example from day 10 at 00:00 to day 17 at 00:00.
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ValidadeDR.Validade ), "IN" ), System.Data.SqlDbType.DateTime, System.DateTime.Now.Date ));
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ValidadeDR.Validade ), "FN" ), System.Data.SqlDbType.DateTime, System.DateTime.Now.Date.AddDays(7) ));
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.EstoqueDR.Qtde ) ), System.Data.SqlDbType.Decimal, 0 ) );
            // The branch comes from Login.get at call time rather than from a parameter, so the
            // result depends on the current login.
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.EstoqueDR.Filial ) ), System.Data.SqlDbType.Int, Login.get.Filial.Codigo ) );
            param.Add( SqlDbParameter.create( SqlFilter.get( ( () => db.tbl.ValidadeDR.Status ) ), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Todos.toInt() ) );
            db.param = param;

            // The ?? "" makes sure orderby is set to an empty string rather than null if ascending
            // returns null.
            db.orderby = SqlOrderBy.ascending( (() => db.tbl.ValidadeDR.Validade) ) ?? "";

            return db.listJoinOrderBy();
        }
    }
}
