/*
 * Extends the core record with a related ProdutoDR, which stays null until assigned.
 */
using DAL.DataRecords;

namespace DAL
{
    public class ProdutoCodigoAdicionalDR: DALCore.DataRecords.ProdutoCodigoAdicionalCoreDR
    {
        public ProdutoDR ProdutoDR = null;
    }
}
