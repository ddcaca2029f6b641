/*
 * Holds one eye's row of a prescription, linked to its parent record through
 * PessoaReceituario__Ide, with the optical values kept as free strings. isValid tells whether the
 * row carries any distance or measurement value, and getStringOlho renders the eye as display
 * text.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class PessoaReceituarioDetalhes
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid PessoaReceituario__Ide { get; set; }
        public int Tipo { get; set; }
        /// <summary>
        /// Stores an OLHO value as an int; the default 0 is neither eye.
        /// </summary>
        public int Olho { get; set; }
        public string EsfLonge { get; set; }
        public string EsfPerto { get; set; }
        public string CilLonge { get; set; }
        public string CilPerto { get; set; }
        public string Eixo { get; set; }
        public string Dnp { get; set; }
        public string Alt { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        /// <summary>
        /// Direito and Esquerdo are aliases of the upper-case members, with the same values and the
        /// same descriptions.
        /// </summary>
        public enum OLHO
        {
            [Description("Direito")]
            DIREITO = 1,
            [Description("Esquerdo")]
            ESQUERDO = 2,
            [Description("Direito")]
            Direito = DIREITO,
            [Description("Esquerdo")]
            Esquerdo = ESQUERDO
        }

        public PessoaReceituarioDetalhes()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.PessoaReceituario__Ide = Guid.Empty;
            this.Tipo = 0;
            this.Olho = 0;
            this.EsfLonge = string.Empty;
            this.EsfPerto = string.Empty;
            this.CilLonge = string.Empty;
            this.CilPerto = string.Empty;
            this.Eixo = string.Empty;
            this.Dnp = string.Empty;
            this.Alt = string.Empty;
            this.DataAlteracao = Util.Tool.getDefaultDateTime();
            this.Status = Registro.Status.ATIVO.toInt();
        }

        /// <summary>
        /// True when any of EsfLonge, CilLonge, Eixo, Dnp or Alt has text; a row with only EsfPerto
        /// or CilPerto filled counts as not valid.
        /// </summary>
        public bool isValid()
        {
            return (EsfLonge.isNotEmpty() || CilLonge.isNotEmpty() || Eixo.isNotEmpty() || Dnp.isNotEmpty()) || Alt.isNotEmpty();
        }

        /// <summary>
        /// Only 1 gives "Direito"; every other value, including 0 and unknown ones, falls through
        /// to "Esquerdo".
        /// </summary>
        [DataMember]
        public string getStringOlho
        {
            get
            {
                if (Olho.Equals(Entity.PessoaReceituarioDetalhes.OLHO.DIREITO.toInt()))
                    return Entity.PessoaReceituarioDetalhes.OLHO.DIREITO.toStringDescription();
                else
                    return Entity.PessoaReceituarioDetalhes.OLHO.ESQUERDO.toStringDescription();
            }
        }
    }
}
