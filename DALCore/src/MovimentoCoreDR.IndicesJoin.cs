/*
 * Prepares a joined movement query reader by having this record and every related record run
 * buildIndex against the same SqlDataReader.
 */
using DALCore.Databases;
using Entity;

namespace DALCore.DataRecords
{
	public partial class MovimentoCoreDR : DataRecord<Movimento>
	{
		public override void buildIndexJoin(System.Data.SqlClient.SqlDataReader dr, string alias = null)
		{
			// Only this record receives the alias; the related records below, including nested
			// ones such as FilialDR.CidadesDR, get the reader alone.
			buildIndex(dr, alias);

			OperacaoDR.buildIndex(dr);
			CaixaDR.buildIndex(dr);
			FilialDR.buildIndex(dr);
			FilialDR.CidadesDR.buildIndex(dr);
			Cli_ForDR.buildIndex(dr);
			Cli_ForDR.CidadesDR.buildIndex(dr);
			Cli_ForDR.Tabela_ObrigatoriaDR.buildIndex(dr);
			Cli_ForDR.PaisDR.buildIndex(dr);
			Cli_ForDR.Vendedor_ObrigatorioDR.buildIndex(dr);
			VendedorDR.buildIndex(dr);
			VendedorDR.CaixaPadraoDR.buildIndex(dr);
			NFeDR.buildIndex(dr);
			NFCeDR.buildIndex(dr);
			MDFeDR.buildIndex(dr);
			CFeDR.buildIndex(dr);
			NFSeDR.buildIndex(dr);
			ConferidoPorDR.buildIndex(dr);
		}
	}
}
