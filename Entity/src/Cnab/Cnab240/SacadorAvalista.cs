/*
 * TipoInscricao, a long NumInscricao and a Nome for a SegmentoQ's SacadorAvalista, starting at
 * zero or empty.
 */
namespace Entity.Cnab.Cnab240
{
    public class SacadorAvalista
    {
        public int TipoInscricao { get; set; }
        public long NumInscricao { get; set; }
        public string Nome { get; set; }
        public SacadorAvalista()
        {
            TipoInscricao = 0;
            NumInscricao = 0;
            Nome = string.Empty;
        }
    }
}
