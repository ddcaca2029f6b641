/*
 * A menu report entry identified by an integer Codigo and a Nome.
 */
namespace Entity.Reports {
    public interface IMenuReportMaster {
        int Codigo { get; set; }
        string Nome { get; set; }
    }
}
