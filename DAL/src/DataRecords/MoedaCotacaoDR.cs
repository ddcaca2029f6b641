/*
 * Inherits all of MoedaCotacaoCoreDR's mapping unchanged, without adding any members.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords {
    public class MoedaCotacaoDR : MoedaCotacaoCoreDR { }
}
