using DALCore.DataRecords;

namespace DAL.DataRecords
{
   /// <summary>
   /// Keeps the core mapper unchanged under the DAL namespace.
   /// </summary>
   public class TipoJornadaTrabalhoDR : TipoJornadaTrabalhoCoreDR { }
}
