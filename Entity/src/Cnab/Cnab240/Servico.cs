/*
 * Per-segment Servico data (NumRegistro, Segmento, Cnab, CodMovimento) used by SegmentoP, Q and R;
 * the batch header uses ServicoHeader instead.
 */
namespace Entity.Cnab.Cnab240
{
    public class Servico
    {
        public int NumRegistro { get; set; }
        public string Segmento { get; set; }
        public string Cnab { get; set; }
        public int CodMovimento { get; set; }
        public Servico()
        {
            NumRegistro = 0;
            Segmento = string.Empty;
            Cnab = string.Empty;
            CodMovimento = 0;
        }
    }
}
