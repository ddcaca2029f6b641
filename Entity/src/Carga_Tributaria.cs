/*
 * A serializable tax-load row keyed by NCM and Ex, holding national, imported, state and municipal
 * rates over a validity period. Its dates start at Util.Tool.getDefaultDateTime(), and the two
 * string properties show that default as blank text.
 */
using System;
using System.Data.Entity.Core.EntityClient;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Carga_Tributaria
    {
        public int Ordem { get; set; }
        public string NCM { get; set; }
        public string Ex { get; set; }
        public decimal Aliq_Nacional { get; set; }
        public decimal Aliq_Importado { get; set; }
        public int Tabela { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Guid Ide { get; set; }

        public decimal AliqEstadual { get; set; }
        public decimal AliqMunicipal { get; set; }
        public DateTime InicioVigencia { get; set; }
        public DateTime FimVigencia { get; set; }
        public int Status { get; set; }

        public Carga_Tributaria()
        {
            Ide = Guid.Empty;
            Ordem = 0;
            NCM = string.Empty;
            Ex = string.Empty;
            Aliq_Nacional = decimal.Zero;
            Aliq_Importado = decimal.Zero;
            Data_Alteracao = Util.Tool.getDefaultDateTime();

            AliqEstadual = decimal.Zero;
            AliqMunicipal = decimal.Zero;
            InicioVigencia = Util.Tool.getDefaultDateTime();
            FimVigencia = Util.Tool.getDefaultDateTime();

            Status = Util.Enumerators.Registro.Status.Ativo.toInt();
        }

        /// <summary>
        /// Formats the start as dd/MM/yyyy, where '/' becomes the current culture's date separator.
        /// It returns an empty string when isNotDefaultDate reports the placeholder, so an unset
        /// start shows blank.
        /// </summary>
        public string getStrInicioVigencia
        {
            get
            {
                return InicioVigencia.isNotDefaultDate() ? InicioVigencia.ToString("dd/MM/yyyy") : string.Empty;
            }
        }

        /// <summary>
        /// Applies the same rule as the start, to the end of validity.
        /// </summary>
        public string getStrFimVigencia
        {
            get
            {
                return FimVigencia.isNotDefaultDate() ? FimVigencia.ToString("dd/MM/yyyy") : string.Empty;
            }
        }
    }
}
