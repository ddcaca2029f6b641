/*
 * Holds one Sintegra summary of documents issued on a date. The documents are given as a range
 * from NumeroNotaInicial to NumeroNotaFinal, with model, series and subseries, plus the total,
 * ICMS base, ICMS, exempt and other amounts and the ICMS rate. BrancoUm, BrancoDois and BrancoTres
 * are string fillers.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Entity.Sintegra
{
    public class Registro61
    {
        /// <summary>
        /// Unlike most record classes here, Registro61 has no QuantRegistro. Sintegra counts it
        /// only through ListRegistro61.Count, so every list entry counts as one record.
        /// </summary>
        public Registro61()
        {
            this.Tipo = 0;
            this.BrancoUm = string.Empty;
            this.BrancoDois = string.Empty;
            this.DataEmissao = Util.Tool.getDefaultDateTime(); ;
            this.Modelo = 0;
            this.Serie = string.Empty;
            this.SubSerie = string.Empty;
            this.NumeroNotaInicial = 0;
            this.NumeroNotaFinal = 0;
            this.ValorTotal = 0;
            this.BaseCalculoIcms = 0;
            this.ValorIcms = 0;
            this.ValorIsencao = 0;
            this.ValorOutras = 0;
            this.AliquotaIcms = 0;
            this.BrancoTres = string.Empty;
        }

        public int Tipo { get; set; }
        public string BrancoUm { get; set; }
        public string BrancoDois { get; set; }
        public DateTime DataEmissao { get; set; }
        public int Modelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public int NumeroNotaInicial { get; set; }
        public int NumeroNotaFinal { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal BaseCalculoIcms { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorIsencao { get; set; }
        public decimal ValorOutras { get; set; }
        public decimal AliquotaIcms { get; set; }
        public string BrancoTres { get; set; }
    }
}
