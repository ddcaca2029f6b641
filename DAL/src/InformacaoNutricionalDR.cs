/*
 * Record type for InformacaoNutricional, adding nothing to its core record.
 */
namespace DAL
{
    public class InformacaoNutricionalDR: DALCore.DataRecords.InformacaoNutricionalCoreDR
    {
    }
}
