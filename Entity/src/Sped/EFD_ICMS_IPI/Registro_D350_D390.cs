using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// The fiscal printer record. Its count covers every D355 daily summary beneath it, together
    /// with their own children.
    /// </summary>
    public class RegistroD350
    {
        /*
          D350 - EQUIPAMENTO EMISSOR DE CUPOM FISCAL (ECF)
          Registro que deverá ser gerado quando o estabelecimento tiver registrado no seu arquivo algum registro de Regime de Apuração do ICMS – RAICMS
          (Anexo I do Convênio ICMS 57/95) do tipo D355.
          Pró-memória CONVÊNIO ICMS_57/95 ANEXO I – Regimes de Apuração do ICMS:
          Classificação dos Equipamentos da Rede Integrada de Ponto de Venda - ECF às Centrais de Atendimento Telefônico, Centrais de Televendas ou
          Centrais de Atendimento Eletrônico, compete exclusivamente ao usuário dos mesmos.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D350”

        // 002 COD_MOD C
        public string COD_MOD_002 { get; set; } // R - Código do modelo do documento fiscal, conforme a Tabela _4.1.1 - 06 – NF/ECF, 13 - 2D, 14 - 2E, 15 - 2F e 16 – 2G

        // 003 ECF_MOD C
        public string ECF_MOD_003 { get; set; } // (A) - Número de ordem de fabricação do ECF
        // Registro P012 – GRANDE BELÉM – 135_ 136; Registro P013 – ECF – 177_178

        // 004 ECF_FAB C
        public string EcfFab { get; set; } // R - Marca mais Modelo do ECF

        // 005 ECF_CX C
        public string EcfCx { get; set; } // (A) - Número de ordem sequencial do ECF no estabelecimento usuário (PDV)
        // Registro P012 – GRANDE BELÉM – 139_141; Registro P013 – ECF – 181_183

        // obsFilhos
        public List<RegistroD355> d355 { get; set; } // **(D355)

        /// <summary>
        /// Creates the D355 list so the Sum in QuantRegistros always has a sequence to add up.
        /// </summary>
        public RegistroD350()
        {
            // Starts empty, so a new D350 with Reg set counts 1 line.
            d355 = new List<RegistroD355>();
        }

        /*
          RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus each D355 subtree. Example: Reg "D350" and one D355 holding a D360 and
            // one D390 gives 1 + (1 + 1 + 0 + 1) = 4.
            get => (REG_001.isEmpty() ? 0 : 1) + d355.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// One daily summary under D350. Its count covers one D360, the D365 totals with their D370
    /// lines, and the D390 breakdowns.
    /// </summary>
    public class RegistroD355
    {
        /*
          D355 - REGISTRO DE APURAÇÃO DO ICMS – REGIME DE APURAÇÃO.
          Informar de acordo com Anexo I do Convênio ICMS 57/95 - VOLUME DE OPERAÇÕES OU DE PRESTAÇÕES INFERIOR A 30 (TRINTA) VEZES O VALOR
          NOMINAL DA UFIR-PA (ART. 4º DA LEI Nº 5.845/97). Período de vigência: desde 1º de janeiro de 1997.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D355”

        // 002 DT_DOC C
        public string DT_DOC_002 { get; set; } // R - Data de redução de “Z” do ECF relativa ao movimento objeto da apuração
        // Registro de detalhes relativo ao item DT_DOC – correspondente ao dia de emissão do 1º cupom fiscal

        // 003 CRO C
        public string Cro { get; set; } // R - Contador de Reinício de Operação. Deve-se informar a quantidade de vezes que o ECF
        // foi ligado (emissão do cupom fiscal interligado com a última redução Z). Se não houver a posição deste dado na memória do ECF, informar "000000"

        // 004 CRZ C
        public string Crz { get; set; } // R – Contador de Redução Z. Deve ser informado o número da última redução Z utilizada

        // 005 NUM_COO_FIN C
        public string NUM_COO_FIN_005 { get; set; } // R – Informar o número do último cupom fiscal emitido antes da intervenção

        // 006 GT_FIN N
        public string GtFin { get; set; } // R – GT do Grande Total Final em caso de intervenção. Em caso de erro, informar "999999999999.99"

        // 007 VL_BRT N
        public string VlBrt { get; set; } // R - Valor da venda bruta. Ou seja, valor do cupom antes do cancelamento de itens e do
        //  desconto, se esse for efetuado no final do cupom

        // obsFilhos
        public RegistroD360 d360 { get; set; } // **(D360)

        /// <summary>
        /// Each D365 carries its own D370 children, so this list adds the lines of two levels.
        /// </summary>
        public List<RegistroD365> d365 { get; set; } // **(D365)

        /// <summary>
        /// Each D390 is a leaf record and adds 0 or 1 line.
        /// </summary>
        public List<RegistroD390> d390 { get; set; } // **(D390)

        /// <summary>
        /// Creates the D360 with Reg unset and two empty lists. The D360 therefore adds no line
        /// until its Reg is assigned.
        /// </summary>
        public RegistroD355()
        {
            // A single child, so at most one D360 line per D355.
            d360 = new RegistroD360();
            // Kept non-null for the Sum in QuantRegistros.
            d365 = new List<RegistroD365>();
            // Kept non-null for the Sum in QuantRegistros.
            d390 = new List<RegistroD390>();
        }

        /*
          RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus 0 or 1 for D360 plus the D365 subtrees plus the D390 lines. Example:
            // Reg set, D360 Reg set, one D365 with two D370 and three D390 gives 1 + 1 + (1 + 2) +
            // 3 = 8.
            get => (REG_001.isEmpty() ? 0 : 1) + d360.QuantRegistros + d365.Sum(i => i.QuantRegistros) + d390.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// PIS and COFINS totals, held as a single instance under D355. It is a leaf record.
    /// </summary>
    public class RegistroD360
    {
        /*
          D360 - TOTAIS DE PIS E COFINS
          Registro que deverá ser gerado quando o estabelecimento tiver registrado no seu arquivo algum registro de Regime de Apuração do ICMS – RAICMS
          (Anexo I do Convênio ICMS 57/95) do tipo D355.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D360”

        // 002 VL_PIS N
        public string VlPis { get; set; } // R - Soma do valor de PIS

        // 003 VL_COFINS N
        public string VL_COFINS_003 { get; set; } // R - Soma do valor de COFINS

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Counts 1 only when Reg is filled in. The D355 creates it empty, so by default it
            // counts 0.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }

    /// <summary>
    /// A totalizer under D355. Its count includes its D370 complements.
    /// </summary>
    public class RegistroD365
    {
        /*
          D365 - CONTADORES DE ORDEM DE OPERAÇÃO – LEITURA “X”.
          Informar apenas os contadores sobre os quais a empresa efetua a cobrança.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D365”

        // 002 COD_TOT_PAR C
        public string CodTotPar { get; set; } // R - Código totalizador parcial do equipamento ECF, conforme o Convênio ICMS 57/95.
        // Observação 3: Opcional para os Códigos "DS" e "DT" relativo às operações com prestações de serviço de transporte e comunicação, bem como às operações acumuladas em diversos ECF, na forma do § 10, da cláusula sexta, do Cap. IX do Conv. 57/95

        // 003 VLR_ACUM_TOT N
        public string VLR_ACUM_TOT_003 { get; set; } // R - Valor acumulado no totalizador, relativo à respectiva operação do ECF.
        // Registro de somatória dos itens do machos C470: GT das vendas anteriores

        // 004 NR_TOT N
        public string NrTot { get; set; } // R - Número adotado pelo estabelecimento para identificar o totalizador parcial do equipamento ECF.

        // 005 DESCR_NR_TOT C
        public string DESCR_NR_TOT_005 { get; set; } // R – Descrição do totalizador. A imprimir no corpo do documento fiscal.

        // obsFilhos
        public List<RegistroD370> d370 { get; set; } // **(D370)

        /// <summary>
        /// Creates the D370 list so the count never meets a null list on a new object.
        /// </summary>
        public RegistroD365()
        {
            // Starts empty. A D365 with no complements counts only its own line.
            d370 = new List<RegistroD370>();
        }

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus one line for each D370 whose Reg is set. Example: Reg "D365" with two
            // D370 gives 1 + 2 = 3.
            get => (REG_001.isEmpty() ? 0 : 1) + d370.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// Complement of one D365 totalizer. It is a leaf record.
    /// </summary>
    public class RegistroD370
    {
        /*
          D370 - COMPLEMENTO DE INFORMAÇÃO DO TOTALIZADOR PARCIAL DO REGISTRO ANTERIOR D365.
          Informações para as operações de prestação de serviço de transporte interestadual e intermunicipal e de comunicação, bem como
          para as operações acumuladas em diversos ECF na forma do § 10, da cláusula sexta CAP. IX – COMPLEMENTO.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D370”

        // 002 COD_MUN_ORIG C
        public string COD_MUN_ORIG_002 { get; set; } // (A) - Município de origem da prestação
        // Preencher apenas quando o COD_TOT_PAR do registro D365 for igual “DS” ou “DT

        // 003 VL_SERV N
        public string VL_SERV_003 { get; set; } // (A) - Valor acumulado nas prestações de serviço de natureza tributada pelo ICMS, origem mais
        // destino, cujo valor do serviço deva ser computado para efeito de programação de equipamento.
        // Preencher apenas quando o COD_TOT_PAR do registro D365 for igual relativo a:
        // “DS” para transporte de passageiros ou “DT”  para transporte de cargas.

        // 004 QTD_BILH N
        public string QTD_BILH_004 { get; set; } // (A) - Quantidade de bilhetes de passagem emitido ou, na falta deste, a quantidade de usuários
        // Preencher apenas quando o COD_TOT_PAR do registro D365 for igual a “DS´

        // 005 VL_BC_ICMS N
        public string VL_BC_ICMS_005 { get; set; } // (A) - Valor do ICMS acumulado nas prestações registradas em D350

        // 006 VL_ICMS N
        public string VL_ICMS_006 { get; set; } // (A) - Valor total do ICMS acumulado nas prestações registradas em D350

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
    /// Analytical breakdown under D355. It is a leaf record, and all values are strings.
    /// </summary>
    public class RegistroD390
    {
        /*
          D390 - REGISTRO ANALÍTICO DO RAICMS (CÓDIGO 2 E 2D)
          Registro analítico do RAICMS dividido por CST, CFOP e Alíquota do ICMS.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D390”

        // 002 CST_ICMS C
        public string CST_ICMS_002 { get; set; } // R - Código da Situação Tributária.
        // TABELA- ANEXO IV – Tabelas. Este código consta do machos C470

        // 003 CFOP N
        public string Cfop { get; set; } // R - Somatória das operações e prestações realizadas com determinado CST, ST, CFOP e Alíquota

        // 004 ALIQ_ICMS N
        public string ALIQ_ICMS_004 { get; set; } // R - Alíquota de ICMS incidente na operação e ou prestação

        // 005 VL_OPR N
        public string VlOpr { get; set; } // R - Somatória das operações e prestações realizadas com determinado CST, ST e Alíquota, ou seja,
        // somatória do campo VL_ITEM do machos C470. Utilizar o VLR_TOT_PAR do registro D365 caso o preenchimento das datas esteja preenchido com os dados da primeira e da última nota do rateio.
        // ● Se existem D391 = Soma dos D391
        // ● Senão se existem D395 = Soma dos VL_ITEM
        // ● Senão soma do campo VLR_ACUM_TOT

        // 006 VL_BC_ISSQN N
        public string VL_BC_ISSQN_006 { get; set; } // (A) - Total da base de cálculo do ISSQN de acordo com o CST, ST, CFOP e Alíquota do ICMS
        // ● Se existem D391 = Soma dos D391
        // ● Senão se existem D395 = Soma dos VL_ITEM

        // 007 ALIQ_ISSQN N
        public string ALIQ_ISSQN_007 { get; set; } // (A) - Alíquota do ISSQN.Quantitativo de base de cálculo do ISSQN

        // 008 VL_ISSQN N
        public string VL_ISSQN_008 { get; set; } // (A) - Valor do ISSQN
        // ● Se existem D391 = Soma dos D391
        // ● Senão se existem D395 = Soma dos D395

        // 009 VL_BC_ICMS N
        public string VL_BC_ICMS_009 { get; set; } // R - De acordo com CST, ST, CFOP e Alíquota.
        // Para esse campo, tem que obedecer a seguinte regra, para os seguintes códigos da tabela ST (TIM006):

        // 010 VL_ICMS N
        public string VL_ICMS_010 { get; set; } // R - Valor do ICMS de acordo com o CST, CFOP e Alíquota.
        // Este campo é calculado conforme LEGENDA (LEG_T01) designado no Registro 0460 .

        // 011 COD_OBS C
        public string CodObs { get; set; } // (A) - Observação do lançamento fiscal (campo 02 do Registro 0460)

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
    /// A transport service record kept in this file. Its count covers its D410 and D420 children,
    /// and through D410 also their D411 lines.
    /// </summary>
    public class RegistroD400
    {
        /*
          D400 - REGISTRO DE RAICMS DO CÓDIGO SERVIÇO DE TRANSPORTE
          Registro que tem a finalidade de registrar as informações relativas a programação dos equipamentos emissores de cupom fiscal quando os serviços de
          transporte constem de documentos fiscais próprios, individualizados e ou seriados.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D400”

        // 002 COD_PART C
        public string COD_PART_002 { get; set; } // (C) - Código do participante (campo 02 do Registro 0150)
        // Preencher apenas com CPF ou CNPJ

        // 003 COD_MOD C
        public string COD_MOD_003 { get; set; } // R - Código do modelo do documento fiscal, conforme a Tabela_4.1.1

        // 004 COD_SIT C
        public string CodSit { get; set; } // R - Código da situação do documento fiscal, conforme a Tabela_4.1.2

        // 005 SER C
        public string Ser { get; set; } // R - Série do documento fiscal

        // 006 SUB C
        public string Sub { get; set; } // R - Subsérie do documento fiscal

        // 007 NUM_DOC C
        public string NUM_DOC_007 { get; set; } // R - Número do documento fiscal

        // 008 DT_DOC C
        public string DT_DOC_008 { get; set; } // R - Data da emissão do documento fiscal

        // 009 VL_DOC N
        public string VL_DOC_009 { get; set; } // R - Valor total do documento fiscal

        // 010 VL_DESC N
        public string VL_DESC_010 { get; set; } // R - Valor total do desconto.

        // 011 VL_SERV N
        public string VL_SERV_011 { get; set; } // R - Valor da prestação de serviço

        // 012 VL_BC_ICMS N
        public string VL_BC_ICMS_012 { get; set; } // R - Valor da base de cálculo do ICMS

        // 013 VL_ICMS N
        public string VL_ICMS_013 { get; set; } // R - Valor do imposto debitado ou creditado calculado

        // 014 VL_PIS N
        public string VlPis { get; set; } // R - Valor do PIS

        // 015 VL_COFINS N
        public string VL_COFINS_015 { get; set; } // R - Valor da COFINS

        // 016 COD_CTA C
        public string CodCta { get; set; } // R - Código da conta analítica contábil debitada/creditada

        // obsFilhos
        public List<RegistroD410> d410 { get; set; } // **(D410)

        /// <summary>
        /// Starts empty. Each D420 is a leaf record that adds 0 or 1 line.
        /// </summary>
        public List<RegistroD420> d420 { get; set; } // **(D420)

        /// <summary>
        /// Creates both child lists so the Sum calls in QuantRegistros work on a new object.
        /// </summary>
        public RegistroD400()
        {
            // Each D410 adds its own line plus its D411 lines.
            d410 = new List<RegistroD410>();
            // Kept non-null for the Sum in QuantRegistros.
            d420 = new List<RegistroD420>();
        }

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus the D410 subtrees plus the D420 lines. Example: Reg "D400", one D410
            // holding two D411, and one D420 gives 1 + (1 + 2) + 1 = 5.
            get => (REG_001.isEmpty() ? 0 : 1) + d410.Sum(i => i.QuantRegistros) + d420.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// A cancelled-document range under D400. Its count includes its D411 entries.
    /// </summary>
    public class RegistroD410
    {
        /**
          D410 - DOCUMENTOS FISCAIS CANCELADOS (CÓDIGO 2D)
         */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D410”

        // 002 COD_MOD C
        public string COD_MOD_002 { get; set; } // R - Código do modelo do documento fiscal, conforme a Tabela_4.1.1

        // 003 SER C
        public string Ser { get; set; } // R - Série do documento fiscal. Neste campo, considerar apenas numerico, 1, 2, 3 ...

        // 004 SUB C
        public string Sub { get; set; } // R - Subsérie do documento fiscal

        // 005 NUM_DOC_INI N
        public string NUM_DOC_INI_005 { get; set; } // R - Número do documento fiscal inicial

        // 006 NUM_DOC_FIN N
        public string NUM_DOC_FIN_006 { get; set; } // R - Número do documento fiscal final

        // 007 DT_DOC C
        public string DT_DOC_007 { get; set; } // R - Data da emissão do primeiro documento fiscal

        // 008 CST_ICMS C
        public string CST_ICMS_008 { get; set; } // R - Código da Situação Tributária
        // TABELA- ANEXO IV – Tabelas. Este código consta do registro C470

        // 009 CFOP N
        public string Cfop { get; set; } // R - Somatória das operações e prestações realizadas com determinado CST, ST e Alíquota

        // 010 ALIQ_ICMS N
        public string ALIQ_ICMS_010 { get; set; } // R - Alíquota de ICMS incidente na operação e ou prestação

        // 011 VL_OPR N
        public string VlOpr { get; set; } // R - Somatória das operações e prestações realizadas com determinado CST, ST e Alíquota, ou seja,         somatória do campo VL_ITEM do Registro C470. Utilizar o VLR_TOT_PAR do registro D365 caso o preenchimento das datas esteja preenchido com os dados da primeira e da última nota do rateio.

        // 012 VL_DESC N
        public string VL_DESC_012 { get; set; } // R - Somatória das operações e prestações realizadas com determinado CST, ST e Alíquota, ou seja,
        // somatória do campo VL_DESC do registro D410. Utilizar o VL_DOC do D300 caso o preenchimento das datas esteja preenchido com os dados da primeira e da última nota do rateio.

        // 013 VL_SERV N
        public string VL_SERV_013 { get; set; } // R - Total da base de cálculo do ISSQN de acordo com o CST, ST, CFOP e Alíquota do ICMS
        // ● Se existem D411 = Soma de VL_OPR dos D411
        // ● Senão se existem D415 = Soma de VL_OPR dos D415
        // ● Senão soma do campo VLR_ACUM_TOT

        // 014 VL_BC_ICMS N
        public string VL_BC_ICMS_014 { get; set; } // R - Total da base de cálculo do ISSQN de acordo com o CST, ST, CFOP e Alíquota do ICMS
        // ● Se existem D411 = Soma dos D411
        // ● Senão se existem D415 = Soma dos D415

        // 015 VL_ICMS N
        public string VL_ICMS_015 { get; set; } // R - Valor do ICMS de acordo com o CST, CFOP e Alíquota.
        // Este campo é calculado conforme LEGENDA (LEG_T01) designado no Registro 0460.

        // obsFilhos
        public List<RegistroD411> d411 { get; set; } // **(D411)

        /// <summary>
        /// Creates the D411 list so the count can always sum it.
        /// </summary>
        public RegistroD410()
        {
            // Starts empty, so a D410 with Reg set counts 1 line.
            d411 = new List<RegistroD411>();
        }

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus one line for each D411 whose Reg is set. Example: Reg "D410" with
            // three D411 gives 1 + 3 = 4.
            get => (REG_001.isEmpty() ? 0 : 1) + d411.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// One cancelled document number under D410. It is a leaf record.
    /// </summary>
    public class RegistroD411
    {
        /*
          D411 - DOCUMENTOS FISCAIS REFERENCIADOS DE PRESTAÇÃO DE SERVIÇOS DE TRANSPORTE (CÓDIGO 2D)
          Registro de informações dos documentos cancelados.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D411”

        // 002 NUM_DOC C
        public string NUM_DOC_CANC_002 { get; set; } // R - Número do documento fiscal cancelado.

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
    /// A municipal complement under D400. It is a leaf record.
    /// </summary>
    public class RegistroD420
    {
        /*
          D420 - COMPLEMENTAÇÃO DO CÓDIGO 2D – TRANSPORTE
          Este registro complementar ao registro D400 é utilizado quando da remessa do arquivo de programação ao PAFECF pela central de processamento.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D420”

        // 002 COD_MUN_ORIG C
        public string COD_MUN_ORIG_002 { get; set; } // R - Código do Município de inicio da prestação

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
