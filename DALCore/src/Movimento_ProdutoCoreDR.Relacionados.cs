/*
 * Describes the Movimento_Produto table to the DataRecord base: its table name, an alias naming
 * the table after this class, and one related-entity data record per field, each created along
 * with this record.
 */
using DALCore.Databases;
using Entity;
      
namespace DALCore.DataRecords
{
public partial class Movimento_ProdutoCoreDR : DataRecord<Movimento_Produto>
{
		public override string  TABLE_NAME { get; } = "Movimento_Produto";
		public override string  TABLE_ALIAS { get; } = "Movimento_Produto AS Movimento_ProdutoCoreDR";
		public FilialCoreDR FilialDR = new FilialCoreDR();
		public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();
		/// <summary>
		/// This field and Cancelado_FuncionarioObjDR are separate instances of one type, as are
		/// Movimento_OrigemDR and MovimentoDR, so the two relations never share an object.
		/// </summary>
		public FuncionarioCoreDR VendedorDR = new FuncionarioCoreDR();
		public FuncionarioCoreDR Cancelado_FuncionarioObjDR = new FuncionarioCoreDR();
		public DeliveryCoreDR DeliveryDR = new DeliveryCoreDR();
		public MovimentoCoreDR Movimento_OrigemDR = new MovimentoCoreDR();
		public MovimentoCoreDR MovimentoDR = new MovimentoCoreDR();
		public TransferenciaCoreDR TransferenciaDR = new TransferenciaCoreDR();
		public ProdutoGradeCoreDR ProdutoGradeDR = new ProdutoGradeCoreDR();
		public ProdutoComposicaoCoreDR ProdutoComposicaoDR = new ProdutoComposicaoCoreDR();
		public TabelaPrecoCoreDR TabelaPrecoDR = new TabelaPrecoCoreDR();
}

}
