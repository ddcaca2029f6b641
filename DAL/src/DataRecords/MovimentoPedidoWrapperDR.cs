/*
 * Maps a read-only query of a product with its classifications, unit and CEST into a
 * MovimentoPedidoWrapper. allFields and joinAllTables produce the SELECT list and the joins,
 * buildIndexJoin then locates every column on the reader, and fillJoin builds one wrapper per row.
 * getParameters, the insert and update builders, plain fill and plain buildIndex all throw
 * NotSupportedException.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords;

public class MovimentoPedidoWrapperDR : DataRecord<Entity.MovimentoPedidoWrapper> {
    public override string TABLE_NAME { get; } = "MovimentoPedido";
    public override string TABLE_ALIAS { get; } = "MovimentoPedido AS MovimentoPedidoDR";
    /// <summary>
    /// The key is compared on the product's Codigo, not on a column of MovimentoPedido.
    /// </summary>
    public override string PK => SqlFilter.equalOnlyField(() => ProdutoDR.Codigo);
    public ProdutoDR ProdutoDR = new ProdutoDR();

    public override Entity.MovimentoPedidoWrapper fillJoin(SqlDataReader dr) {
        var obj = new Entity.MovimentoPedidoWrapper();
        obj.Produto = ProdutoDR.fill(dr);
        // Nested records come from ProdutoDR's child records, so buildIndexJoin must have indexed
        // each of them first.
        obj.Produto.objClasse = ProdutoDR.ClasseDR.fill(dr);
        obj.Produto.objSubclasse = ProdutoDR.SubclasseDR.fill(dr);
        obj.Produto.objGrupo = ProdutoDR.GrupoDR.fill(dr);
        obj.Produto.objFamilia = ProdutoDR.FamiliaDR.fill(dr);
        obj.Produto.objMarca = ProdutoDR.MarcaDR.fill(dr);
        obj.Produto.Unidade = ProdutoDR.Unidade_VendaDR.fill(dr);
        obj.Produto.CESTobj = ProdutoDR.CESTDR.fill(dr);
        return obj;
    }

    public override void buildIndexJoin(SqlDataReader dr, string? alias = null) {
        ProdutoDR.buildIndex(dr);
        ProdutoDR.ClasseDR.buildIndex(dr);
        ProdutoDR.SubclasseDR.buildIndex(dr);
        ProdutoDR.GrupoDR.buildIndex(dr);
        ProdutoDR.FamiliaDR.buildIndex(dr);
        ProdutoDR.MarcaDR.buildIndex(dr);
        ProdutoDR.Unidade_VendaDR.buildIndex(dr);
        ProdutoDR.CESTDR.buildIndex(dr);
    }

    public override string allFields(string? alias = null) => @"
                            " + ProdutoDR.selectJoinClassificacoesUnidade() + @" ,
                            " + ProdutoDR.CESTDR.allFields();

    /// <summary>
    /// CEST is joined LEFT OUTER on Produto.CEST = CEST.Ide, so a product without a CEST still
    /// returns a row, with null CEST columns.
    /// </summary>
    public string joinAllTables() => @"
                            " + ProdutoDR.joinClassificacoesUnidade() + @"
                            " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER,
            ProdutoDR.CESTDR.TABLE_ALIAS, () => ProdutoDR.CEST, () => ProdutoDR.CESTDR.Ide) + @"
                            ";

    /// <summary>
    /// Writing is not supported, because this record serves only the joined read.
    /// </summary>
    public override SqlParameter[] getParameters(Entity.MovimentoPedidoWrapper obj) {
        throw new NotSupportedException();
    }

    public override string allInsert() {
        throw new NotSupportedException();
    }

    public override string allInsertValues() {
        throw new NotSupportedException();
    }

    public override string allUpdateValues() {
        throw new NotSupportedException();
    }

    public override Entity.MovimentoPedidoWrapper fill(SqlDataReader dr) {
        throw new NotSupportedException();
    }

    public override void buildIndex(SqlDataReader dr, string? alias = null) {
        throw new NotSupportedException();
    }
}
