/*
 * Gathers every record of one Sintegra file into a single object. Registro10, Registro11,
 * Registro88Sme and Registro88Sms are single instances, and every other record type is a list. Two
 * nested enums give the operation nature and the fiscal document situation, each value with its
 * Description text. The constructor creates every member, so all lists start empty and
 * QuantRegistros can be read at once; it adds each single record's QuantRegistro to each list's
 * Count.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Entity.Sintegra
{
    public class Sintegra
    {
        /// <summary>
        /// Only values 1 to 3 are distinct; the later names are aliases of them. Each alias repeats
        /// its target's Description, so looking up the Description of a value gives the same text
        /// whichever name Enum.ToString picks for it.
        /// </summary>
        public enum TIPO_NATUREZA_OPERACAO
        {
            [Description("Interestaduais - somente operações sujeitas ao regime de ST")]
            INTERESTADUAL_COM_ST = 1, 
            [Description("Interestaduais - operações com ou sem ST")]
            INTERESTADUAL_COM_OU_SEM_ST = 2, 
            [Description("Totalidade das operações do informante")]
            TODAS_OPERACOES = 3,
            // SintegraBLL's spellings: INTERESTADUAIS is the nature that allows the inventory and keeps every movement,
            // ESTADUAIS the one that keeps only interstate ST items; a UF is asked for the two interstate natures.
            [Description("Totalidade das operações do informante")]
            INTERESTADUAIS = TODAS_OPERACOES,
            [Description("Interestaduais - somente operações sujeitas ao regime de ST")]
            ESTADUAIS = INTERESTADUAL_COM_ST,
            [Description("Interestaduais - operações com ou sem ST")]
            INTERESTADUAL = INTERESTADUAL_COM_OU_SEM_ST,
            [Description("Interestaduais - somente operações sujeitas ao regime de ST")]
            EXTERIOR = INTERESTADUAL_COM_ST,
        }
        /// <summary>
        /// The Descriptions are one-character codes, not phrases. DENEGADO and INUTILIZADO alias
        /// values 5 and 6 with the same codes, "2" and "4".
        /// </summary>
        public enum SITUACAO_DOC_FISCAL
        {
            [Description("N")]
            NORMAL = 1, 
            [Description("S")]
            CANCELADA = 2, 
            [Description("E")]
            EXTEMPORANEO_NORMAL = 3, 
            [Description("X")]
            EXTEMPORANEO_CANCELADO = 4, 
            [Description("2")]
            DENEGADA = 5, 
            [Description("4")]
            INUTILIZADA = 6,
            [Description("2")] DENEGADO = DENEGADA,
            [Description("4")] INUTILIZADO = INUTILIZADA
        }

        /// <summary>
        /// Every property is set to a new object or an empty list here. QuantRegistros dereferences
        /// all of them, so any property later set to null makes reading it throw
        /// NullReferenceException.
        /// </summary>
        public Sintegra()
        {
            this.Registro10 = new Registro10();
            this.Registro11 = new Registro11();
            this.ListRegistro50 = new List<Registro50>();
            this.ListRegistro51 = new List<Registro51>();
            this.ListRegistro53 = new List<Registro53>();
            this.ListRegistro54 = new List<Registro54>();
            this.ListRegistro61 = new List<Registro61>();
            this.ListRegistro61R = new List<Registro61R>();
            this.ListRegistro70 = new List<Registro70>();
            this.ListRegistro74 = new List<Registro74>();
            this.ListRegistro75 = new List<Registro75>();
            this.Registro88Sme = new Registro88Sme();
            this.Registro88Sms = new Registro88Sms();
            this.ListRegistro88Stes = new List<Registro88Stes>();
            this.ListRegistro88Stitnf = new List<Registro88Stitnf>();
            this.ListRegistro88Ean = new List<Registro88Ean>();
            this.ListRegistro90 = new List<Registro90>();
        }

        public Registro10 Registro10 { get; set; }
        public Registro11 Registro11 { get; set; }
        public List<Registro50> ListRegistro50 { get; set; }
        public List<Registro51> ListRegistro51 { get; set; }
        public List<Registro53> ListRegistro53 { get; set; }
        public List<Registro54> ListRegistro54 { get; set; }
        public List<Registro61> ListRegistro61 { get; set; }
        public List<Registro61R> ListRegistro61R { get; set; }
        public List<Registro70> ListRegistro70 { get; set; }
        public List<Registro74> ListRegistro74 { get; set; }
        public List<Registro75> ListRegistro75 { get; set; }
        public Registro88Sme Registro88Sme { get; set; }
        public Registro88Sms Registro88Sms { get; set; }
        public List<Registro88Stes> ListRegistro88Stes { get; set; }
        public List<Registro88Stitnf> ListRegistro88Stitnf { get; set; }
        public List<Registro88Ean> ListRegistro88Ean { get; set; }
        public List<Registro90> ListRegistro90 { get; set; }

        /// <summary>
        /// Single records contribute their own QuantRegistro and lists contribute their Count, so a
        /// list entry always counts as one whatever its Tipo. For example, suppose Registro10 and
        /// Registro11 each report 1, there are three Registro50 items and one Registro90, and
        /// everything else is empty or reports 0. The total is then 1 + 1 + 3 + 1 = 6.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return (this.Registro10.QuantRegistro
                    + this.Registro11.QuantRegistro
                    + this.ListRegistro50.Count
                    + this.ListRegistro51.Count
                    + this.ListRegistro53.Count
                    + this.ListRegistro54.Count
                    + this.ListRegistro61.Count
                    + this.ListRegistro61R.Count
                    + this.ListRegistro70.Count
                    + this.ListRegistro74.Count
                    + this.ListRegistro75.Count
                    + this.Registro88Sme.QuantRegistro
                    + this.Registro88Sms.QuantRegistro
                    + this.ListRegistro88Ean.Count
                    + this.ListRegistro88Stes.Count
                    + this.ListRegistro88Stitnf.Count
                    + this.ListRegistro90.Count);
            }
        }
    }
}
