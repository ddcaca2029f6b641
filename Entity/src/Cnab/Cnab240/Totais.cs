/*
 * File-level counts of lotes, registros and reconciliation accounts for Cnab240Trailler, all
 * starting at zero.
 */
namespace Entity.Cnab.Cnab240
{
    public class Totais
    {
        public int QtdeLotes { get; set; }
        public int QtdeRegistros { get; set; }
        public int QtdeContasConciliacao { get; set; }
        public Totais()
        {
            QtdeLotes = 0;
            QtdeRegistros = 0;
            QtdeContasConciliacao = 0;
        }
    }
}
