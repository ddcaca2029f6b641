using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// One D100 transport document together with every child record written under it.
    /// QuantRegistros gives the number of file lines this whole subtree produces. A parent's line
    /// count is built by adding up these numbers.
    /// </summary>
    public class RegistroD100
    {
        /*
          D100 - NOTA FISCAL DE CONHECIMENTO DE TRANSPORTE RODOVIÁRIO DE CARGAS (CÓDIGO 08), NOTA FISCAL DE CONHECIMENTO DE TRANSPORTE DE CARGAS AVULSO
          (CÓDIGO 8B), NOTA FISCAL DE CONHECIMENTO DE TRANSPORTE AQUAVIÁRIO DE CARGAS (CÓDIGO 09), NOTA FISCAL DE CONHECIMENTO DE TRANSPORTE
          AÉREO DE CARGAS (CÓDIGO 10), NOTA FISCAL DE CONHECIMENTO DE TRANSPORTE FERROVIÁRIO DE CARGAS (CÓDIGO 11), CONHECIMENTO DE
          TRANSPORTE MULTIMODAL DE CARGAS (CÓDIGO 26), NOTA FISCAL DE TRANSPORTE FERROVIÁRIO DE CARGAS (CÓDIGO 27) E CONHECIMENTO DE
          TRANSPORTE ELETRÔNICO – CT-e (CÓDIGO 57), NOTA FISCAL DE SERVIÇO DE TRANSPORTE – NFST (CÓDIGO 67) E CONHECIMENTO DE TRANSPORTE
          ELETRÔNICO PARA OUTROS SERVIÇOS – CTE-OS (CÓDIGO 67)
          Registro que tem por objetivo registrar as informações da prestação de serviço de transporte e os impostos a ele relativos, referentes ao
          Conhecimento de Transporte Rodoviário de Cargas - CTRC ou ao Conhecimento de Transporte de Cargas Avulso - CTA.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - TEXTO FIXO CONTENDO “D100”

        // 002 IND_OPER C
        public int IND_OPER_002 { get; set; } //R - 0- Aquisição 1- Prestação

        // 003 IND_EMIT C
        public int IND_EMIT_003 { get; set; } //R - 0- Emissão própria 1- Terceiros

        // 004 COD_PART C
        public string COD_PART_004 { get; set; } //  - Código do participante (campo 02 do Registro 0150): - do tomador do serviço, para prestação
        //  - do prestador do serviço, para aquisição

        // 005 COD_MOD C
        public int COD_MOD_005 { get; set; } // R - Código do modelo do documento fiscal, conforme a Tabela 4.1.1

        // 006 COD_SIT C
        public int CodSit { get; set; } // R - Código da situação do documento fiscal, conforme a Tabela 4.1.2.

        // 007 SER C
        public string Ser { get; set; } // (A) - Série do documento fiscal
        // Preencher com "1", para NF-e ou CT-e (modelos_55 ou 57)
        // Preencher com “XX” para cupom fiscal eletrônico (modelos_2B ou 2C)

        // 008 SUB C
        public string Sub { get; set; } //  - Subsérie do documento fiscal

        // 009 NUM_DOC C
        public int NUM_DOC_009 { get; set; } // R - Número do documento fiscal
        // Preencher com "0", para NF-e ou CT-e (modelos_55 ou 57)
        // Preencher com o número de ordem de seqüência do CF-e SAT (modelos_2B ou 2C)

        // 010 CHV_CTE C
        public string ChvCte { get; set; } // R - Chave do Conhecimento de Transporte Eletrônico

        // 011 DT_DOC C
        public DateTime DT_DOC_011 { get; set; } // R - Data da emissão do documento fiscal

        // 012 DT_A_P C
        public DateTime DtAP { get; set; } // R - Preencher com a data de entrada (ddmmaaaa), no caso de aquisição
        // Preencher com a data de saída (ddmmaaaa), no caso de prestação

        // 013 TP_CTE C
        public int TpCte { get; set; } // R - 0­Normal; 1­Complementar; 2­Anulação

        // 014 CHV_CTE_REF C
        public string CHV_CTE_REF_014 { get; set; } // (C) - Chave do Conhecimento de transporte eletrônico referenciado

        // 015 VL_DOC N
        public decimal VL_DOC_015 { get; set; } // R - Valor total do documento fiscal

        // 016 VL_DESC N
        public decimal VL_DESC_016 { get; set; } //  - Valor total do desconto

        // 017 IND_FRT C
        public int IndFrt { get; set; } //(A) - Tipo do frete do CTe
        // 0 - Por conta do emitente
        // 1 - Por conta do destinatário/remetente
        // 2 - Por conta de terceiros

        // 018 VL_SERV N
        public decimal VL_SERV_018 { get; set; } // R - Valor total da prestação de serviço

        // 019 VL_BC_ICMS N
        public decimal VL_BC_ICMS_019 { get; set; } //  - Valor da base de cálculo do ICMS

        // 020 VL_ICMS N
        public decimal VL_ICMS_020 { get; set; } //  - Valor do imposto debitado/creditado

        // 021 VL_NT N
        public decimal VlNt { get; set; } // R - Valor não-tributado

        // 022 COD_INF C
        public string CodInf { get; set; } // obsInformação

        // 023 COD_CTA C
        public string CodCta { get; set; } // obsCodigo da conta analítica contábil debitada/creditada

        // 024 COD_MUN_ORIG N
        public int COD_MUN_ORIG_024 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999"  em operações de exterior (Exterior do País).

        // 025 COD_MUN_DEST N
        public int COD_MUN_DEST_025 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999"  em operações de exterior (Exterior do País).
        public RegistroD101 d101 { get; set; } // **(D101)

        /// <summary>
        /// The constructor sets this to an empty list. The count can then sum it straight away.
        /// Assigning null instead makes Enumerable.Sum throw ArgumentNullException when
        /// QuantRegistros is read.
        /// </summary>
        public List<RegistroD110> d110 { get; set; } // **(D110)

        /// <summary>
        /// Starts as an empty list. Every element adds its own QuantRegistros to the D100 total, so
        /// an element whose Reg is empty adds nothing.
        /// </summary>
        public List<RegistroD130> d130 { get; set; } // **(D130)

        /// <summary>
        /// This holds a single D140, not a list, so a D100 can carry at most one D140 line. The
        /// constructor always creates the instance, so a missing D140 is shown by leaving its Reg
        /// empty, not by null.
        /// </summary>
        public RegistroD140 d140 { get; set; } // **(D140)

        /// <summary>
        /// Single D150 instance, created by the constructor. It adds a line only once its Reg is
        /// filled in.
        /// </summary>
        public RegistroD150 d150 { get; set; } // **(D150)

        /// <summary>
        /// Each D160 counts its own line plus its D161 and D162 lines, so the whole cargo subtree
        /// flows into the D100 total.
        /// </summary>
        public List<RegistroD160> d160 { get; set; } // **(D160)

        /// <summary>
        /// Single D170 instance, created empty by the constructor. It adds 0 lines until Reg is
        /// set.
        /// </summary>
        public RegistroD170 d170 { get; set; } // **(D170)

        /// <summary>
        /// Starts as an empty list. An empty list adds 0 lines, because Sum of an empty sequence is
        /// 0.
        /// </summary>
        public List<RegistroD180> d180 { get; set; } // **(D180)

        /// <summary>
        /// Starts as an empty list. Each D190 adds exactly one line, because D190 has no children
        /// in this model.
        /// </summary>
        public List<RegistroD190> d190 { get; set; } // **(D190)

        /// <summary>
        /// Each D195 adds its own line plus one line for each of its D197 adjustments whose Reg is
        /// filled in.
        /// </summary>
        public List<RegistroD195> d195 { get; set; } // **(D195)
        /// <summary>
        /// CST_ICMS and CFOP have no numbered field tag, unlike the other properties. They have no
        /// part in QuantRegistros.
        /// </summary>
        public int CST_ICMS { get; set; }
        public int CFOP { get; set; }

        /// <summary>
        /// Every child holder is created here, so the count can read them without null checks. The
        /// single children (D101, D140, D150, D170) are created with Reg unset. They therefore
        /// count as 0 lines until a caller fills in their Reg.
        /// </summary>
        public RegistroD100()
        {
            // Single-instance child. It is counted only through its Reg, so creating it here adds
            // no line by itself.
            d101 = new RegistroD101();
            // The lists start empty, so a freshly built D100 with Reg "D100" counts exactly 1
            // line.
            d110 = new List<RegistroD110>();
            d130 = new List<RegistroD130>();
            // Created like D101. The caller marks it present by setting Reg, not by replacing the
            // instance.
            d140 = new RegistroD140();
            d150 = new RegistroD150();
            // Lists are never null after construction unless a caller assigns null. A null list
            // would make the Sum in QuantRegistros throw.
            d160 = new List<RegistroD160>();
            d170 = new RegistroD170();
            d180 = new List<RegistroD180>();
            d190 = new List<RegistroD190>();
            // Last of the eagerly created children. The order here does not matter to the count,
            // because the count only adds terms together.
            d195 = new List<RegistroD195>();
        }

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line (1 when Reg is not empty, else 0) plus every child subtree. The children
            // are counted even when this record's own Reg is empty. Example: Reg "D100", two D110
            // each holding one D120, and one D190, with the other children left unset. That gives
            // 1 + 0 + (2 + 2) + 0 + 0 + 0 + 0 + 0 + 0 + 1 + 0 = 6 lines.
            get => (REG_001.isEmpty() ? 0 : 1) + d101.QuantRegistros + d110.Sum(i => i.QuantRegistros) + d130.Sum(i => i.QuantRegistros) +
                d140.QuantRegistros + d150.QuantRegistros + d160.Sum(i => i.QuantRegistros) +
                d170.QuantRegistros + d180.Sum(i => i.QuantRegistros) + d190.Sum(i => i.QuantRegistros) + d195.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// The interstate ICMS child of D100. It has no children of its own, so it always counts as 0
    /// or 1 line.
    /// </summary>
    public class RegistroD101
    {
        /*
          D101 - NOTA FISCAL DE CONHECIMENTO DE TRANSPORTE ELETRÔNICO – CT-e EMITIDO POR ESTABELECIMENTO ÚNICO DA EMPRESA NO EXTERIOR QUE
          PRESTOU O SERVIÇO (CÓDIGO 57)
          Registro que tem por objetivo registrar as informações da tributação do DIFAL ICMS e ICMS FCP quando o serviço é prestado por estabelecimento
          único da empresa situado fora do Brasil.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo "D101"

        // 002 VL_FCP_UF_DEST N
        public string VL_FCP_UF_DEST_002 { get; set; } // R - Valor total do ICMS Fundo de Combate à Pobreza (FCP) da UF de destino

        // 003 VL_ICMS_UF_DEST N
        public string VL_ICMS_UF_DEST_003 { get; set; } //  - Valor total do ICMS de partilha para a UF de destino

        // 004 VL_ICMS_UF_REM N
        public string VL_ICMS_UF_REM_004 { get; set; } //  - Valor total do ICMS de partilha para a UF do remetente
        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // A leaf record: one line when Reg is filled, none otherwise. The other fields are not
            // checked, so a D101 whose Reg is set still counts even if every value is empty.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }

    /// <summary>
    /// A referenced-document item of D100. Its line count includes its D120 children.
    /// </summary>
    public class RegistroD110
    {
        /*
          D110 - DOCUMENTOS FISCAIS REFERENCIADOS DE PRESTAÇÃO DE SERVIÇOS DE TRANSPORTE, CÓDIGOS _08, 8B_, _09, _10, _11, 26, 27, 57 E 67
          Registro referente à NOTA FISCAL DE SERVIÇOS DE TELECOMUNICAÇÕES (Anexo I - Código 21), NOTA FISCAL DE SERVIÇOS DE TELECOMUNICAÇÕES
          (Anexo I - Código 22), NOTA FISCAL DE SERVIÇO DE TRANSPORTE FERROVIÁRIO (Anexo I - Código 27), CONHECIMENTO DE TRANSPORTE
          ELETRÔNICO – CT-e (Anexo I - Código 57) E NOTA FISCAL DE SERVIÇO DE TRANSPORTE (Anexo I - Código 67)
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D110”

        // 002 NUM_ITEM C
        public string NUM_ITEM_002 { get; set; } // R - Número seqüencial do item na NF de transporte e do respectivo documento fiscal. Corresponde a cada item/tipo do serviço

        // 003 COD_ITEM C
        public string COD_ITEM_003 { get; set; } // R - Código do Item (campo 02 do Registro 0200). Corresponde a cada item/tipo do serviço de transporte e
        //    do respectivo documento fiscal

        // 004 VL_SERV N
        public string VL_SERV_004 { get; set; } // R - Valor do serviço

        // 005 VL_OUT N
        public string VL_OUT_005 { get; set; } // R - Valor total - outras despesas
        //  - (Valor da somatória de todas as outras despesas, mas não tributadas pelo ICMS)

        // filho
        public List<RegistroD120> d120 { get; set; } //** (D120)

        /// <summary>
        /// Builds the D120 list up front so QuantRegistros can always sum it.
        /// </summary>
        public RegistroD110()
        {
            // Starts empty. A D110 with no municipalities counts just its own line.
            d120 = new List<RegistroD120>();
        }

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus one line for each D120 whose Reg is set. Example: Reg "D110" with
            // three D120 entries gives 1 + 3 = 4. D120 lines are still counted when this Reg is
            // empty.
            get => (REG_001.isEmpty() ? 0 : 1) + d120.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// The complement of a D110. It has no children, so it counts at most one line.
    /// </summary>
    public class RegistroD120
    {
        /*
          D120 - COMPLEMENTO DO DOCUMENTO TRANSPORTE E OUTROS SERVIÇOS
          Registro de detalhamento do RESUMO DO DOCUMENTO de prestação e/ou recebimento de serviços de transporte físico e operacional,
          referenciado pelos registros analíticos do tipo D110 e complementa a tributação de ICMS.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo "D120"

        // 002 COD_MUN_ORIG C
        public string COD_MUN_ORIG_002 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 003 COD_MUN_DEST C
        public string COD_MUN_DEST_003 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das situações:_ If exterior (Exterior do País)

        // 004 VEIC_ID C
        public string COD_MUN_DEST_004 { get; set; } // R - Identificação do veículo junto à ANTT ­ Agência Nacional de Transportes Terrestres

        // 005 UF_ID C
        public string UfId { get; set; } // R - Identificação do estado emissor do documento fiscal

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Counts 1 only when Reg is filled in. The field values play no part.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }

    /// <summary>
    /// Road-cargo complement of D100, held in a list. It is a leaf record, so each element counts 0
    /// or 1 line.
    /// </summary>
    public class RegistroD130
    {
        /*
          D130 - COMPLEMENTO DE TRANSPORTE RODOVIÁRIO DE CARGAS POR CTRC (CÓDIGO 08), CT-e (CÓDIGO 57) E CTE-OS (CÓDIGO 67)
          Registro de detalhamento do Transporte Rodoviário de Cargas pelo modelo de CTRC: Código 08 - Conhecimento de Transporte Rodoviário
          de Cargas e demais documentos que detalhem a prestação e/ou recebimento de serviços de transporte rodoviário.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D130”

        // 002 COD_PART_CONSG C
        public string COD_PART_CONSG_002 { get; set; } // R - Código do participante Consignatário (campo 02 do Registro 0150)

        // 003 COD_PART_RED C
        public string COD_PART_RED_003 { get; set; } // R - Código do participante Redespachante (campo 02 do Registro 0150)
        // Em caso de redespacho intermediário, informar o Código do participante contratante do serviço de redespacho intermediário

        // 004 IND_FRT_RED C
        public string IND_FRT_RED_004 { get; set; } // R - Indicador do tipo do frete:_Indicador do tipo do frete:

        // 005 COD_MUN_ORIG C
        public string COD_MUN_ORIG_005 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 006 COD_MUN_DEST C
        public string COD_MUN_DEST_006 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 007 VEIC_ID C
        public string VEIC_ID_007 { get; set; } // R - Identificação do veículo junto à ANTT ­ Agência Nacional de Transportes Terrestres

        // 008 VL_LIQ_FRT N
        public string VlLiqFrt { get; set; } // R - Valor líquido do frete

        // 009 VL_SEC_CAT N
        public string VL_SEC_CAT_009 { get; set; } // R - Valor líquido do Adicional de Frete para Renovação da Marinha Mercante (AFRMM)

        // 010 VL_DESP N
        public string VL_DESP_010 { get; set; } // R - Valor despacho

        // 011 VL_PEDG N
        public string VL_PEDG_011 { get; set; } // R - Valor do pedágio

        // 012 VL_OUT N
        public string VL_OUT_012 { get; set; } // R - Valor total - outras despesas
        // Valor da somatória de todas as outras despesas, mas não tributadas pelo ICMS

        // 013 VL_FRT N
        public string VlFrt { get; set; } // R - Valor do frete

        // 014 UF_ID C
        public string UfId { get; set; } // R - Identificação do estado emissor do documento fiscal

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Counts 1 only when Reg is filled in. The other fields are not read here.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }

    /// <summary>
    /// Rail complement of D100, held as a single instance. D100 creates it empty, so it counts only
    /// after Reg is assigned.
    /// </summary>
    public class RegistroD140
    {
        /*
          D140 - COMPLEMENTO DE TRANSPORTE FERROVIÁRIO DE CARGAS POR CTRC (CÓDIGO 11), CT-e (CÓDIGO 57) E CTE-OS (CÓDIGO 67)
          Registro de detalhamento do Transporte Ferroviário de Cargas pelo CTRC: Código 11 - Conhecimento de Transporte Ferroviário de Cargas,
          CT-e e demais documentos que detalhem a prestação e/ou recebimento de serviços de transporte ferroviário.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D140”

        // 002 COD_PART_CONSG C
        public string COD_PART_CONSG_002 { get; set; } // R - Código do participante Consignatário (campo 02 do Registro 0150)

        // 003 COD_MUN_ORIG C
        public string COD_MUN_ORIG_003 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior ( Exterior do País)

        // 004 COD_MUN_DEST C
        public string COD_MUN_DEST_004 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 005 IND_VEIC C
        public string IND_VEIC_005 { get; set; } // R - Indicador de operação com vagão ferroviário:

        // 006 VEIC_ID C
        public string VEIC_ID_006 { get; set; } // R – Preencher com a identificação do trem

        // 007 IND_NAV C
        public string IND_NAV_007 { get; set; } // R - Indicador do tipo operação do documento fiscal:

        // 008 VIAGEM C
        public string Viagem { get; set; } // R - Número da viagem do trem em que foi carregado o vagão

        // 009 VL_FRT_LIQ N
        public string VlFrtLiq { get; set; } // R - Valor líquido do frete

        // 010 VL_DESP_PORT N
        public string VL_DESP_PORT_010 { get; set; } // R - Valor de despacho por transporte ferroviário e valor do serviço de transporte integrado
        // Valor de despacho por transporte ferroviário e valor do serviço de transporte integrado

        // 011 VL_DESP_CAR_DESC N
        public string VL_DESP_CAR_DESC_011 { get; set; } // R - Valor do serviço de carregamento e descarregamento

        // 012 VL_OUT N
        public string VL_OUT_012 { get; set; } // R - Valor total - outras despesas
        // (Valor da somatória de todas as outras despesas, mas não tributadas pelo ICMS)

        // 013 VL_FRT_BRT N
        public string VlFrtBrt { get; set; } // R - Valor total do frete (VL_FRT_LIQ + VL_DESP_PORT + VL_DESP_CAR_DESC + VL_OUT)

        // 014 VL_FRT_MM N
        public string VlFrtMm { get; set; } // R - Valor do frete por transporte multimodal, quando o número da viagem não informado

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Counts 1 only when Reg is filled in. The D140 stays in the D100 total as 0 until
            // then.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }

    /// <summary>
    /// Pipeline complement of D100, held as a single instance that D100 creates empty.
    /// </summary>
    public class RegistroD150
    {
        /*
          D150 - COMPLEMENTO DE TRANSPORTE DUTOVIÁRIO POR CTRC (CÓDIGO 08) DE CARGAS POR CT-e (CÓDIGO 57) E CTE-OS (CÓDIGO 67)
          Registro de detalhamento do Transporte Dutoviário de Cargas pelo modelo de CTRC: Código 08 - Conhecimento de Transporte Rodoviário
          de Cargas e demais documentos que detalhem a prestação e/ou recebimento de serviços de transporte dutoviário.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D150”

        // 002 COD_MUN_ORIG C
        public string COD_MUN_ORIG_002 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: _ exterior (Exterior do País)

        // 003 COD_MUN_DEST C
        public string COD_MUN_DEST_003 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 004 VEIC_ID C
        public string VEIC_ID_004 { get; set; } // R – Preencher com os dados do campo:

        // 005 VIAGEM C
        public string Viagem { get; set; } // R - Número da viagem do comboio em que foi carregado o tubulado

        // 006 IND_TFA C
        public string IndTfa { get; set; } // R - Indicador do tipo de frete adicional do CTRC:

        // 007 VL_PESO_TX N
        public string VL_PESO_TX_007 { get; set; } // R - Valor da tarifa peso (Valor unitário total da Tarifa peso)

        // 008 VL_TX_TERR N
        public string VL_TX_TERR_008 { get; set; } // R - Valor da tarifa terminal
        // Valor total da tarifa terminal

        // 009 VL_TX_RED N
        public string VL_TX_RED_009 { get; set; } // R - Valor da tarifa redespacho
        // Valor total das tarifas redespachos

        // 010 VL_OUT N
        public string VL_OUT_010 { get; set; } // R - Valor total - outras despesas
        // Valor da somatória de todas as outras despesas, mas não tributadas pelo ICMS

        // 011 VL_TX_ADV N
        public string VlTxAdv { get; set; } // R - Valor da tarifa de Coleta e Entrega no Endereço (CE end)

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
    /// The cargo record under D100. Its count covers one D161 and any number of D162.
    /// </summary>
    public class RegistroD160
    {
        /*
          D160 - CARGA TRANSPORTADA POR CT-E (CÓDIGO 57)
          Registro de informações da Carga Transportada registradas num Documento de transporte específico nos moldes dos conhecimentos de
          transportes rodoviários de cargas, e informam os quantitativos das cargas das remessas registradas nos Registros tipo D162.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo "D160"

        // 002 DESPACHO C
        public string Despacho { get; set; } // R – Número do despacho

        // 003 CNPJ_CPF_REM C
        public string CnpjCpfRem { get; set; } // R - CNPJ/CPF do remetente

        // 004 IE_REM C
        public string IE_REM_004 { get; set; } // R - Inscrição Estadual do remetente da carga

        // 005 COD_MUN_ORI C
        public string CodMunOri { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 006 CNPJ_CPF_DEST C
        public string CNPJ_CPF_DEST_006 { get; set; } // R - CNPJ/CPF do destinatário

        // 007 IE_DEST C
        public string IE_DEST_007 { get; set; } // R - Inscrição Estadual do destinatário da carga

        // 008 COD_MUN_DEST C
        public string COD_MUN_DEST_008 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // obsFilhos
        public RegistroD161 d161 { get; set; } // **(D161)

        /// <summary>
        /// Starts as an empty list. Each D162 adds one line when its Reg is set.
        /// </summary>
        public List<RegistroD162> d162 { get; set; } // **(D162)

        /// <summary>
        /// Creates the D161 with Reg unset and an empty D162 list. A new D160 with Reg set
        /// therefore counts 1 line.
        /// </summary>
        public RegistroD160()
        {
            // A single child, so at most one D161 line per D160.
            d161 = new RegistroD161();
            // Kept non-null so the Sum in QuantRegistros cannot fail on a fresh object.
            d162 = new List<RegistroD162>();
        }

        /*
            RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
        */
        public int QuantRegistros
        {
            // Own line plus 0 or 1 for D161 plus one for each filled D162. Example: Reg "D160",
            // D161 Reg set and two D162 gives 1 + 1 + 2 = 4.
            get => (REG_001.isEmpty() ? 0 : 1) + d161.QuantRegistros + d162.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// Cargo detail under D160, held as a single instance. It is a leaf record.
    /// </summary>
    public class RegistroD161
    {
        /*
          D161 - DETALHAMENTOS DA CARGA DE CT-E (CÓDIGO 57)
          Registro de detalhamento da origem e destino dos parceiros de transportes da Carga Transportada por Transporte Eletrônico.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo "D161"

        // 002 IND_CARGA C
        public string IND_CARGA_002 { get; set; } // R - Indicador do tipo de carga registrada em CT-e:

        // 003 CNPJ_CPF_COL C
        public string CnpjCpfCol { get; set; } // R - 003 CNPJ/CPF da coleta
        // Preencher se for informado um ponto de coleta

        // 004 IE_COL C
        public string IE_COL_004 { get; set; } // R - 004

        // 005 COD_MUN_COL C
        public string COD_MUN_COL_005 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 006 CNPJ_CPF_ENTG C
        public string CnpjCpfEntg { get; set; } // R - CNPJ/CPF da entrega
        // Preencher se for informado um ponto de entrega

        // 007 IE_ENTG C
        public string IE_ENTG_007 { get; set; } // R - 007

        // 008 COD_MUN_ENTG C
        public string COD_MUN_ENTG_008 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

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
    /// A cargo document under D160. It is a leaf record, so each list element counts 0 or 1 line.
    /// </summary>
    public class RegistroD162
    {
        /*
          D162 - DETALHAMENTO DOS DOCUMENTOS DA CARGA DE CT-E (CÓDIGO 57)
          Registro de informações dos documentos que compõem a Carga Transportada por Transporte Eletrônico.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo "D162"

        // 002 COD_MOD C
        public string COD_MOD_002 { get; set; } // R - Código do tipo de Documento Fiscal, conforme a Tabela indicada no item 4.1.1

        // 003 SER C
        public string Ser { get; set; } // R - Série do documento fiscal
        // Preenche­-se com "1" para NF-e (modelo 55) e CT-e (modelo 57). _

        // 004 NUM_DOC C
        public string NUM_DOC_004 { get; set; } // R - Número do documento fiscal
        // Preenche­-se com "0" para NF-e (modelo 55) e CT-e (modelo 57). _

        // 005 DT_DOC C
        public string DT_DOC_005 { get; set; } // R - Data da documento fiscal na coleta das mercadorias

        // 006 VL_DOC N
        public string VL_DOC_006 { get; set; } // R - Valor total das mercadorias do documento fiscal na coleta das mercadorias

        // 007 VL_MERC N
        public string VL_MERC_007 { get; set; } // R - Valor da mercadoria na coleta, no caso de documento de coleta previsto para entrega em prazo +
        // igual ou superior a 60 (sessenta) dias. Nas demais situações, este campo será preenchido com zeros "0" _

        // 008 QTD_VOL C
        public string QtdVol { get; set; } // R - Quantidade de Volumes da mercadoria

        // 009 PESO_BRT N
        public string PESO_BRT_009 { get; set; } // R -Peso Bruto da mercadoria

        // 010 PESO_LIQ N
        public string PESO_LIQ_010 { get; set; } // R - Peso Líquido da mercadoria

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
    /// Waterway complement of D100, held as a single instance created empty by D100.
    /// </summary>
    public class RegistroD170
    {
        /*
          D170 - COMPLEMENTO DE TRANSPORTE HIDROVIÁRIO POR CTRC (CÓDIGO 08), CT-e (CÓDIGO 57) E CTE-OS (CÓDIGO 67)
          &&Registro de detalhamento do Transporte Hidroviário de Cargas pelo modelo de CTRC: Código 08 - Conhecimento de Transporte Rodoviário
          de Cargas e demais documentos que detalhem a prestação e/ou recebimento de serviços de transporte hidroviário.&&
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D170”

        // 002 COD_PART_CONSG C
        public string COD_PART_CONSG_002 { get; set; } // R - Código do participante Consignatário (campo 02 do Registro 0150)

        // 003 COD_PART_RED C
        public string COD_PART_RED_003 { get; set; } // R - Código do participante Redespachante (campo 02 do Registro 0150)
        // Em caso de redespacho intermediário, informar o Código do participante contratante do serviço de redespacho intermediário

        // 004 COD_MUN_ORIG C
        public string COD_MUN_ORIG_004 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 005 COD_MUN_DEST C
        public string COD_MUN_DEST_005 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 006 OTM C
        public string Otm { get; set; } // R - Mensagem operacional de transporte multimodal

        // 007 IND_NAT_FRT C
        public string IndNatFrt { get; set; } // R - Natureza do Frete:

        // 008 VL_LIQ_FRT N
        public string VlLiqFrt { get; set; } // R - Valor líquido do frete

        // 009 VL_GRIS N
        public string VL_GRIS_009 { get; set; } // R - Valor GRIS ­ ("riscos de roubo, acidentes ou outros danos" à carga)

        // 010 VL_PDG N
        public string VlPdg { get; set; } // R - Valor do pedágio

        // 011 VL_OUT N
        public string VL_OUT_011 { get; set; } // R - Valor total - outras despesas
        //  - (Valor da somatória de todas as outras despesas, mas não tributadas pelo ICMS)

        // 012 VL_FRT N
        public string VlFrt { get; set; } // R - Valor do frete

        // 013 VEIC_ID C
        public string VEIC_ID_013 { get; set; } // R - Identificação da embarcação

        // 014 UF_ID C
        public string UfId { get; set; } // R - Identificação do estado emissor do documento fiscal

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
    /// Referenced document under D100, held in a list. It is a leaf record.
    /// </summary>
    public class RegistroD180
    {
        /*
          D180 - DOCUMENTOS FISCAIS REFERENCIADOS DE PRESTAÇÃO DE SERVIÇOS AQUAVIÁRIOS
          Registro que tem por objetivo registrar as informações acumuladas a cada 4 (quatro) horas, portanto, torna-se necessário duplicar o documento,
          ficando um via para cada período, sendo que a primeira via será destinada ao primeiro período e a segunda via ao segundo período.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D180”

        // 002 NUM_SEQ C
        public string NUM_SEQ_002 { get; set; } // R - Número seqüencial do período em que o viajante permaneceu à bordo

        // 003 IND_EMIT C
        public string IND_EMIT_003 { get; set; } // R - Indicador do emitente do documento:

        // 004 CNPJ_CPF_EMIT C
        public string CnpjCpfEmit { get; set; } // R - O campo será preenchido com o CNPJ ou CPF do emitente do documento
        // Caso seja terceiro, conforme tabela do Código 01 – Cadastro de Participantes (campo 02 do 1010). (Campo 03 do Registro 0100)

        // 005 UF_EMT C
        public string UF_EMIT_005 { get; set; } // R - Sigla da Unidade da Federação do emitente do documento
        // conforme tabela do Código 01 – Cadastro de Participantes (campo 02 do 0150). (Campo 06 do Registro 0150)

        // 006 IE_EMIT C
        public string IE_EMIT_006 { get; set; } // R - Inscrição Estadual do emitente do documento
        // Será preenchido com a IE do emitente do documento, caso o mesmo esteja inscrito no cadastro do Estado do Pará.
        // Se não estiver, preencher com “ISENTO” . Caso seja terceiro, conforme tabela do Código 01 – Cadastro de Participantes (campo 02 do 1010)
        // (Campo 07 do Registro 0150)

        // 007 COD_MUN_ORIG C
        public string COD_MUN_ORIG_007 { get; set; } // R - Código do município de origem do CTRC conforme a tabela IBGE, Anexo I.
        // Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 008 CNPJ_CPF_TOM C
        public string CnpjCpfTom { get; set; } // R - CNPJ ou CPF do tomador do serviço de transporte conforme tabela do Código 01 – Cadastro de Participantes (campo 02 do 0150)

        // 009 UF_TOM C
        public string UfTom { get; set; } // R - UF do tomador do serviço de transporte conforme tabela do Código 01 – Cadastro de Participantes (campo 02 do 0150)

        // 010 IE_TOM C
        public string IeTom { get; set; } // R - Inscrição estadual do tomador do serviço de transporte conforme tabela do Código 01 – Cadastro de Participantes (campo 02 do 0150)

        // 011 COD_MUN_DEST C
        public string COD_MUN_DEST_011 { get; set; } // R - Código do município de destino do CTRC conforme a Tabela IBGE,
        // Anexo I. Preencher com "99999" em uma das seguintes situações: - exterior (Exterior do País)

        // 012 COD_MOD C
        public string COD_MOD_012 { get; set; } // R - Código do modelo do documento fiscal, conforme a Tabela indicada no item 4.1.1 da ANEXO IV - Tabelas.

        // 013 SER C
        public string Ser { get; set; } // R - Série do documento fiscal. Preenche­-se com "1" para NF­e ou CT­e (modelos 55 e 57).

        // 014 SUB C
        public string Sub { get; set; } // R - Subsérie do documento fiscal

        // 015 NUM_DOC C
        public string NUM_DOC_015 { get; set; } // R - Número do documento fiscal. Preenche­-se com "0" para NF­e ou CT­e (modelos_55 ou 57).
        // Preencher com o número de ordem de seqüência do CF-e SAT (modelos_2B ou 2C)

        // 016 DT_DOC C
        public string DT_DOC_016 { get; set; } // R - Data da emissão do primeiro viajante

        // 017 VL_DOC N
        public string VL_DOC_017 { get; set; } // R -Valor total do documento fiscal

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
    /// Analytical totals under D100. Unlike most records in this file, its values are typed as int
    /// and decimal rather than string. It is a leaf record.
    /// </summary>
    public class RegistroD190
    {
        /*
          D190 - REGISTRO ANALÍTICO DOS DOCUMENTOS (CÓDIGOS 08,8B, 09, 10, 11, 26, 27, 57, 67, 8, 8B, 09, 10, 11, 26, 27, 57 e 67)
          Registro que consolida as informações, agrupadas por CST, CFOP e alíquota do ICMS, dos itens dos documentos fiscais, apresentados nos
          registros filhos.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R – Texto fixo contendo “D190”

        // 002 CST_ICMS C
        public int CST_ICMS_002 { get; set; } // R – Preencher com os dados do campo 07 do registro analítico

        // 003 CFOP C
        public int Cfop { get; set; } // R – Preencher com os dados do campo 08 do registro analítico

        // 004 ALIQ_ICMS N
        public decimal ALIQ_ICMS_004 { get; set; } // R – Preencher com os dados do campo 09 do registro analítico

        // 005 VL_OPR N
        public decimal VlOpr { get; set; } // R – Preencher com os dados do campo 21 do registro analítico

        // 006 VL_BC_ICMS N
        public decimal VL_BC_ICMS_006 { get; set; } // R – Preencher com os dados do campo 26 do registro analítico

        // 007 VL_ICMS N
        public decimal VL_ICMS_007 { get; set; } // R – Preencher com os dados do campo 27 do registro analítico

        // 008 VL_RED_BC N
        public decimal VL_RED_BC_008 { get; set; } // R – Preencher com os dados do campo 28 do registro analítico

        // 009 COD_OBS C
        public string CodObs { get; set; } // R – Preencher com o código da observação do lançamento fiscal (campo 02 do Registro

        /*
           RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
       */
        public int QuantRegistros
        {
            // Counts 1 only when Reg is filled in. The numeric fields do not affect the count,
            // even when all of them are zero.
            get => REG_001.isEmpty() ? 0 : 1;
        }
    }

    /// <summary>
    /// Observation record under D100. Its count includes its D197 adjustments.
    /// </summary>
    public class RegistroD195
    {
        /*
          D195 - OBSERVAÇÕES DO LANÇAMENTO FISCAL (CÓDIGOS 08, 8B, 09, 10, 11, 26, 27, 57 E 67)
          Registro complementar para fazer referências às observações utilizadas pela empresa, no machos dos registros D190, relativas ao Estado do Pará.
        */

        // 001 REG C
        public string REG_001 { get; set; } // R – Texto fixo contendo “D195”

        // 002 COD_OBS C
        public string CodObs { get; set; } // R – Preencher com o código da observação do lançamento fiscal (campo 02 do Registro 0460)

        // 003 TXT_COMPL C
        public string TXT_COMPL_003 { get; set; } // (A) – Texto complementar do documento fiscal

        // filho
        public List<RegistroD197> d197 { get; set; } // **(D197)


        /// <summary>
        /// Creates the D197 list so the count never meets a null list on a fresh object.
        /// </summary>
        public RegistroD195()
        {
            // Starts empty. A D195 without adjustments counts only its own line.
            d197 = new List<RegistroD197>();
        }

        /*
           RETORNAR A QUANTIDADE DE LINHAS DO REGISTRO
         */
        public int QuantRegistros
        {
            // Own line plus one line for each D197 whose Reg is set. Example: Reg "D195" with two
            // D197 gives 1 + 2 = 3.
            get => (REG_001.isEmpty() ? 0 : 1) + d197.Sum(i => i.QuantRegistros);
        }
    }

    /// <summary>
    /// Adjustment under D195. It is a leaf record, and every value is held as a string.
    /// </summary>
    public class RegistroD197
    {

        /*
          D197 - OUTRAS OBRIGAÇÕES TRIBUTÁRIAS, AJUSTES E INFORMAÇÕES DE VALORES PROVENIENTES DE DOCUMENTO
          FISCAL (CÓDIGOS 06,08,26, 27, 28, 29, 57 e 67)
          Registro que tem com a finalidade escriturar informações de ajustes de ICMS provenientes de documento fiscal
        */

        // 001 REG C
        public string REG_001 { get; set; } // R - Texto fixo contendo “D197"

        // 002 COD_AJ C
        public string CodAj { get; set; } // R - Código do ajuste da apuração do ICMS, de acordo com o preenchimento do Registro E111,
        //   no caso de ajustes a débito ou crédito do imposto.

        // 003 DESCR_COMPL_AJ C
        public string DESCR_COMPL_AJ_003 { get; set; } // (C) - Descrição complementar do ajuste do documento fiscal

        // 004 COD_ITEM C
        public string COD_ITEM_004 { get; set; } // (C) - Código do item (campo 02 do Registro 0200), quando a informação se referir a item do documento fiscal

        // 005 VL_BC_ICMS N
        public string VL_BC_ICMS_005 { get; set; } // (C) - Base de cálculo do ICMS
        // (campos 06, 07, 08 e 09 do machos D190)

        // 006 ALIQ_ICMS N
        public string ALIQ_ICMS_006 { get; set; } // (C) - Alíquota do ICMS
        // Grande Belém: (Campos 4 e 6 do machos D190)
        // Outros Municípios: (campos 4, 6, 8 e 9 do machos D190)

        // 007 VL_ICMS N
        public string VL_ICMS_007 { get; set; } // (C) - Valor do ICMS (Campos 7 e 10 do machos D190)

        // 008 VL_OUTROS N
        public string VL_OUTROS_008 { get; set; } // (C) - Valor sobre outros ICMS, como não tributados, isentos ou diferidos
        // Preencher com o Valor do ICMS (Campos 6 – 7)  do machos D190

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
