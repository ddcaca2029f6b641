/*
 * Payer identity and address for a SegmentoQ. NumInscricao is Int64, so values above int's
 * 2,147,483,647 fit. Cep and SufixoCep are separate ints, so leading zeros in either part are not
 * kept.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    public class DadosPagador
    {
        public int TipoInscricao { get; set; }
        public Int64 NumInscricao { get; set; }
        public string Nome { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public int Cep { get; set; }
        public int SufixoCep { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public DadosPagador()
        {
            TipoInscricao = 0;
            NumInscricao = 0;
            Nome = string.Empty;
            Endereco = string.Empty;
            Bairro = string.Empty;
            Cep = 0;
            SufixoCep = 0;
            Cidade = string.Empty;
            Uf = string.Empty;
        }
    }
}
