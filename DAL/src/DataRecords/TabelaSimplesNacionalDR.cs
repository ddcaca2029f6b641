/*
 * Inherits all of TabelaSimplesNacionalCoreDR's mapping unchanged, without adding any members.
 */
using DALCore.DataRecords;

namespace DAL.DataRecords {
    public class TabelaSimplesNacionalDR : TabelaSimplesNacionalCoreDR {  }
}
