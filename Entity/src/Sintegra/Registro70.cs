/*
 * Holds one Sintegra document record with freight: issuer CNPJ, state registration, date, UF,
 * model, series, subseries, number and CFOP. It then carries the total, ICMS base, ICMS, exempt
 * and Outras amounts, the freight mode as an int and the Situação text. There is no QuantRegistro
 * here; Sintegra counts ListRegistro70 entries by Count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Entity.Sintegra
{
    public class Registro70
    {
        public Registro70()
        {
            this.Tipo = 0;
            this.Cnpj = string.Empty;
            this.InscricaoEstadual = string.Empty;
            this.DataEmissao = Util.Tool.getDefaultDateTime();
            this.Uf = string.Empty;
            this.Modelo = 0;
            this.Serie = string.Empty;
            this.Subserie = string.Empty;
            this.Numero = 0;
            this.Cfop = 0;
            this.ValorTotal = 0;
            this.BaseCalculoIcms = 0;
            this.ValorIcms = 0;
            this.ValorIsencao = 0;
            this.Outras = 0;
            this.ModalidadeDoFrete = 0;
            // Situação starts as an empty string. SITUACAO_DOC_FISCAL in Sintegra.cs pairs each
            // situation with a one-character Description, which fits a string field like this one.
            this.Situação = string.Empty;
        }
        public int Tipo { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoEstadual { get; set; }
        public DateTime DataEmissao { get; set; }
        public string Uf { get; set; }
        public int Modelo { get; set; }
        public string Serie { get; set; }
        public string Subserie { get; set; }
        public int Numero { get; set; }
        public int Cfop { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal BaseCalculoIcms { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorIsencao { get; set; }
        public decimal Outras { get; set; }
        public int ModalidadeDoFrete { get; set; }
        public string Situação { get; set; }
    }
}
