/*
 * Describes the nutrition facts of a serving: the portion size, a household measure made of a
 * whole count, a fraction and a unit, and an amount plus a Vd figure for energy and each nutrient.
 * The portion unit, the fraction and the household measure are stored as text holding an enum
 * number, and the get properties turn that text back into the matching enum member's description
 * for display. The has methods test single text fields, and hasAnyInfo combines them with zero
 * checks over the numbers to tell whether anything was filled in.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    [DataContract]
    public class InformacaoNutricional
    {
        /// <summary>
        /// Public, static and writable, so a change made anywhere is seen by every instance and
        /// every caller.
        /// </summary>
        public static string SEPARATOR = "@";

        /// <summary>
        /// Members are numbered 0 to 26 without gaps; MedidaCaseira stores one of these numbers as
        /// text, and getMedidaCaseira maps it back to the member.
        /// </summary>
        public enum MEDIDA_CASEIRA
        {
            [Description("Colher(es) de Sopa")]
            COLHERES_SOPA = 0,
            [Description("Colher(es) de Café")]
            COLHERES_CAFE = 1,
            [Description("Colher(es) de Chá")]
            COLHERES_CHA = 2,
            [Description("Xícara(s)")]
            XICARAS = 3,
            [Description("De Xícara(s)")]
            DE_XICARAS = 4,
            [Description("Unidade(s)")]
            UNIDADES = 5,
            [Description("Pacote(s)")]
            PACOTES = 6,
            [Description("Fatia(s)")]
            FATIAS = 7,
            [Description("Fatia(s) Fina(s)")]
            FATIAS_FINAS = 8,
            [Description("Pedaço(s)")]
            PEDACOS = 9,
            [Description("Folha(s)")]
            FOLHAS = 10,
            [Description("Pão(es)")]
            PAES = 11,
            [Description("Biscoito(s)")]
            BISCOITOS = 12,
            [Description("Bisnaguinha(s)")]
            BISNAGUINHAS = 13,
            [Description(" Disco(s)")]
            DISCOS = 14,
            [Description("Copo(s)")]
            COPOS = 15,
            [Description("Porção(ões)")]
            PORCOES = 16,
            [Description("Tablete(s)")]
            TABLETES = 17,
            [Description("Sache(s)")]
            SACHES = 18,
            [Description("Almôndega(s)")]
            ALMONDEGAS = 19,
            [Description("Bife(s)")]
            BIFES = 20,
            [Description("Filé(s)")]
            FILES = 21,
            [Description("Concha(s)")]
            CONCHAS = 22,
            [Description("Bala(s)")]
            BALAS = 23,
            [Description("Prato(s) Fundo(s)")]
            PRATOS_FUNDOS = 24,
            [Description("Pitada(s)")]
            PITADAS = 25,
            [Description("Lata(s)")]
            LATAS = 26
        }

        /// <summary>
        /// Fractions that go with MedidaCaseiraInteira; the stored number is the member's position,
        /// not the fraction's value, so PARA_12 is 3 rather than a half.
        /// </summary>
        public enum MEDIDA_CASEIRA_DECIMAL
        {
            [Description("Para 0")]
            PARA_0 = 0,
            [Description("Para 1/4")]
            PARA_14 = 1,
            [Description("Para 1/3")]
            PARA_13 = 2,
            [Description("Para 1/2")]
            PARA_12 = 3,
            [Description("Para 2/3")]
            PARA_23 = 4,
            [Description("Para 3/4")]
            PARA_34 = 5
        }


        /// <summary>
        /// UnidadePorcao holds one of these numbers as text; for example, "1" reads back through
        /// getUnidadePorcao as MILILITRO's description.
        /// </summary>
        public enum UNIDADE_PORCAO
        {
            [Description("g")]
            GRAMA = 0,
            [Description("ml")]
            MILILITRO = 1,
            [Description("u")]
            UNIDADE = 2
        }

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Porcao { get; set; }
        public string UnidadePorcao { get; set; }
        public int MedidaCaseiraInteira { get; set; }
        public string MedidaCaseiraDecimal { get; set; }
        public string MedidaCaseira { get; set; }
        /// <summary>
        /// ValorCalorico and Colesterol are whole numbers, while the other amounts and all the Vd
        /// figures are decimals.
        /// </summary>
        public int ValorCalorico { get; set; }
        public decimal ValorCaloricoVd { get; set; }
        public decimal Carboidrato { get; set; }
        public decimal CarboidratoVd { get; set; }
        public decimal Proteina { get; set; }
        public decimal ProteinaVd { get; set; }
        public decimal GorduraTotal { get; set; }
        public decimal GorduraTotalVd { get; set; }
        public decimal GorduraSaturada { get; set; }
        public decimal GorduraSaturadaVd { get; set; }
        public decimal GorduraTrans { get; set; }
        public decimal GorduraTransVd { get; set; }
        public int Colesterol { get; set; }
        public decimal ColesterolVd { get; set; }
        public decimal Fibra { get; set; }
        public decimal FibraVd { get; set; }
        public decimal Calcio { get; set; }
        public decimal CalcioVd { get; set; }
        public decimal Ferro { get; set; }
        public decimal FerroVd { get; set; }
        public decimal Sodio { get; set; }
        public decimal SodioVd { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public InformacaoNutricional()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.MedidaCaseiraInteira = this.Porcao = Colesterol = ValorCalorico = 0;
            // The three enum-number text fields start empty rather than null, so their get
            // properties return an empty string until a number is stored.
            this.MedidaCaseiraDecimal = this.MedidaCaseira = this.UnidadePorcao = string.Empty;
            this.SodioVd = Sodio = FerroVd = Ferro = CalcioVd = Calcio = FibraVd = Fibra = ColesterolVd = GorduraTransVd = GorduraTrans = GorduraSaturadaVd = GorduraSaturada = GorduraTotalVd = GorduraTotal = ProteinaVd = Proteina = CarboidratoVd = Carboidrato = ValorCaloricoVd = 0;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Status = (int)Util.Enumerators.Registro.Status.ATIVO;
        }

        /// <summary>
        /// Fixed placeholder texts, five asterisks for a value and four for a percentage, returned
        /// whatever the instance holds.
        /// </summary>
        public string get360DefaultValue
        {
            get
            {
                return "*****";
            }
        }

        public string get360DefaultPerc
        {
            get
            {
                return "****";
            }
        }

        public bool hasUnidadePorcao()
        {
            return UnidadePorcao.isNotEmpty();
        }

        public bool hasMedidaCaseiraDecimal()
        {
            return MedidaCaseiraDecimal.isNotEmpty();
        }

        public bool hasMedidaCaseira()
        {
            return MedidaCaseira.isNotEmpty();
        }

        /// <summary>
        /// ORs one check per field from Ide through SodioVd and stops at the first one that is set;
        /// DataAlteracao and Status are never consulted, so changing only those leaves the result
        /// unchanged.
        /// </summary>
        public bool hasAnyInfo()
        {
            return this.Ide.isNotEmpty() || this.Porcao.isNotZero() || hasUnidadePorcao() || this.MedidaCaseiraInteira.isNotZero() || hasMedidaCaseiraDecimal() || hasMedidaCaseira() || this.ValorCalorico.isNotZero() || this.ValorCaloricoVd.isNotZero() || this.Carboidrato.isNotZero() || this.CarboidratoVd.isNotZero() || this.Proteina.isNotZero() || this.ProteinaVd.isNotZero() || this.GorduraTotal.isNotZero() || this.GorduraTotalVd.isNotZero() || this.GorduraSaturada.isNotZero() || this.GorduraSaturadaVd.isNotZero() || this.GorduraTrans.isNotZero() || this.GorduraTransVd.isNotZero() || this.Colesterol.isNotZero() || this.ColesterolVd.isNotZero() || this.Fibra.isNotZero() || this.FibraVd.isNotZero() || this.Calcio.isNotZero() || this.CalcioVd.isNotZero() || this.Ferro.isNotZero() || this.FerroVd.isNotZero() || this.Sodio.isNotZero() || this.SodioVd.isNotZero();
        }

        public string getUnidadePorcao
        {
            get
            {
                // Parses the stored text with toInt, casts it to the enum and returns that
                // member's description; "0" yields GRAMA's description, while an empty field
                // returns an empty string before any parsing.
                return UnidadePorcao.isEmpty() ? string.Empty : ((UNIDADE_PORCAO)UnidadePorcao.toInt()).toStringDescription();
            }
        }

        public string getMedidaCaseiraDecimal
        {
            get
            {
                // Same parse and cast as getUnidadePorcao, but over MEDIDA_CASEIRA_DECIMAL; a
                // stored "3" gives the PARA_12 member.
                return MedidaCaseiraDecimal.isEmpty() ? string.Empty : ((MEDIDA_CASEIRA_DECIMAL)MedidaCaseiraDecimal.toInt()).toStringDescription();
            }
        }

        public string getMedidaCaseira
        {
            get
            {
                // Same parse and cast over MEDIDA_CASEIRA; a stored "14" resolves to DISCOS.
                return MedidaCaseira.isEmpty() ? string.Empty : ((MEDIDA_CASEIRA)MedidaCaseira.toInt()).toStringDescription();
            }
        }
    }
}
