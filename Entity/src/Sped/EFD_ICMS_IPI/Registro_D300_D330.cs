using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// A communication service summary. Its count covers its D301 and D310 children.
    /// </summary>
    public class RegistroD300
    {
        /*
          D300 - SERVIÇOS DE TELECOMUNICAÇÕES (CÓDIGO 21)
          Registro que tem por objetivo registrar as informações da prestação dos serviços de comunicação, comercializado previamente ou não, quaisquer que
          sejam as modalidades de contratação, como por exemplo, acesso à Internet, serviço prestado por Assinante – VC1, serviço prestado por Assinante -
          VC2 e outros.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “"D300"

        // 002 COD_MOD C
        public string COD_MOD_002 { get; set; } // R - Código do modelo do documento fiscal, conforme a Tabela 4.1.1- Tabela de Documentos Fiscais

        // 003 SER C
        public string Ser { get; set; } // R - Série do documento fiscal

        // 004 SUB C
        public string Sub { get; set; } //(A) - Subsérie do documento fiscal

        // 005 NUM_DOC_INI C
        public string NUM_DOC_INI_005 { get; set; } // R - Número que identifica o documento fiscal inicial

        // 006 NUM_DOC_FIN C
        public string NUM_DOC_FIN_006 { get; set; } // R - Número que identifica o documento fiscal final
        // Campo ignorado na validação do programa, caso o preenchimento das datas esteja preenchido com os dados da primeira e da última  nota do rateio.

        // 007 CST_ICMS C
        public string CST_ICMS_007 { get; set; } // R - Código da Situação tributária, conforme a Tabela 4.3.1

        // 008 CFOP N
        public string Cfop { get; set; } // R - Código Fiscal de Operação e de Prestação (CFOP)

        // 009 ALIQ_ICMS N
        public string ALIQ_ICMS_009 { get; set; } // R - Alíquota do ICMS

        // 020 DT_DOC C
        public string DT_DOC_020 { get; set; } // R - Data da emissão do documento fiscal
        // Campo ignorado na validação do programa, caso o preenchimento das datas esteja preenchido com os dados da primeira e da última nota do rateio.

        // 021 VL_OPR N
        public string VlOpr { get; set; } // R - Valor da operação
        // ·& Se existem D301 = soma VL_ITEMs, Docs = mesmo número, Série = mesma série, Modelo = mesmo modelo, CNPJ do Declarante = CNPJ de quem está declarando

        // 022 VL_DESC N
        public string VL_DESC_022 { get; set; } // R - Valor do desconto

        // 023 VL_SERV N
        public string VL_SERV_023 { get; set; } // R - Valor total do serviço, incluídas taxas e encargos

        // 024 VL_SEG N
        public string VlSeg { get; set; } // R - Valor do seguro

        // 025 VL_OUT_DESP N
        public string VL_OUT_DESP_025 { get; set; } // R - Valor de outras despesas acessórias

        // 026 VL_BC_ICMS N
        public string VL_BC_ICMS_026 { get; set; } // R - Valor da base de cálculo do ICMS

        // 027 VL_ICMS N
        public string VL_ICMS_027 { get; set; } // R - Valor do ICMS

        // 028 VL_RED_BC N
        public string VL_RED_BC_028 { get; set; } // R - Valor não tributado em função da redução da base de cálculo

        // 029 COD_OBS C
        public string CodObs { get; set; } // R - Código da observação do lançamento fiscal (campo 02 do Registro 0460)

        // 030 COD_CTA C
        public string CodCta { get; set; } // R - Código da conta analítica contábil debitada/creditada

        // filho
        public List<RegistroD301> d301 { get; set; } //** (D301)

        // filho
        public List<RegistroD310> d310 { get; set; } //** (D310)

        /// <summary>
        /// Both child lists are created here so the Sum calls in QuantRegistros work on a new
        /// object.
        /// </summary>
        public RegistroD300()
        {
            // Starts empty. Each D301 adds one line when its Reg is set.
            d301 = new List<RegistroD301>();
            // Starts empty. Each D310 adds one line when its Reg is set.
            d310 = new List<RegistroD310>();
        }

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus the D301 and D310 lines. Example: Reg "D300", two D301 and one D310
            // gives 1 + 2 + 1 = 4. The children are counted even when this record's Reg is empty.
            get => (REG_001.isEmpty() ? 0 : 1) + d301.Sum(i => i.QuantRegistros) + d310.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// A cancelled-document entry under D300. It is a leaf record.
    /// </summary>
    public class RegistroD301
    {
        /*
          D301 - DOCUMENTOS FISCAIS CANCELADOS – DOCUMENTOS CANCELADOS DE OUTROS SERVIÇOS REGULARMENTE ESCRITURADOS (CÓDIGO 22).
          Registro de detalhamento do Resumo de Ofício dos Documentos Fiscais cujos dados foram informados no registro D300 .
          Deverão estar preenchidos apenas os documentos referentes aos Outros Serviços regularmente escriturados , inclusive de telecomunicações.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo "D301"

        // 002 NUM_DOC_CANC C
        public string NUM_DOC_CANC_002 { get; set; } // R- Número do documento fiscal cancelado

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Counts 1 only when Reg is filled in.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }

    /// <summary>
    /// A municipal service entry under D300. It is a leaf record.
    /// </summary>
    public class RegistroD310
    {
        /*
          D310 - OPERAÇÕES INTERESTADUAIS COM PRESTAÇÕES DE SERVIÇOS
          DE TELECOMUNICAÇÕES NÃO TRIBUTADOS OU COM TRIBUTAÇÃO DIFERENCIADA OU ESPECIAL (CÓDIGO 21)
          Registro de detalhamento das operações interestaduais cuja informação tenham sido dados no registro D300.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo " D310"

        // 002 COD_MUN_ORIG C
        public string COD_MUN_ORIG_002 { get; set; } // R - Código do Município de início da prestação

        // 003 VL_SERV N
        public string VL_SERV_003 { get; set; } // R - Valor do serviço

        // 004 VL_BC_ICMS N
        public string VL_BC_ICMS_004 { get; set; } // R - Parcela correspondente ao “Valor da base de cálculo do ICMS”

        // 005 VL_ICMS N
        public string VL_ICMS_005 { get; set; } // R - Parcela do Valor do ICMS referente à prestação

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Counts 1 only when Reg is filled in.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }
}
