/*
 * Holds a Sintegra totals record: CNPJ, state registration, a list of totalizer strings, and
 * counts of existing records and of type-90 records. The constructor creates an empty list, so
 * ListTotalizadorRegistros can be appended to without a null check.
 */
using System.Collections.Generic;
using Util.Extensions;

namespace Entity.Sintegra
{
    public class Registro90
    {
        public Registro90()
        {
            this.Tipo = 0;
            this.Cnpj = string.Empty;
            this.InscricaoEstadual = string.Empty;
            this.ListTotalizadorRegistros = new List<string>();
            this.TotalRegistrosExistentes = 0;
            this.NumeroRegistrosTipo90 = 0;
            this.RegistrosTotalizados = string.Empty;
        }
        public int Tipo { get; set; }
        public string Cnpj { get; set; }
        public string InscricaoEstadual { get; set; }
        public List<string> ListTotalizadorRegistros { get; set; }
        public int TotalRegistrosExistentes { get; set; }
        public int NumeroRegistrosTipo90 { get; set; }
        public string RegistrosTotalizados { get; set; }

        /// <summary>
        /// Returns 0 when Tipo passes isZero, otherwise 1.
        /// </summary>
        public int QuantRegistro => this.Tipo.isZero() ? 0 : 1;
    }
}
