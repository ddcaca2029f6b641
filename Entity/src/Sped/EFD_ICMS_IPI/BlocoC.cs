/*
 * Models the C block as a single C001, lists of C100 through C860 records and a single C990, all
 * built in the constructor. QuantRegistros adds up the count each record reports. The nested enums
 * give named int codes with Description texts, and RegistroC001 is a one-line record that counts
 * only when its REG_001 is filled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class BlocoC
    {
        /// <summary>
        /// Every child is created here so that QuantRegistros can read and sum them without null
        /// checks. Assigning null to any of them later makes the count throw.
        /// </summary>
        public BlocoC()
        {
            C001 = new RegistroC001();
            C100 = new List<RegistroC100>();
            C300 = new List<RegistroC300>();
            C350 = new List<RegistroC350>();
            C400 = new List<RegistroC400>();
            C495 = new List<RegistroC495>();
            C500 = new List<RegistroC500>();
            C600 = new List<RegistroC600>();
            C700 = new List<RegistroC700>();
            C800 = new List<RegistroC800>();
            C860 = new List<RegistroC860>();
            C990 = new RegistroC990();
        }

        public RegistroC001 C001 { get; set; }

        public List<RegistroC100> C100 { get; set; }

        public List<RegistroC300> C300 { get; set; }

        public List<RegistroC350> C350 { get; set; }

        public List<RegistroC400> C400 { get; set; }

        public List<RegistroC495> C495 { get; set; }

        public List<RegistroC500> C500 { get; set; }

        public List<RegistroC600> C600 { get; set; }

        public List<RegistroC700> C700 { get; set; }

        public List<RegistroC800> C800 { get; set; }

        public List<RegistroC860> C860 { get; set; }

        public RegistroC990 C990 { get; set; }

        /// <summary>
        /// The total does not depend on C001, so list children are counted even when C001.REG_001
        /// is empty. Example: C001 and C990 filled plus one C100 reporting 4 lines gives 1 + 4 + 1
        /// = 6.
        /// </summary>
        public int QuantRegistros => this.C001.QuantRegistros + this.C100.Sum(i => i.QuantRegistros) + this.C300.Sum(i => i.QuantRegistros) + this.C350.Sum(i => i.QuantRegistros) + this.C400.Sum(i => i.QuantRegistros) + this.C495.Sum(i => i.QuantRegistros) + this.C500.Sum(i => i.QuantRegistros) + this.C600.Sum(i => i.QuantRegistros) + this.C700.Sum(i => i.QuantRegistros) + this.C800.Sum(i => i.QuantRegistros) + this.C860.Sum(i => i.QuantRegistros) + this.C990.QuantRegistros;

        #region enum
        /// <summary>
        /// Several names share the two values, so parsing Entrada or ENTRADA both yield 0. Each
        /// alias repeats the Description of its value, so a text lookup matches whichever name is
        /// resolved.
        /// </summary>
        public enum IND_OPER
        {
            [Description("Entrada")]
            ENTRADA = 0,
            [Description("Saida")]
            SAIDA = 1,
            [Description("Entrada")]
            Entrada = ENTRADA,
            [Description("Entrada")]
            EntradaTerceirosEmitidosContribuinte = ENTRADA,
            [Description("Saida")]
            Saida = SAIDA,
            [Description("Saida")]
            SaidaPrestacaoServicoMercadoria = SAIDA,
        }

        /// <summary>
        /// EMissao_PROPRIA is a second name for PROPRIA (0) and carries the same description.
        /// </summary>
        public enum IND_EMIT
        {
            [Description("Própria")]
            PROPRIA = 0,
            [Description("Terceiros")]
            TERCEIROS = 1,
            [Description("Própria")]
            EMissao_PROPRIA = PROPRIA,
        }
        #endregion
    }

    public class RegistroC001
    {
        public string REG_001 { get; set; }

        public int IND_MOV_002 { get; set; }

        /// <summary>
        /// Counts one line when StringExtension.isEmpty reports REG_001 as filled, and zero
        /// otherwise.
        /// </summary>
        public int QuantRegistros => StringExtension.isEmpty(this.REG_001)? 0 : 1;

        /// <summary>
        /// COM_DADOS and Com_Dados_de_Bloco share the value 0 and the same description.
        /// </summary>
        public enum IND_MOV
        {
            [Description("Com dados informados")]
            COM_DADOS = 0,
            [Description("Sem dados informados")]
            SEM_DADOS = 1,
            [Description("Com dados informados")]
            Com_Dados_de_Bloco = COM_DADOS,
        }
    }
}
