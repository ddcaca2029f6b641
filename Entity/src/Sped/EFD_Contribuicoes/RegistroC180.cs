using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Consolidação das notas fiscais eletrônicas de venda a cconsumidor.
    /// </summary>
    public class RegistroC180
    {
        /// <summary>
        /// Texto fixo contendo "C180".
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
        /// Validar se está na tabela 4.1.1.
        /// Preencher com o código do modelo de documento fiscal utilizado no registro C100 da
        /// Escrituração Fiscal Digital - EFD/ICMS e do Ato COTEPE/ICMS nº 44, de 18 de novembro de 2008.
        /// </summary>
        public int COD_MOD_002 { get; set; }

        /// <summary>
        /// Data de início do período de consolidação.
        /// </summary>
        public DateTime DT_DOC_INI_003 { get; set; }

        /// <summary>
        /// Data final do período de consolidação.
        /// </summary>
        public DateTime DT_DOC_FIN_004 { get; set; }

        /// <summary>
        /// Código do item (campo 02 do Registro 0200), se todos os itens do
        /// período de consolidação tiverem o mesmo código de item informado no cadastro
        /// prencher com 999999999.
        /// </summary>
        public string COD_ITEM_005 { get; set; }

        /// <summary>
        /// Código NCM.
        /// </summary>
        public string COD_NCM_006 { get; set; }

        /// <summary>
        /// Código EX, conforme a TIPI.
        /// </summary>
        public string EX_IPIS_007 { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços).
        /// </summary>
        public decimal VL_TOT_ITEM_008 { get; set; }

        /// <summary>
        /// Nota Fiscal (Código 01), Nota Fiscal de Venda a Consumidor (Código 02),
        /// Nota Fiscal Avulsa (Código 1B),
        /// Nota Fiscal de Produtor (Código 04),
        /// Conhecimento de Transporte Rodoviário de Cargas (Código 08),
        /// Conhecimento de Transporte de Cargas Avulso (Código 8B),
        /// Conhecimento de Transporte Aquaviário de Cargas (Código 09),
        /// Conhecimento Aéreo (Código 10),
        /// Conhecimento de Transporte Ferroviário de Cargas (Código 11),
        /// Bilhete de Passagem Rodoviário (Código 13),
        /// Bilhete de Passagem Aquaviário (Código 14),
        /// Bilhete de Passagem e Nota de Bagagem (Código 15),
        /// Bilhete de Passagem Ferroviário (Código 16),
        /// Resumo de Movimento Diário (Código 18),
        /// Nota Fiscal de Serviço de Transporte (Código 27),
        /// Conhecimento de Transporte Eletrônico – CT-e (Código 57),
        /// Bilhete de Passagem Eletrônico – BP-e (Código 63),
        /// Nota Fiscal de Transporte Ferroviário de Carga (Código 67).
        /// </summary>
        public List<RegistroC181> C181 { get; set; }

        /// <summary>
        /// Nota Fiscal Eletrônica (Código 55) - Detalhamento da consolidação por CFOP e por alíquotas do PIS/PASEP
        /// </summary>
        public List<RegistroC185> C185 { get; set; }

        /// <summary>
        /// Informações de Processos Judiciais/Administrativos
        /// </summary>
        public List<RegistroC188> C188 { get; set; }

        /// <summary>
        /// Child lists start empty so the Sum calls below never see null.
        /// </summary>
        public RegistroC180()
        {
            C181 = new List<RegistroC181>();
            C185 = new List<RegistroC185>();
            C188 = new List<RegistroC188>();
        }

        /// <summary>
        /// One line for this consolidation plus its C181, C185 and C188 children; an empty REG_001
        /// removes the whole group from the count.
        /// </summary>
        public int QuantRegistros
        {
            get { return REG_001.isEmpty() ? 0 : 1 + C181.Sum(i => i.QuantRegistros) + C185.Sum(i => i.QuantRegistros) + C188.Sum(i => i.QuantRegistros); }
        }

        /// <summary>
        /// Only this record's own line, without its children.
        /// </summary>
        public int QuantRegistroUnico
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
