/*
 * Builds block 0 of an EFD-Contribuições SPED file from a branch, its movements and a period, and
 * later writes that block out as text lines. loadBloco0 runs one loader per record in a fixed
 * order. The 0140 loader builds the participant, unit, product, operation and
 * complementary-information children from the movements before it stores the establishment record.
 * writeBloco0 walks the same object tree and writes one line per record, each child right after
 * its parent, and skips any record whose REG_001 is empty. The static config field is the only
 * shared state: loadBloco0 reloads it first and the product loader reads it. Each loader and
 * writer catches its own exceptions and passes them, with the record it was working on, to
 * SpedBLL.customException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Entity;
using Util.Extensions;
using Entity.Configs;
using Entity.Sped.EFD_Contribuicoes;
using Util.Enumerators;
using Util;

namespace BLL.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// All members are static, so the config field is shared by every caller that builds a block at
    /// the same time.
    /// </summary>
    public class Bloco0BLL
    {
        /// <summary>
        /// Holds the SPED settings. The instance created here is replaced by SPED_ConfigBLL.get()
        /// at the start of each loadBloco0 call. loadRegistro0200 reads OperacaoPadrao from it, so
        /// product records rely on that reload having happened first.
        /// </summary>
        private static SPED_Config config = new SPED_Config();

        /// <summary>
        /// Entry point for building block 0. The order of the calls matters: the opening 0000 comes
        /// first, the records that 0001 inspects come next, then 0001, and 0990 comes last because
        /// it counts what is already loaded.
        /// </summary>
        public static void loadBloco0(SpedEFD sped, List<Movimento> listMovimentos, Filial filial, Util.Collections.DateRange periodo)
        {
            // The block is filled locally and attached to sped only after every loader returns. If
            // an exception reaches the catch below, sped.Bloco0 keeps whatever it held before, and
            // that value is what customException receives.
            var b0 = new Bloco0();
            try
            {
                // Reloaded here because loadRegistro0200, reached through loadRegistro0140, uses
                // config.OperacaoPadrao to look up tax operations.
                config = BLL.Configs.SPED_ConfigBLL.get();
                loadRegistro0000(b0, filial, periodo);
                loadRegistro0100(b0, filial);
                loadRegistro0110(b0, filial);
                // The movements and the period are passed only to the 0140 loader. It builds all
                // participant, unit, product, operation and complementary-information records as
                // children of the single establishment record.
                loadRegistro0140(b0, filial, listMovimentos, periodo);
                loadRegistro0500(b0);
                // Must run after the loaders above, because 0001 sets its movement indicator by
                // checking whether those collections are empty. R0035, R0120, R0600 and R0900 are
                // not filled in this sequence, so they enter that test in the state Bloco0 gave
                // them.
                loadRegistro0001(b0);
                // Runs last so that b0.QuantRegistros already covers every record loaded above
                // when it is copied into 0990.
                loadRegistro0990(b0);
                sped.Bloco0 = b0;
            }
            catch (Exception e)
            {
                SpedBLL.customException(sped.Bloco0, e);
            }

        }

        #region CARREGAMENTO REGISTROS

        /// <summary>
        /// Fills the opening 0000 record. The layout version comes from the period end date, and
        /// the record marks original bookkeeping with no special situation. It takes the period
        /// start and end dates and the branch's name, CNPJ (without special characters), state,
        /// legal-nature and activity codes. The municipality code comes from looking up the branch
        /// state and city name in CidadesBLL; if that lookup throws, R0000 is not assigned.
        /// </summary>
        private static void loadRegistro0000(Bloco0 b0, Filial filial, Util.Collections.DateRange periodo)
        {
            try
            {
                b0.R0000 = new Registro0000
                {
                    REG_001 = "0000",
                    COD_VER_002 = LayoutSpedContribuicoes(periodo.EndDate),
                    TIPO_ESCRIT_003 = Entity.Sped.EFD_Contribuicoes.Registro0000.TIPO_ESCRITURACAO.ORIGINAL.toInt(),
                    IND_SIT_ESP_004 = Registro0000.INDICADOR_SITUACAO_ESPECIAL.NENHUMA_SITUACAO_ESPECIAL.toInt(),
                    NUM_REC_ANTERIOR_005 = string.Empty,
                    DT_INI_006 = periodo.StartDate,
                    DT_FIN_007 = periodo.EndDate,
                    NOME_008 = filial.Nome,
                    CNPJ_009 = filial.CNPJ.clearCaracteresEspeciais(),
                    UF_010 = filial.UF,
                    COD_MUN_011 = BLL.CidadesBLL.get(filial.UF, filial.Cidade).Cod_Cidade,
                    SUFRAMA_012 = string.Empty,
                    IND_NAT_PJ_013 = filial.NaturezaPessoaJuridica,
                    IND_ATIV_014 = filial.Ind_Atividade
                };
            }
            catch (Exception e)
            {
                SpedBLL.customException(b0.R0000, e);
            }
        }

        /// <summary>
        /// Maps the period end date to a layout version code by testing two year-end boundaries in
        /// order. A period ending inside the first boundary's year or earlier gets _004. A period
        /// ending during the following year fails the first test and passes the second, giving
        /// _005. Any later end date falls through to _006.
        /// </summary>
        private static int LayoutSpedContribuicoes(DateTime date)
        {
            // Each boundary is set at 23:59:59 on the last day of its year, so an end date that
            // carries a time of day on that last day still counts in that year.
            if (date <= new DateTime(2018, 12, 31, 23, 59, 59))
                return (int)Registro0000.CODIGO_VERSAO._004;

            if (date <= new DateTime(2019, 12, 31, 23, 59, 59))
                return (int)Registro0000.CODIGO_VERSAO._005;

            return (int)Registro0000.CODIGO_VERSAO._006;
        }

        /// <summary>
        /// Builds the 0001 opening record of block 0. Its only data is the indicator of whether the
        /// block carries data.
        /// </summary>
        private static void loadRegistro0001(Bloco0 b0)
        {
            try
            {
                // The indicator starts as SEM_DADOS_BLOCO. The condition below switches it to
                // COM_DADOS_BLOCO in any of these cases: R0035, R0100, R0120, R0140, R0500 or
                // R0600 holds at least one entry; R0110 reports a record count above zero; or
                // R0900 does. With loadBloco0's sequence, a successful 0100 or 0500 load alone
                // makes the negated all-empty test true and selects COM_DADOS_BLOCO.
                int indMovimento = (int)Entity.Enumerators.IndicadorMovimento.SEM_DADOS_BLOCO;
                if (!(!b0.R0035.Any() && !b0.R0100.Any() && !b0.R0110.QuantRegistros.isGreaterThanZero() && !b0.R0120.Any() && !b0.R0140.Any() && !b0.R0500.Any() && !b0.R0600.Any()) || b0.R0900.QuantRegistros.isGreaterThanZero())
                    indMovimento = (int)Entity.Enumerators.IndicadorMovimento.COM_DADOS_BLOCO;

                var reg = new Registro0001
                {
                    REG_001 = "0001",
                    IND_MOV_002 = indMovimento
                };

                b0.R0001 = reg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0001, ex);
            }
        }

        /// <summary>
        /// Appends one 0035 record to R0035 with a zero SCP code and blank description and
        /// information fields.
        /// </summary>
        private static void loadRegistro0035(Bloco0 b0)
        {
            try
            {
                var reg = new Registro0035
                {
                    REG_001 = "0035",
                    COD_SCP_002 = 0,
                    DESC_SCP_003 = string.Empty,
                    INF_CONP_004 = string.Empty
                };

                b0.R0035.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0035, ex);
            }
        }

        /// <summary>
        /// Builds one 0100 accountant record from the branch's accountant fields and appends it to
        /// R0100.
        /// </summary>
        private static void loadRegistro0100(Bloco0 b0, Filial filial)
        {
            try
            {
                // The accountant's municipality is looked up before the record is created. If
                // CidadesBLL.get throws, nothing is appended and the error is reported against
                // R0100.
                int cod_cidade = BLL.CidadesBLL.get(filial.UF_Contador, filial.Cidade_Contador).Cod_Cidade;

                // CPF, CNPJ, CEP and phone are reduced to their digits. The CEP is also converted
                // to an int, because writeRegistro0100 writes it through the int overload. FAX_012
                // stays empty and is converted with toInt only at write time.
                var reg = new Registro0100
                {
                    REG_001 = "0100",
                    NOME_002 = filial.Nome_Contador,
                    CPF_003 = filial.CPF_Contador.filterNumbers(),
                    CRC_004 = filial.CRC_Contador,
                    CNPJ_005 = filial.CNPJ_Contador.filterNumbers(),
                    CEP_006 = filial.CEP_Contador.filterNumbers().toInt(),
                    END_007 = filial.Endereco_Contador,
                    NUM_008 = filial.Numero_Contador,
                    COMPL_009 = filial.Complemento_Contador,
                    BAIRRO_010 = filial.Bairro_Contador,
                    FONE_011 = filial.Telefone_Contador.filterNumbers(),
                    FAX_012 = string.Empty,
                    EMAIL_013 = filial.Email_Contador,
                    COD_MUN_014 = cod_cidade
                };
                b0.R0100.Add(reg);
            }
            catch (Exception e)
            {
                SpedBLL.customException(b0.R0100, e);
            }
        }

        /// <summary>
        /// Builds the 0110 tax-regime record from the branch's incidence code and contribution
        /// type. Exactly one of fields 003 and 005 is filled here; the other keeps the value
        /// Registro0110 gives it.
        /// </summary>
        private static void loadRegistro0110(Bloco0 b0, Filial filial)
        {
            try
            {
                var reg = new Registro0110
                {
                    REG_001 = "0110",
                    COD_INC_TRIB_002 = filial.CodIncidenciaTrib,
                    COD_TIPO_CONT_004 = filial.TipoContribuicaoApurada,
                };

                // When the incidence code is non-cumulative or mixed, the record gets the
                // individual credit-appropriation method. When it is any other code, the record
                // gets the cumulative-regime type instead. The codes are compared as ints, so
                // CodIncidenciaTrib must hold the enum's integer value.
                if (filial.CodIncidenciaTrib.Equals(Entity.Filial.REGIME_INCIDENCIA_TRIBUTARIA.COM_INCIDENCIA_NAO_CUMULATIVA.toInt()) ||
                    filial.CodIncidenciaTrib.Equals(Entity.Filial.REGIME_INCIDENCIA_TRIBUTARIA.INCIDENCIA_MISTA.toInt()))
                    reg.IND_APRO_CRED_003 = Entity.Filial.METODO_APROPRIACAO_CREDITO.METODO_INDIVIDUAL.toInt();
                else
                    reg.IND_REG_CUM_005 = Entity.Filial.TIPO_REGIME_CUMULATIVO.SUSPENSIVO_ALIQ_ZERO_ISENTO_NT_MONO_ST.toInt();

                b0.R0110 = reg;
            }
            catch (Exception e)
            {
                SpedBLL.customException(b0.R0110, e);
            }
        }

        /// <summary>
        /// Constructs a 0111 revenue-split record with every amount at zero and the record code
        /// set. Any exception is reported against r0.R0111.
        /// </summary>
        private static void loadRegistro0111(Registro0110 r0)
        {
            var reg = new Registro0111();
            try
            {
                reg = new Registro0111
                {
                    REG_001 = "0111",
                    REC_BRU_NCUM_TRIB_MI_002 = 0,
                    REC_BRU_NCUM_NT_MI_003 = 0,
                    REC_BRU_NCUM_EXP_004 = 0,
                    REC_BRU_CUM_005 = 0,
                    REC_BRU_TOTAL_006 = 0
                };
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0111, ex);
            }
        }

        /// <summary>
        /// Appends one 0120 record with a blank reference month and blank complementary information
        /// to R0120.
        /// </summary>
        private static void loadRegistro0120(Bloco0 b0)
        {
            try
            {
                var reg = new Registro0120
                {
                    REG_001 = "0120",
                    MES_REFER_002 = string.Empty,
                    INF_COMP_003 = string.Empty
                };

                b0.R0120.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0120, ex);
            }
        }

        /// <summary>
        /// Builds the single 0140 establishment record from the branch's code, name, CNPJ, state,
        /// digits-only state registration, municipality and municipal registration. Its child
        /// collections are filled before it is appended to R0140. If building reg throws, for
        /// example in the city lookup, none of the children are built and R0140 gets no entry.
        /// </summary>
        private static void loadRegistro0140(Bloco0 b0, Filial filial, List<Movimento> movimentos, Util.Collections.DateRange periodo)
        {

            try
            {
                var reg = new Registro0140
                {
                    REG_001 = "0140",
                    COD_EST_002 = filial.Codigo,
                    NOME_003 = filial.Nome,
                    CNPJ_004 = filial.CNPJ.clearCaracteresEspeciais(),
                    UF_005 = filial.UF,
                    IE_006 = filial.Inscricao_Estadual.filterNumbers(),
                    COD_MUN_007 = BLL.CidadesBLL.get(filial.UF, filial.Cidade).Cod_Cidade,
                    IM_008 = filial.Inscricao_Municipal,
                    SUFRAMA_009 = string.Empty
                };

                // Only the 0150 and 0450 loaders take the period. The 0190, 0200 and 0400 loaders
                // use every movement passed in, with no date filter in this method.
                loadRegistro0150(reg, movimentos, periodo);
                loadRegistro0190(reg, movimentos);
                loadRegistro0200(reg, movimentos);
                loadRegistro0400(reg, movimentos);
                loadRegistro0450(reg, movimentos, periodo);
                b0.R0140.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0140, ex);
            }

        }

        /// <summary>
        /// Sets r0.R0145 to a single 0145 record with a zero incidence code, zero revenue amounts
        /// and blank complementary information.
        /// </summary>
        private static void loadRegistro0145(Registro0140 r0)
        {
            try
            {
                var reg = new Registro0145
                {
                    REG_001 = "0145",
                    COD_INC_TRIB_002 = 0,
                    VL_REC_TOT_003 = 0,
                    VL_REC_ATIV_004 = 0,
                    VL_REC_DEMAIS_ATIV_005 = 0,
                    INFO_COMPL_006 = string.Empty
                };

                r0.R0145 = reg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0145, ex);
            }
        }

        /// <summary>
        /// Selects the movements whose parties become 0150 participants, then emits one participant
        /// per distinct party.
        /// </summary>
        private static void loadRegistro0150(Registro0140 r0, List<Movimento> list_mov,Util.Collections.DateRange periodo)
        {
            try
            {


                List<Cli_For> loCli_For = new List<Cli_For>();
                // Because && binds tighter than ||, a movement qualifies in either of two ways. As
                // an exit: party code other than 1, a non-zero NFe number, Data inside the period
                // and Tipo equal to the SAIDA description. As an NFe-model entry: a non-zero entry
                // number, a non-empty access key and getDataForSintegraOrSped inside the period.
                // The party-code test applies only to exits.
                List<Movimento> loMovimentos = (from i in list_mov
                                                where (i.Cli_For.Codigo != 1) && (i.NFe.Numero_Nota.isNotZero()) && (i.Data >= periodo.StartDate) && (i.Data <= periodo.EndDate) && (i.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()))
                                                || (i.Nota_Entrada_Modelo.Equals(Movimento_NFe.MODELO.NFe.toInt())) && (i.Nota_Entrada.isNotZero()) && (i.Nota_Entrada_Chave_Acesso.isNotEmpty()) && (i.getDataForSintegraOrSped>= periodo.StartDate) && (i.getDataForSintegraOrSped <= periodo.EndDate)
                                                select i).ToList();

                // One party is collected per qualifying movement, so a party with several
                // movements appears several times here.
                loMovimentos.ForEach(i => loCli_For.Add(i.Cli_For));

                // Grouping by Ide keeps the first occurrence of each party in encounter order. For
                // example, movements for parties A, B, A give A then B, and the 0150 lines follow
                // that order.
                var loCli_ForSemDuplicatas = loCli_For.GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();

                loCli_ForSemDuplicatas.ForEach(i => loadParticipantes(r0, i));
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0150, ex);
            }
        }


        /// <summary>
        /// Builds one 0150 participant record from a party and appends it to r0.R0150. The CNPJ,
        /// CPF and IE fields start empty and are filled only for domestic parties.
        /// </summary>
        private static void loadParticipantes(Registro0140 r0, Cli_For cli_for)
        {
            try
            {
                var reg = new Registro0150
                {
                    REG_001 = "0150",
                    COD_PART_002 = cli_for.Codigo.ToString(),
                    NOME_003 = cli_for.Nome,
                    COD_PAIS_004 = (string.IsNullOrEmpty(cli_for.Pais.Codigo__Pais)) ? "01058" : cli_for.Pais.Codigo__Pais.ToString(),
                    CNPJ_005 = string.Empty,
                    CPF_006 = string.Empty,
                    IE_007 = string.Empty,
                    SUFRAMA_009 = string.Empty,
                    END_010 = cli_for.Endereco,
                    NUM_011 = cli_for.Numero,
                    COMPL_012 = cli_for.Complemento,
                    BAIRRO_013 = cli_for.Bairro

                };

                // Both "01058" and "1058" count as domestic, so a code stored without its leading
                // zero is handled the same way.
                if (reg.COD_PAIS_004.Equals("01058") || reg.COD_PAIS_004.Equals("1058"))
                {
                    // The party's CNPJ field is reduced to digits and routed by length. 14 digits
                    // go to CNPJ_005 and 11 digits go to CPF_006. Any other length leaves both
                    // fields empty.
                    if (cli_for.CNPJ.filterNumbers().Length.Equals(14))
                        reg.CNPJ_005 = cli_for.CNPJ.filterNumbers();
                    else if (cli_for.CNPJ.filterNumbers().Length.Equals(11))
                        reg.CPF_006 = cli_for.CNPJ.filterNumbers();

                    // A party whose city code is zero takes the municipality of the logged-in
                    // branch, Login.get.Filial.
                    reg.COD_MUN_008 = cli_for.Cidades.Cod_Cidade.Equals(0) ? Login.get.Filial.Cidades.Cod_Cidade : cli_for.Cidades.Cod_Cidade;
                    // IE is left empty when the inscription reads ISENTO in any letter case, or
                    // when the party's city code is zero. Otherwise it is written as digits only.
                    reg.IE_007 = (!cli_for.Inscricao.ToUpper().Equals("ISENTO") && !cli_for.Cidades.Cod_Cidade.Equals(0)) ? cli_for.Inscricao.filterNumbers() : string.Empty;
                }
                else
                {
                    // Non-domestic parties get municipality code 9999999 and keep empty CNPJ, CPF
                    // and IE.
                    reg.COD_MUN_008 = 9999999;
                }

                r0.R0150.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0150, ex);
            }

        }

        /// <summary>
        /// Emits one 0190 record per distinct unit of measure found on the movements' product
        /// lines.
        /// </summary>
        private static void loadRegistro0190(Registro0140 r0, List<Movimento> movimentos)
        {
            try
            {
                List<Movimento_Produto> list_movprod = new List<Movimento_Produto>();
                List<Unidades> unidades = new List<Unidades>();

                // Gathers the product lines of every movement passed in, with no period filter.
                movimentos.ForEach(i => list_movprod.AddRange(i.Produtos));

                var list_movimento_produto = (from i in list_movprod
                                              where (i.Tipo.Equals(Movimento_Produto.TIPO.SAIDA.toStringDescription()))
                                              select i
                                             ).GroupBy(i => i.Produto.Codigo)
                                              .Select(i => i.FirstOrDefault()).ToList();

                // Units are taken from every product line gathered above, one per line, so the
                // same unit usually repeats here.
                list_movprod.ForEach(i => unidades.Add(i.Produto.Unidade));

                // Duplicates are removed by unit Ide, keeping the first seen, so each unit gives a
                // single 0190 line in order of first appearance.
                var list_unidades = unidades.GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();

                list_unidades.ForEach(i => loadUnidades(r0, i));
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0190, ex);
            }

        }

        /// <summary>
        /// Builds one 0190 record. When the unit code equals its description, the description gets
        /// a "U" prefix. For example, unit "KG" with description "KG" gives DESCR_003 "UKG"; any
        /// other description is used as it is.
        /// </summary>
        private static void loadUnidades(Registro0140 r0, Unidades u)
        {
            try
            {
                var reg = new Registro0190
                {
                    REG_001 = "0190",
                    UNID_002 = u.Unidade,
                    DESCR_003 = u.Unidade.Equals(u.Descricao) ? "U" + u.Descricao : u.Descricao
                };

                r0.R0190.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0190, ex);
            }
        }

        /// <summary>
        /// Emits one 0200 item record per distinct product. Each record carries the ICMS rate from
        /// the tax operation of the product's tax class.
        /// </summary>
        private static void loadRegistro0200(Registro0140 r0, List<Movimento> movimentos)
        {
            try
            {
                List<Movimento_Produto> list_movprod = new List<Movimento_Produto>();
                List<ClasseImposto> list_classeImposto = new List<ClasseImposto>();
                List<ClasseImpostoOperacao> list_classeImpostoOperacao = new List<ClasseImpostoOperacao>();
                List<Produto> list_produtos = new List<Produto>();

                // Product lines come from
                // Movimento_ProdutoBLL.extractMovimento_ProdutosOnlyEntradaSaida and are grouped
                // by product code. Only the first line of each code is kept, so every product
                // appears once.
                var list_linq_movprod = (from i in Movimento_ProdutoBLL.extractMovimento_ProdutosOnlyEntradaSaida(movimentos)
                                         select i
                               ).GroupBy(i => i.Produto.Codigo)
                               .Select(i => i.FirstOrDefault()).ToList();


                list_linq_movprod.ForEach(i => list_produtos.Add(i.Produto));
                // Tax classes are collected one per product and then reduced to distinct classes
                // by Ide. This way each class is looked up only once below.
                list_produtos.ForEach(i => list_classeImposto.Add(i.ClasseImposto));

                list_classeImposto = list_classeImposto.GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();

                list_classeImposto.ForEach(i =>
                {
                    // Each class is looked up for the configured default operation and the
                    // logged-in branch's state. A result with an empty Ide is dropped, so only
                    // found operations reach loadProdutos.
                    ClasseImpostoOperacao cio = ClasseImpostoOperacaoBLL.get(i.Ide, config.OperacaoPadrao, Login.get.Filial.UF);
                    if (!cio.Ide.isEmpty())
                        list_classeImpostoOperacao.Add(cio);
                });

                // Every product is matched against the same list of found operations.
                list_produtos.ForEach(i => loadProdutos(r0, i, list_classeImpostoOperacao));
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0200, ex);
            }
        }

        /// <summary>
        /// Builds one 0200 item record for a product. If the product is flagged as specific, its
        /// 0206 child is attached before the record is appended to r0.R0200.
        /// </summary>
        private static void loadProdutos(Registro0140 r0, Produto p, List<ClasseImpostoOperacao> lcio)
        {
            try
            {
                // Takes the first operation whose ClasseImposto__Ide equals the product's class
                // Ide. When none matches, a freshly constructed operation takes its place, so cio
                // is never null below.
                var cio = lcio.Where(i => i.ClasseImposto__Ide.Equals(p.ClasseImposto.Ide)).FirstOrDefault() ?? new ClasseImpostoOperacao();

                // ALIQ_ICMS_012 uses the operation's IcmsPerc only when cio.Ide is non-empty;
                // otherwise it is zero. TIPO_ITEM_007 is always the _00 code, and the code,
                // description, barcode, unit and NCM come from the product.
                var reg = new Registro0200
                {
                    REG_001 = "0200",
                    COD_ITEM_002 = p.Codigo,
                    DESCR_ITEM_003 = p.Nome,
                    COD_BARRA_004 = p.Codigo_EAN,
                    COD_ANT_ITEM_005 = string.Empty,
                    UNID_INV_006 = p.Unidade.Unidade,
                    TIPO_ITEM_007 = Registro0200.TIPO_ITEM._00.toInt(),
                    COD_NCM_008 = p.NCM,
                    EX_IPI_009 = string.Empty,
                    COD_GEN_010 = string.Empty,
                    COD_LST_011 = string.Empty,
                    ALIQ_ICMS_012 = (cio.Ide.isEmpty()) ? decimal.Zero : cio.IcmsPerc
                };
                // Only products whose Produto_Especifico equals 1 get a 0206 child.
                if (p.Produto_Especifico.Equals(1))
                    loadRegistro0206(reg, p);

                r0.R0200.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0200, ex);
            }
        }

        /// <summary>
        /// Appends one blank 0205 record to r0.R0205 for each entry of list_reg.
        /// </summary>
        private static void loadRegistro0205(Registro0200 r0)
        {
            try
            {
                var list_reg = new List<Registro0205>();

                foreach (var item in list_reg)
                {
                    var reg = new Registro0205
                    {
                        REG_001 = "0205",
                        DESCR_ANT_ITEM_002 = string.Empty,
                        DT_INI_003 = string.Empty,
                        DT_FIM_004 = string.Empty,
                        COD_ANT_ITEM_005 = string.Empty
                    };
                    r0.R0205.Add(reg);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0205, ex);
            }
        }

        /// <summary>
        /// Builds the 0206 fuel-code child from the product's CProdANP value.
        /// </summary>
        private static void loadRegistro0206(Registro0200 r0, Produto p)
        {
            try
            {
                var reg = new Registro0206
                {
                    REG_001 = "0206",
                    COD_COMB_002 = p.CProdANP
                };
                // An empty ANP code blanks REG_001. A blank REG_001 is also the mark every writer
                // uses to skip a record.
                if (string.IsNullOrEmpty(reg.COD_COMB_002))
                    reg.REG_001 = string.Empty;

                // The record is attached only when REG_001 is still set. With an empty ANP code,
                // r0.R0206 keeps the value it already had.
                if (!string.IsNullOrEmpty(reg.REG_001))
                    r0.R0206 = reg;

            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0206, ex);
            }
        }

        /// <summary>
        /// Builds a 0208 child with blank table, group and brand fields. The same pattern as 0206
        /// applies: REG_001 is blanked when COD_TAB_002 is empty, and the record is attached only
        /// if REG_001 stays set.
        /// </summary>
        private static void loadRegistro0208(Registro0200 r0, Produto p)
        {
            var reg = new Registro0208();
            try
            {
                reg = new Registro0208
                {
                    REG_001 = "0208",
                    COD_TAB_002 = string.Empty,
                    COD_GRU_003 = string.Empty,
                    MARCA_COM_004 = string.Empty
                };
                if (string.IsNullOrEmpty(reg.COD_TAB_002))
                    reg.REG_001 = string.Empty;

                if (!string.IsNullOrEmpty(reg.REG_001))
                    r0.R0208 = reg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0208, ex);
            }
        }

        /// <summary>
        /// Emits one 0400 record per distinct operation across all movements passed in. Operations
        /// are grouped by Codigo, keeping the first seen, and the code is written as a string with
        /// the operation name as the description.
        /// </summary>
        private static void loadRegistro0400(Registro0140 r0, List<Movimento> movimentos)
        {
            try
            {
                List<Operacao> list_operacao = new List<Operacao>();

                movimentos.ForEach(i => list_operacao.Add(i.Operacao));

                list_operacao = list_operacao.GroupBy(i => i.Codigo).Select(i => i.FirstOrDefault()).ToList();

                foreach (var operacao in list_operacao)
                {
                    r0.R0400.Add(new Registro0400
                    {
                        REG_001 = "0400",
                        COD_NAT_002 = operacao.Codigo.ToString(),
                        DESCR_NAT_003 = operacao.Nome
                    });
                }
            }
            catch (Exception e)
            {
                SpedBLL.customException(r0.R0400, e);
            }
        }

        /// <summary>
        /// Numbers complementary-information texts and emits one 0450 record for each. COD_INF
        /// starts at 1 on every call and grows by one per qualifying movement, in list order.
        /// </summary>
        private static void loadRegistro0450(Registro0140 r0, List<Movimento> movimentos, Util.Collections.DateRange Periodo)
        {
            try
            {
                int COD_INF = 1;
                var lr = new List<Registro0450>();

                foreach (var mov in movimentos)
                {
                    // A movement qualifies when it has complementary text, a non-zero NFe number
                    // and an NFe authorisation date inside the period. This differs from the dates
                    // used in loadRegistro0150.
                    if (mov.Informacoes_Complementares.isNotEmpty() && (mov.NFe.Numero_Nota.isNotZero() && mov.NFe.Data_Autorizacao >= Periodo.StartDate && mov.NFe.Data_Autorizacao <= Periodo.EndDate))
                    {
                        // The number is stored on the movement itself, so the movement carries the
                        // same COD_INF that its 0450 line uses. For example, with three movements
                        // where only the first and third qualify, they get 1 and 2.
                        mov.Indice_Informacoes_Complementares = COD_INF++;

                        r0.R0450.Add(new Registro0450
                        {
                            REG_001 = "0450",
                            COD_INF_002 = mov.Indice_Informacoes_Complementares,
                            TXT_003 = mov.Informacoes_Complementares
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0.R0450, ex);
            }
        }

        /// <summary>
        /// Appends a single 0500 chart-of-accounts record with fixed values: nature "04", an
        /// analytic indicator "A", level 1, account "3.1.1" named "Receita de Vendas", and blank
        /// reference account and CNPJ. None of it comes from the inputs.
        /// </summary>
        private static void loadRegistro0500(Bloco0 b0)
        {
            try
            {
                var reg = new Registro0500
                {
                    REG_001 = "0500",
                    DT_ALT_002 = new DateTime(2018, 1, 1),
                    COD_NAT_CC_003 = "04",
                    IND_CTA_004 = "A",
                    NIVEL_005 = 1,
                    COD_CTA_006 = "3.1.1",
                    NOME_CTA_007 = "Receita de Vendas",
                    COD_CTA_REF_008 = string.Empty,
                    CNPJ_EST_009 = string.Empty
                };
                b0.R0500.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0500, ex);
            }
        }

        /// <summary>
        /// Appends one 0600 cost-centre record dated with Tool.getDefaultDateTime(), with a blank
        /// cost-centre code and name.
        /// </summary>
        private static void loadRegistro0600(Bloco0 b0)
        {
            try
            {
                var reg = new Registro0600
                {
                    REG_001 = "0600",
                    DT_ALT_002 = Tool.getDefaultDateTime(),
                    COD_CCUS_003 = string.Empty,
                    CCUS_004 = string.Empty
                };
                b0.R0600.Add(reg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0600, ex);
            }
        }

        /// <summary>
        /// Sets b0.R0900 to a record whose revenue fields, for every block and for the period
        /// totals, are all zero.
        /// </summary>
        private static void loadRegistro0900(Bloco0 b0)
        {
            try
            {
                var reg = new Registro0900
                {
                    REG_001 = "0900",
                    REC_TOTAL_BLOCO_A_002 = decimal.Zero,
                    REC_NRB_BLOCO_A_003 = decimal.Zero,
                    REC_TOTAL_BLOCO_C_004 = decimal.Zero,
                    REC_NRB_BLOCO_C_005 = decimal.Zero,
                    REC_TOTAL_BLOCO_D_006 = decimal.Zero,
                    REC_NRB_BLOCO_D_007 = decimal.Zero,
                    REC_TOTAL_BLOCO_F_008 = decimal.Zero,
                    REC_NRB_BLOCO_F_009 = decimal.Zero,
                    REC_TOTAL_BLOCO_I_010 = decimal.Zero,
                    REC_NRB_BLOCO_I_011 = decimal.Zero,
                    REC_TOTAL_BLOCO_1_012 = decimal.Zero,
                    REC_NRB_BLOCO_1_013 = decimal.Zero,
                    REC_TOTAL_PERIODO_014 = decimal.Zero,
                    REC_TOTAL_NRB_PERIODO_015 = decimal.Zero
                };
                b0.R0900 = reg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0900, ex);
            }
        }

        /// <summary>
        /// Builds the 0990 closing record carrying the block's line count.
        /// </summary>
        private static void loadRegistro0990(Bloco0 b0)
        {
            try
            {
                var reg = new Registro0990
                {
                    REG_001 = "0990"
                };
                // R0990 is assigned before QuantRegistros is read, so the 0990 record is already
                // in place when the count is taken. Whether the count includes 0990 itself depends
                // on how QuantRegistros counts.
                b0.R0990 = reg;
                b0.R0990.QTD_LIN_0_002 = b0.QuantRegistros;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.R0990, ex);
            }
        }
        #endregion

        #region GERAR ARQUIVO 


        /// <summary>
        /// Writes block 0 to the given writer and returns that same writer so the caller can
        /// continue with later blocks.
        /// </summary>
        public static StreamWriter writeBloco0(StreamWriter file, Bloco0 b0)
        {
            try
            {
                // Top-level records go in ascending register order. The writers for 0110, 0140 and
                // 0200 write their children right after each parent line.
                writeRegistro0000(file, b0.R0000);
                writeRegistro0001(file, b0.R0001);
                writeRegistro0035(file, b0.R0035);
                writeRegistro0100(file, b0.R0100);
                writeRegistro0110(file, b0.R0110);
                writeRegistro0120(file, b0.R0120);
                writeRegistro0140(file, b0.R0140);
                writeRegistro0500(file, b0.R0500);
                writeRegistro0600(file, b0.R0600);
                writeRegistro0900(file, b0.R0900);
                writeRegistro0990(file, b0.R0990);
            }
            catch (Exception ex)
            {
                // Catches failures outside the individual writers, such as reading b0's
                // properties. The writer is returned in either case.
                SpedBLL.customException(b0, ex);
            }
            return file;
        }

        /// <summary>
        /// Writes the 0000 line only when REG_001 is non-empty. writeSPEDField is chosen by field
        /// type: strings take a flag and a number, ints and decimals take a number, and dates take
        /// no extra argument. Each line is built in a StringBuilder and written with WriteLine.
        /// </summary>
        private static void writeRegistro0000(StreamWriter file, Registro0000 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    // REG_001 is the only field passed true for the flag. Every writer in this
                    // class does the same.
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.COD_VER_002, 3);
                    sb.writeSPEDField(reg.TIPO_ESCRIT_003, 1);
                    sb.writeSPEDField(reg.IND_SIT_ESP_004, 1);
                    sb.writeSPEDField(reg.NUM_REC_ANTERIOR_005, false, 41);
                    sb.writeSPEDField(reg.DT_INI_006);
                    sb.writeSPEDField(reg.DT_FIN_007);
                    sb.writeSPEDField(reg.NOME_008, false, 0);
                    sb.writeSPEDField(reg.CNPJ_009, false, 14);
                    sb.writeSPEDField(reg.UF_010, false, 2);
                    sb.writeSPEDField(reg.COD_MUN_011, 7);
                    sb.writeSPEDField(reg.SUFRAMA_012, false, 9);
                    sb.writeSPEDField(reg.IND_NAT_PJ_013, 2);
                    sb.writeSPEDField(reg.IND_ATIV_014, 0);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes the 0001 line with its movement indicator, when REG_001 is set.
        /// </summary>
        private static void writeRegistro0001(StreamWriter file, Registro0001 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.IND_MOV_002, 0);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes one 0035 line per record in the list, skipping entries whose REG_001 is empty.
        /// </summary>
        private static void writeRegistro0035(StreamWriter file, List<Registro0035> lr)
        {
            try
            {
                foreach (Registro0035 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_SCP_002, 14);
                        sb.writeSPEDField(reg.DESC_SCP_003, false, 0);
                        sb.writeSPEDField(reg.INF_CONP_004, false, 0);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes one 0100 line per accountant record whose REG_001 is set. The CEP and the
        /// municipality code go through the int overload.
        /// </summary>
        private static void writeRegistro0100(StreamWriter file, List<Registro0100> lr)
        {
            try
            {
                foreach (Registro0100 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.NOME_002, false, 100);
                        sb.writeSPEDField(reg.CPF_003, false, 0);
                        sb.writeSPEDField(reg.CRC_004, false, 15);
                        sb.writeSPEDField(reg.CNPJ_005, false, 0);
                        sb.writeSPEDField(reg.CEP_006, 8);
                        sb.writeSPEDField(reg.END_007, false, 60);
                        sb.writeSPEDField(reg.NUM_008, false, 0);
                        sb.writeSPEDField(reg.COMPL_009, false, 60);
                        sb.writeSPEDField(reg.BAIRRO_010, false, 60);
                        // The phone string is written as its digits and the fax string is
                        // converted to a number, both with width 11.
                        sb.writeSPEDField(reg.FONE_011, false, 11);
                        sb.writeSPEDField(reg.FAX_012.toInt(), 11);
                        sb.writeSPEDField(reg.EMAIL_013, false, 0);
                        sb.writeSPEDField(reg.COD_MUN_014, 7);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes the 0110 line and then its 0111 child. The child is written only when the parent
        /// line itself is written.
        /// </summary>
        private static void writeRegistro0110(StreamWriter file, Registro0110 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.COD_INC_TRIB_002, 0);
                    sb.writeSPEDField(reg.IND_APRO_CRED_003, 0);
                    sb.writeSPEDField(reg.COD_TIPO_CONT_004, 0);
                    sb.writeSPEDField(reg.IND_REG_CUM_005, 0);
                    file.WriteLine(sb);
                    writeRegistro0111(file, reg.R0111);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// The five revenue amounts are cast to decimal so that the decimal overload of
        /// writeSPEDField is chosen.
        /// </summary>
        private static void writeRegistro0111(StreamWriter file, Registro0111 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField((decimal)reg.REC_BRU_NCUM_TRIB_MI_002, 2);
                    sb.writeSPEDField((decimal)reg.REC_BRU_NCUM_NT_MI_003, 2);
                    sb.writeSPEDField((decimal)reg.REC_BRU_NCUM_EXP_004, 2);
                    sb.writeSPEDField((decimal)reg.REC_BRU_CUM_005, 2);
                    sb.writeSPEDField((decimal)reg.REC_BRU_TOTAL_006, 2);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes one 0120 line per record, with the month and the information text as string
        /// fields.
        /// </summary>
        private static void writeRegistro0120(StreamWriter file, List<Registro0120> lr)
        {
            try
            {
                foreach (Registro0120 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {

                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.MES_REFER_002, false, 6);
                        sb.writeSPEDField(reg.INF_COMP_003, false, 90);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Each 0140 line is followed by its children in a fixed order: 0145, 0150, 0190, 0200,
        /// 0400 and 0450. An establishment skipped for an empty REG_001 takes all its children with
        /// it.
        /// </summary>
        private static void writeRegistro0140(StreamWriter file, List<Registro0140> lr)
        {
            try
            {
                foreach (Registro0140 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_EST_002, 0);
                        sb.writeSPEDField(reg.NOME_003, false, 100);
                        sb.writeSPEDField(reg.CNPJ_004, false, 14);
                        sb.writeSPEDField(reg.UF_005, false, 2);
                        sb.writeSPEDField(reg.IE_006, false, 14);
                        sb.writeSPEDField(reg.COD_MUN_007, 7);
                        sb.writeSPEDField(reg.IM_008, false, 0);
                        sb.writeSPEDField(reg.SUFRAMA_009, false, 9);
                        file.WriteLine(sb);
                        writeRegistro0145(file, reg.R0145);
                        writeRegistro0150(file, reg.R0150);
                        writeRegistro0190(file, reg.R0190);
                        writeRegistro0200(file, reg.R0200);
                        writeRegistro0400(file, reg.R0400);
                        writeRegistro0450(file,reg.R0450);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes the 0145 child. The three amounts are cast to decimal for the decimal overload.
        /// </summary>
        private static void writeRegistro0145(StreamWriter file, Registro0145 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.COD_INC_TRIB_002, 1);
                    sb.writeSPEDField((decimal)reg.VL_REC_TOT_003, 2);
                    sb.writeSPEDField((decimal)reg.VL_REC_ATIV_004, 2);
                    sb.writeSPEDField((decimal)reg.VL_REC_DEMAIS_ATIV_005, 2);
                    sb.writeSPEDField(reg.INFO_COMPL_006, false, 0);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes one 0150 participant line per record. COD_MUN_008 goes through the int overload,
        /// so the 9999999 code for foreign parties is written as a number.
        /// </summary>
        private static void writeRegistro0150(StreamWriter file, List<Registro0150> lr)
        {
            try
            {
                foreach (Registro0150 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_PART_002,false,60);
                        sb.writeSPEDField(reg.NOME_003, false, 100);
                        sb.writeSPEDField(reg.COD_PAIS_004, false, 0);
                        sb.writeSPEDField(reg.CNPJ_005, false, 15);
                        sb.writeSPEDField(reg.CPF_006, false, 11);
                        sb.writeSPEDField(reg.IE_007, false, 14);
                        sb.writeSPEDField(reg.COD_MUN_008, 7);
                        sb.writeSPEDField(reg.SUFRAMA_009, false, 9);
                        sb.writeSPEDField(reg.END_010, false, 60);
                        sb.writeSPEDField(reg.NUM_011, false, 0);
                        sb.writeSPEDField(reg.COMPL_012, false, 60);
                        sb.writeSPEDField(reg.BAIRRO_013, false, 60);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes one 0190 line per unit, containing the unit code and its description.
        /// </summary>
        private static void writeRegistro0190(StreamWriter file, List<Registro0190> lr)
        {
            try
            {
                foreach (Registro0190 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.UNID_002, false, 6);
                        sb.writeSPEDField(reg.DESCR_003, false, 0);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Each 0200 item line is followed at once by its 0205 list, its 0206 child and its 0208
        /// child. TIPO_ITEM_007 goes through the int overload and ALIQ_ICMS_012 through the decimal
        /// overload.
        /// </summary>
        private static void writeRegistro0200(StreamWriter file, List<Registro0200> lr)
        {
            try
            {
                foreach (Registro0200 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_ITEM_002, false, 60);
                        sb.writeSPEDField(reg.DESCR_ITEM_003, false, 0);
                        sb.writeSPEDField(reg.COD_BARRA_004, false, 0);
                        sb.writeSPEDField(reg.COD_ANT_ITEM_005, false, 60);
                        sb.writeSPEDField(reg.UNID_INV_006, false, 6);
                        sb.writeSPEDField(reg.TIPO_ITEM_007, 2);
                        sb.writeSPEDField(reg.COD_NCM_008, false, 8);
                        sb.writeSPEDField(reg.EX_IPI_009, false, 3);
                        sb.writeSPEDField(reg.COD_GEN_010, false, 0);
                        sb.writeSPEDField(reg.COD_LST_011, false, 0);
                        sb.writeSPEDField(reg.ALIQ_ICMS_012, 2);
                        file.WriteLine(sb);
                        writeRegistro0205(file, reg.R0205);
                        writeRegistro0206(file, reg.R0206);
                        writeRegistro0208(file, reg.R0208);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes one 0205 line per record whose REG_001 is set. The dates are plain strings here.
        /// </summary>
        private static void writeRegistro0205(StreamWriter file, List<Registro0205> lr)
        {
            try
            {
                foreach (Registro0205 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.DESCR_ANT_ITEM_002, false, 0);
                        sb.writeSPEDField(reg.DT_INI_003, false, 0);
                        sb.writeSPEDField(reg.DT_FIM_004, false, 0);
                        sb.writeSPEDField(reg.COD_ANT_ITEM_005, false, 60);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes the 0206 line only when REG_001 was left set by loadRegistro0206, that is, when
        /// the ANP code was not empty.
        /// </summary>
        private static void writeRegistro0206(StreamWriter file, Registro0206 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.COD_COMB_002, false, 0);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes the 0208 line when REG_001 is set, with the table, group and brand fields.
        /// </summary>
        private static void writeRegistro0208(StreamWriter file, Registro0208 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.COD_TAB_002, false, 2);
                    sb.writeSPEDField(reg.COD_GRU_003, false, 2);
                    sb.writeSPEDField(reg.MARCA_COM_004, false, 60);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes one 0400 line per distinct operation, with the operation code already converted
        /// to a string.
        /// </summary>
        private static void writeRegistro0400(StreamWriter file, List<Registro0400> lr)
        {
            try
            {
                foreach (Registro0400 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_NAT_002, false, 10);
                        sb.writeSPEDField(reg.DESCR_NAT_003, false, 0);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes one 0450 line per record. COD_INF_002 goes through the int overload, carrying the
        /// sequence number assigned during loading.
        /// </summary>
        private static void writeRegistro0450(StreamWriter file, List<Registro0450> lr)
        {
            try
            {
                foreach (Registro0450 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_INF_002, 0);
                        sb.writeSPEDField(reg.TXT_003, false, 0);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes one 0500 line per record. DT_ALT_002 goes through the date overload and NIVEL_005
        /// through the int overload.
        /// </summary>
        private static void writeRegistro0500(StreamWriter file, List<Registro0500> lr)
        {
            try
            {
                foreach (Registro0500 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.DT_ALT_002);
                        sb.writeSPEDField(reg.COD_NAT_CC_003, false, 2);
                        sb.writeSPEDField(reg.IND_CTA_004, false, 1);
                        sb.writeSPEDField(reg.NIVEL_005, 5);
                        sb.writeSPEDField(reg.COD_CTA_006, false, 255);
                        sb.writeSPEDField(reg.NOME_CTA_007, false, 60);
                        sb.writeSPEDField(reg.COD_CTA_REF_008, false, 60);
                        sb.writeSPEDField(reg.CNPJ_EST_009, false, 0);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes one 0600 line per record, with the change date through the date overload.
        /// </summary>
        private static void writeRegistro0600(StreamWriter file, List<Registro0600> lr)
        {
            try
            {
                foreach (Registro0600 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.DT_ALT_002);
                        sb.writeSPEDField(reg.COD_CCUS_003, false, 255);
                        sb.writeSPEDField(reg.CCUS_004, false, 60);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes the 0900 line with all fourteen revenue fields through the decimal overload.
        /// </summary>
        private static void writeRegistro0900(StreamWriter file, Registro0900 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.REC_TOTAL_BLOCO_A_002, 2);
                    sb.writeSPEDField(reg.REC_NRB_BLOCO_A_003, 2);
                    sb.writeSPEDField(reg.REC_TOTAL_BLOCO_C_004, 2);
                    sb.writeSPEDField(reg.REC_NRB_BLOCO_C_005, 2);
                    sb.writeSPEDField(reg.REC_TOTAL_BLOCO_D_006, 2);
                    sb.writeSPEDField(reg.REC_NRB_BLOCO_D_007, 2);
                    sb.writeSPEDField(reg.REC_TOTAL_BLOCO_F_008, 2);
                    sb.writeSPEDField(reg.REC_NRB_BLOCO_F_009, 2);
                    sb.writeSPEDField(reg.REC_TOTAL_BLOCO_I_010, 2);
                    sb.writeSPEDField(reg.REC_NRB_BLOCO_I_011, 2);
                    sb.writeSPEDField(reg.REC_TOTAL_BLOCO_1_012, 2);
                    sb.writeSPEDField(reg.REC_NRB_BLOCO_1_013, 2);
                    sb.writeSPEDField(reg.REC_TOTAL_PERIODO_014, 2);
                    sb.writeSPEDField(reg.REC_TOTAL_NRB_PERIODO_015, 2);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes the 0990 line using the count stored during loading. Nothing is recounted here,
        /// so records added to b0 after loadBloco0 are not reflected in it.
        /// </summary>
        private static void writeRegistro0990(StreamWriter file, Registro0990 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.QTD_LIN_0_002, 0);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        #endregion
    }
}
