using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C300: RESUMO DIÁRIO DAS NOTAS FISCAIS DE VENDA A CONSUMIDOR (CÓDIGO 02)
    /// Este registro identifica o resumo diário relativo à venda de mercadoria/prestação de serviços para as notas 
    /// fiscais emitidas no modelo 02. 
    /// Para cada ocorrência do Registro C300, que tem como finalidade descrever o documento fiscal (Nota Fiscal de venda a 
    /// consumidor 02) a que se refere os registros filhos C310 e C320
    /// </summary>
    public class RegistroC300
    {
        /// <summary>
        /// Texto fixo contendo “C300”.
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1
        /// </summary>
        public string COD_MOD_002 { get; set; }
        /// <summary>
        /// Série de emissão do documento fiscal 
        /// Preenchimento: Campo txt 
        /// Todas as séries utilizadas devem estar informadas.
        /// </summary>
        public string SER_003 { get; set; }
        /// <summary>
        /// Subsérie do documento fiscal 
        /// Preenchimento: Campo txt
        /// </summary>
        public string SUB_004 { get; set; }
        /// <summary>
        /// Primeiro número do documento fiscal (último utilizado na redução Z) de emissão do respectivo dia 
        /// Preenchimento: Campo num. 
        /// Informar o número do documento fiscal referenciado.
        /// </summary>
        public string NUM_DOC_INI_005 { get; set; }
        /// <summary>
        /// Último número de documento fiscal (último utilizado na redução Z) de emissão do respectivo dia 
        /// Preenchimento: Campo num. 
        /// Informar o número do documento fiscal referenciado.
        /// </summary>
        public string NUM_DOC_FIN_006 { get; set; }
        /// <summary>
        /// Data de emissão do documento fiscal 
        /// Preenchimento: Campo num 
        /// Informar a data da emissão do documento fiscal.
        /// </summary>
        public string DT_DOC_007 { get; set; }
        /// <summary>
        /// Valor total acumulado no Dia 
        /// Preenchimento: Campo txt(15,2).
        /// </summary>
        public string VL_DOC_008 { get; set; }
        /// <summary>
        /// Valor correspondente ao PIS no dia.
        /// Preenchimento: Campo txt(15,2 ou 1,4).
        /// </summary>
        public string VL_PIS_009 { get; set; }
        /// <summary>
        /// Valor correspondente ao COFINS no dia.
        /// Preenchimento: Campo txt(15,2ou1,4).
        /// </summary>
        public string VL_COFINS_010 { get; set; }
        /// <summary>
        /// Código da conta analítica contábil debitada/creditada.
        /// </summary>
        public string COD_CTA_011 { get; set; }
        /// <summary>
        /// REGISTRO C310: DOCUMENTOS FISCAIS CANCELADOS – NFCE, CÓDIGO 2.
        /// Este registro tem como finalidade detalhar as informações dos documentos fiscais (NFC Modelo 2 – Cupom fiscal) 
        /// que foram cancelados no dia. Ou seja, detalhar os COO’s das notas fiscais que foram canceladas no dia.
        /// </summary>
        public List<RegistroC310> C310 { get; set; }
        /// <summary>
        /// REGISTRO C320: REGISTRO ANALÍTICO DO RESUMO DIÁRIO DAS NOTAS FISCAIS DE VENDA A CONSUMIDOR 
        /// (CÓDIGO 02).
        /// Este registro detalha as informações descritas no servidor C300 para as notas fiscais emitidas no modelo 02.
        /// </summary>
        public List<RegistroC320> C320 { get; set; }

        /// <summary>
        /// The constructor always creates both child lists, so QuantRegistros never meets null for
        /// C310 or C320.
        /// </summary>
        public RegistroC300()
        {
            // Start C310 empty so a day with no cancelled documents adds nothing to the totals.
            C310 = new List<RegistroC310>();
            C320 = new List<RegistroC320>();
        }

        /// <summary>
        /// Counts this daily summary plus every filled C310 and C320, each C320 with its own C321
        /// children. An empty REG_001 returns zero for the whole tree. Example: a filled C300 with
        /// one cancellation and two C320, each with three filled C321, gives 1 + 1 + 2 × (1 + 3) =
        /// 10. Nothing here checks that the cancelled numbers fall between NUM_DOC_INI_005 and
        /// NUM_DOC_FIN_006.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 +
            C310.Sum(i => i.QuantRegistros) +
            C320.Sum(i => i.QuantRegistros);
    }
}
