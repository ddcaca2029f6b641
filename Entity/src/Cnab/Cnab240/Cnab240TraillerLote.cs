/*
 * Batch trailer: a record count, and one Totalizacao (count and value) for each of Simples,
 * Vinculada, Caucionada and Descontada. It also holds NumAviso and a CodOcorrenciaRetorno. Every
 * Totalizacao starts at zero and 0m, and nothing here sums SegmentoP values, so the totals stay
 * zero unless a caller fills them.
 */
using System;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Cnab240TraillerLote
    {
        public Controle Controle { get; set; }
        public string Cnab { get; set; }
        public int QtdeRegistros { get; set; }
        public Totalizacao TotalCobrancaSimples { get; set; }
        public Totalizacao TotalCobrancaVinculada { get; set; }
        public Totalizacao TotalCobrancaCaucionada { get; set; }
        public Totalizacao TotalCobrancaDescontada { get; set; }
        public string NumAviso { get; set; }
        public string Cnab2 { get; set; }
        public int CodOcorrenciaRetorno { get; set; }

        public Cnab240TraillerLote()
        {
            Controle = new Controle();
            Cnab = string.Empty;
            QtdeRegistros = 0;
            TotalCobrancaSimples = new Totalizacao();
            TotalCobrancaVinculada = new Totalizacao();
            TotalCobrancaCaucionada = new Totalizacao();
            TotalCobrancaDescontada = new Totalizacao();
            NumAviso = string.Empty;
            Cnab2 = string.Empty;
            CodOcorrenciaRetorno = 0;
        }
    }
}
