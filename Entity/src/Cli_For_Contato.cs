/*
 * Holds one contact or dependent attached to a client/supplier record through Cli_For__Ide. The
 * constructor gives the strings empty values, the dates the shared default and the codes their
 * first enum values, so the object can be bound or saved before anything is set. The read-only
 * helpers turn the stored int codes for contact kind and person type back into one-letter labels
 * taken from their enum descriptions.
 */
using System;
using System.ComponentModel;
using Util.Extensions;
using static Util.Enumerators.Registro;
using static Util.Tool;

namespace Entity
{
    [Serializable]
    public class Cli_For_Contato
    {
        /// <summary>
        /// Tipo stores these values as ints, and their descriptions supply the text that
        /// getTipoExtenso shortens to one letter.
        /// </summary>
        public enum TipoContato
        {
            [Description("Contato")]
            Contato = 1,
            [Description("Dependente")]
            Dependente = 2,
        }
        public Guid Ide { get; set; }

        public int Id { get; set; }

        public Guid Cli_For__Ide { get; set; }

        public int Tipo { get; set; }

        public string Nome { get; set; }

        public string InscricaoEstadual { get; set; }

        public string Telefone { get; set; }

        public string Email { get; set; }

        public DateTime Data_Alteracao { get; set; }

        public int Status { get; set; }

        public DateTime NascimentoDependente { get; set; }

        public int TipoFisicaOuJuridica { get; set; }

        public string Cnpj { get; set; }

        public Cli_For_Contato()
        {
            Ide = Cli_For__Ide = Guid.Empty;
            Tipo = TipoContato.Contato.toInt();
            Nome = InscricaoEstadual = Telefone = Email = Cnpj = string.Empty;
            Data_Alteracao = getDefaultDateTime();
            Status = (int)Util.Enumerators.Registro.Status.ATIVO;
            NascimentoDependente = getDefaultDateTime();
            TipoFisicaOuJuridica = Cli_For.FISICA_JURIDICA.FISICA.toInt();
        }

        #region /PROPRIEDADES NÃO MAPEADAS/
        public string getTipoExtenso
        {
            // Casts Tipo back to TipoContato and keeps the first character of its description, so
            // Tipo 2 gives "Dependente" and then "D".
            get { return ((TipoContato)Tipo).toStringDescription().Substring(0, 1); }
        }

        public string getTipoFisicaOuJuridica
        {
            get { return ((Cli_For.FISICA_JURIDICA)TipoFisicaOuJuridica).toStringDescription().Substring(0, 1); }
        }

        public bool isTipoJuridica()
        {
            // Compares against the int code of JURIDICA; the constructor default FISICA makes this
            // false until TipoFisicaOuJuridica is changed.
            return TipoFisicaOuJuridica.Equals(Cli_For.FISICA_JURIDICA.JURIDICA.toInt());
        }

        #endregion
    }
}
