/*
 * Builds Block 0 of an EFD ICMS/IPI file in memory and then writes it out as text lines.
 * loadBloco0 fills one Bloco0 from the logged-in branch, the period, the movements, the financial
 * accounts, the inventory products and the card-administrator payments. It calls one loader per
 * register in a fixed order: 0000 comes first because later steps read its version and activity
 * fields, and 0001 and 0990 come last because they look at everything loaded before them.
 * writeBloco0 later walks the finished Bloco0 in file order and writes one line per record through
 * the writeSPEDField helpers. The static config is refreshed at the start of loadBloco0 and read
 * by the 0002 and 0200 loaders. Every step hands its own exceptions to SpedBLL.customException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BLL.Configs;
using Entity;
using Entity.Configs;
using Entity.Sped.EFD_ICMS_IPI;
using Util.Collections;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Stateless apart from the static config field. The load* methods build Bloco0 records, and
    /// the write* methods turn those records into lines on a StreamWriter.
    /// </summary>
    public class Bloco0BLL
    {
        /// <summary>
        /// Shared by all calls. loadBloco0 replaces it with SPED_ConfigBLL.get() before any loader
        /// reads it, so the initial instance only matters if a loader is called on its own.
        /// </summary>
        private static SPED_Config config = new SPED_Config();

        /// <summary>
        ///     Gera registros do BLOCO 0.
        /// </summary>
        /// <param name="sped">Objeto do arquivo para receber o bloco 0.</param>
        public static void loadBloco0(SpedEFD sped, DateRange periodo, List<Movimento> movimentos, List<Financeiro_Conta> contas, List<Produto> loProdInventario, List<Movimento_Financeiro> formasPagamento)
        {
            // Created before the try so the catch can pass the partly built block to
            // SpedBLL.customException.
            var bco = new Bloco0();

            try
            {
                // Must run before loadRegistro0002 and loadRegistro0200, which read
                // ClassificacaoContribuinteIpi and OperacaoPadrao from this field.
                config = SPED_ConfigBLL.get();
                // The same branch object feeds 0000, 0005 and 0100. loadRegistro0200 reads
                // Login.get.Filial again for its UF.
                var filial = Login.get.Filial;

                // Must come first: the next line tests b0000.COD_VER_002, and loadRegistro0002
                // tests b0000.IND_ATIV_015.
                loadRegistro0000(bco, filial, periodo);
                // 0002 is only considered when the layout version chosen from the period end is
                // VERSAO_014 or later. For earlier periods it is not loaded at all.
                if (bco.b0000.COD_VER_002 >= (int) Registro0000.CODIGO_VERSAO.VERSAO_014) loadRegistro0002(bco);
                loadRegistro0005(bco, filial);
                loadRegistro0100(bco, filial);
                // The participant, unit, item, operation and note lists are filled here. They must
                // all be loaded before loadRegistro0001 inspects them.
                loadRegistro0150(bco, movimentos, contas, periodo, formasPagamento);
                loadRegistro0190(bco, movimentos, loProdInventario);
                loadRegistro0200(bco, movimentos, loProdInventario);
                loadRegistro0400(bco, movimentos);
                loadRegistro0450(bco, movimentos, periodo);
                loadRegistro0460(bco, movimentos);
                // Placed after every content loader because its movement indicator depends on
                // whether 0005, 0100 or any of the lists ended up with data.
                loadRegistro0001(bco);
                // Last, so the QuantRegistros value it copies is read after every other register
                // is in place.
                loadRegistro0990(bco);
                // Only reached when no exception leaves the loaders above. Otherwise sped keeps
                // its previous Bloco0.
                sped.Bloco0 = bco;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bco, ex);
            }
        }

        /// <summary>
        ///     Carrega abertura do bloco.
        /// </summary>
        /// <param name="filial"></param>
        /// <param name="periodo"></param>
        private static void loadRegistro0000(Bloco0 b0, Filial filial, DateRange periodo)
        {
            //Abertura do Bloco 0
            try
            {
                // The layout version comes from the period end date, and the dates come straight
                // from the period. CNPJ and IE are reduced to digits. IND_ATIV_015 is 0 when the
                // branch activity equals the industrial enum value and 1 for anything else.
                // IND_PERFIL_014 is the description text of the branch profile enum.
                var r0000 = new Registro0000 {
                    REG_001 = "0000",
                    COD_VER_002 = LayoutSpedPisCofins(periodo.EndDate),
                    COD_FIN_003 = (int) Registro0000.FINALIDADE_ARQUIVO.REMESSA_ARQUIVO_ORIGINAL,
                    DT_INI_004 = periodo.StartDate,
                    DT_FIN_005 = periodo.EndDate,
                    NOME_006 = filial.Nome,
                    CNPJ_007 = filial.CNPJ.filterNumbers(),
                    CPF_008 = string.Empty,
                    UF_009 = filial.UF,
                    IE_010 = filial.Inscricao_Estadual.filterNumbers(),
                    COD_MUN_011 = filial.Cidades.Cod_Cidade,
                    IM_012 = string.Empty,
                    SUFRAMA_013 = string.Empty,
                    IND_PERFIL_014 = ((Filial.PERFIL_APRESENTACAO_SPED) filial.Ind_Perfil).toStringDescription(),
                    IND_ATIV_015 = filial.Ind_Atividade.Equals((int) Filial.INDICADOR_ATIVIDADE_SPED.INDUSTRIAIS_OU_EQUIPARADAS_AO_IND) ? 0 : 1
                };
                // Assigned only after the whole initializer succeeds, so a failure leaves b0000 at
                // its previous value.
                b0.b0000 = r0000;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0000, ex);
            }
        }

        /// <summary>
        /// Picks the layout code from fixed cut-off instants at the last second of a year. An end
        /// date at or before the first cut-off gives VERSAO_013. One after it but at or before the
        /// second gives VERSAO_014, which also enables register 0002. Anything later gives
        /// VERSAO_015.
        /// </summary>
        private static int LayoutSpedPisCofins(DateTime date)
        {
            if (date <= new DateTime(2019, 12, 31, 23, 59, 59)) return (int) Registro0000.CODIGO_VERSAO.VERSAO_013;
            else if (date <= new DateTime(2020, 12, 31, 23, 59, 59)) return (int) Registro0000.CODIGO_VERSAO.VERSAO_014;
            else return (int) Registro0000.CODIGO_VERSAO.VERSAO_015;
        }

        /// <summary>
        ///     Carrega registro final do bloco, indicando a existencia de registros no bloco.
        /// </summary>
        /// <param name="b0">Bloco zero</param>
        private static void loadRegistro0001(Bloco0 b0)
        {
            try
            {
                // Starts as SemDados and switches to ComDados only when the test below finds
                // content.
                var IND_MOV_001 = (int) Entity.Enumerators.IndicadorMovimento.SemDados;
                // The block counts as having data unless all of these hold: 0005 and 0100 had
                // their REG_001 blanked and the 0150, 0190, 0200, 0400 and 0450 lists are empty.
                // Any 0460 entry forces ComDados by itself. For example, a branch with no
                // movements but a filled address keeps 0005 populated, so the result is ComDados.
                if (!(b0.b0005.REG_001.Equals(string.Empty) && b0.b0100.REG_001.Equals(string.Empty) && !b0.b0150.Any() &&
                     !b0.b0190.Any() && !b0.b0200.Any() &&
                     !b0.b0400.Any() && !b0.b0450.Any()) || b0.b0460.Any())
                    IND_MOV_001 = (int) Entity.Enumerators.IndicadorMovimento.ComDados;

                Registro0001 r0001 = new Registro0001 {
                    REG_001 = "0001",
                    IND_MOV_002 = IND_MOV_001
                };
                b0.b0001 = r0001;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0001, ex);
            }
        }

        /// <summary>
        ///     Carrega o registro independente da existencia de dados para a classificação do contribuinte IPI.
        /// </summary>
        /// <param name="b0">Referencia do Bloco 0</param>
        private static void loadRegistro0002(Bloco0 b0)
        {
            try
            {
                // Only industrial-or-equivalent activity produces 0002, and its class comes from
                // the configuration. Otherwise b0002 stays as Bloco0 left it, and
                // writeRegistro0002 skips it when its REG_001 is empty.
                if (b0.b0000.IND_ATIV_015.Equals((int) Filial.INDICADOR_ATIVIDADE_SPED.INDUSTRIAIS_OU_EQUIPARADAS_AO_IND))
                {
                    Registro0002 r0002 = new Registro0002
                    {
                        REG_001 = "0002",
                        CLAS_ESTAB_IND_002 = config.ClassificacaoContribuinteIpi
                    };
                    b0.b0002 = r0002;
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0001, ex);
            }
        }

        /// <summary>
        ///     Carrega o registro independente da existencia de dados para a identificação do estabelecimento.
        /// </summary>
        /// <param name="b0">Bloco Zero</param>
        /// <param name="filial">Filial em uso</param>
        private static void loadRegistro0005(Bloco0 b0, Filial filial)
        {
            try
            {
                // CEP and phone are reduced to digits, and fax is always empty.
                b0.b0005 = new Registro0005 {
                    REG_001 = "0005",
                    FANTASIA_002 = filial.Fantasia,
                    CEP_003 = filial.CEP.filterNumbers(),
                    END_004 = filial.Endereco,
                    NUM_005 = filial.Num,
                    COMPL_006 = filial.Comp,
                    BAIRRO_007 = filial.Bairro,
                    FONE_008 = filial.Telefone.filterNumbers(),
                    FAX_009 = string.Empty,
                    EMAIL_010 = filial.Email
                };
                // When trade name, CEP, street and district are all empty, REG_001 is blanked.
                // loadRegistro0001 treats a blank REG_001 as "no 0005 data".
                if (string.IsNullOrEmpty(b0.b0005.FANTASIA_002) && string.IsNullOrEmpty(b0.b0005.CEP_003) &&
                    string.IsNullOrEmpty(b0.b0005.END_004) && string.IsNullOrEmpty(b0.b0005.BAIRRO_007))
                    b0.b0005.REG_001 = string.Empty;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0005, ex);
            }
        }

        /// <summary>
        ///     Carrega o registro de em caso de responsabilidade por ST em UF diversa do estabelecimento informante.
        ///     *** Formato não implemenado.
        /// </summary>
        /// <param name="b0"></param>
        private static void loadRegistro0015(Bloco0 b0)
        {
            try
            {
                Registro0015 r0015 = new Registro0015
                {
                    REG_001 = "0015",
                    UF_ST_002 = string.Empty,
                    IE_ST_003 = string.Empty
                };
                b0.b0015.Add(r0015);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0015, ex);
            }
        }

        /// <summary>
        ///     Carrega dados do contador responsavel pela escrituração independente da existencia de dados
        ///     do movimento.
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="filial"></param>
        private static void loadRegistro0100(Bloco0 b0, Filial filial)
        {
            try
            {
                // The accountant's municipality code is looked up from the accountant's UF and
                // city name, not from the branch's own city.
                int cod_mun = CidadesBLL.get(filial.UF_Contador, filial.Cidade_Contador).Cod_Cidade;
                b0.b0100 = new Registro0100 {
                    REG_001 = "0100",
                    NOME_002 = filial.Nome_Contador,
                    CPF_003 = filial.CPF_Contador.filterNumbers(),
                    CRC_004 = filial.CRC_Contador,
                    CNPJ_005 = filial.CNPJ_Contador.filterNumbers(),
                    CEP_006 = filial.CEP_Contador.filterNumbers(),
                    END_007 = filial.Endereco_Contador,
                    NUM_008 = filial.Numero_Contador,
                    COMPL_009 = filial.Complemento_Contador,
                    BAIRRO_010 = filial.Bairro_Contador,
                    FONE_011 = filial.Telefone_Contador.filterNumbers(),
                    FAX_012 = string.Empty,
                    EMAIL_013 = filial.Email_Contador,
                    COD_MUN_014 = cod_mun
                };
                // Blanks REG_001 when name, CPF, CRC, e-mail and municipality code are all empty.
                // writeRegistro0100 then writes nothing, and loadRegistro0001 sees no 0100 data.
                if (string.IsNullOrEmpty(b0.b0100.NOME_002) && string.IsNullOrEmpty(b0.b0100.CPF_003) &&
                    string.IsNullOrEmpty(b0.b0100.CRC_004) && string.IsNullOrEmpty(b0.b0100.EMAIL_013) &&
                    b0.b0100.COD_MUN_014.Equals(0))
                    b0.b0100.REG_001 = string.Empty;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0100, ex);
            }
        }

        /// <summary>
        ///     Carrega o registro sobre os dados do participante da operação em menos uma vez.
        /// </summary>
        /// <param name="listMov"></param>
        /// <param name="b0"></param>
        private static void loadRegistro0150(Bloco0 b0, List<Movimento> listMov, List<Financeiro_Conta> contas, DateRange periodo, List<Movimento_Financeiro> formasPagamento)
        {
            try
            {
                List<Cli_For> loCli_For = new List<Cli_For>();

                // The emission type is set on every movement before the filter below reads NFe and
                // getDataForSintegraOrSped.
                listMov.ForEach(i => i.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe);

                // Movements whose participant code is 1 are left out. A movement is kept when
                // either side holds: an output with a non-zero NFe number dated inside the period,
                // or an entry with a non-zero note number and a non-empty access key, dated inside
                // the period and whose model is not NFCe. The single | evaluates both sides, but
                // the result is the same as "either is true".
                var movSpedPis = listMov.Where(i => !i.Cli_For.Codigo.Equals(1) && ((i.NFe.Numero_Nota.isNotZero()
                                                                           && i.getDataForSintegraOrSped >= periodo.StartDate
                                                                           && i.getDataForSintegraOrSped <= periodo.EndDate)
                                                |  (i.Nota_Entrada.isNotZero() && i.Nota_Entrada_Chave_Acesso.isNotEmpty() 
                                                && i.getDataForSintegraOrSped >= periodo.StartDate 
                                                && i.getDataForSintegraOrSped <= periodo.EndDate 
                                                && !i.Nota_Entrada_Modelo.Equals((int)Movimento_NFe.MODELO.NFCe)))).ToList();

                // Participants come from three sources in this order: filtered movements,
                // financial accounts and card administrators.
                movSpedPis.ForEach(i => loCli_For.Add(i.Cli_For));

                //Movimentações financeiras
                contas.ForEach(i => loCli_For.Add(i.Cliente));

                // Only payments whose card administrator carries a non-empty participant Ide
                // contribute that administrator's participant.
                formasPagamento.Where(i => i.AdministradoraCartao.Cli_For__Ide.isNotEmpty()).ToList().ForEach(j => loCli_For.Add(j.AdministradoraCartao.Cli_For));

                // Deduplicates by Ide and keeps the first occurrence of each. A supplier found in
                // both a movement and an account therefore yields one 0150, built from the
                // movement's copy.
                var list_cli_for = loCli_For.GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();

                // loadParticipantes appends one 0150 per distinct participant, in first-seen
                // order.
                list_cli_for.ForEach(i => loadParticipantes(b0, i));
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0150, ex);
            }
        }

        /// <summary>
        ///     Carrega os dados dos participantes.
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="cli_for"></param>
        private static void loadParticipantes(Bloco0 b0, Cli_For cli_for)
        {
            try
            {
                // An empty country code becomes "01058". CNPJ, CPF and IE start empty and are
                // filled below only for the domestic branch.
                var r0150 = new Registro0150 {
                    REG_001 = "0150",
                    COD_PART_002 = cli_for.Codigo.ToString(),
                    NOME_003 = cli_for.Nome,
                    COD_PAIS_004 = cli_for.Pais.Codigo__Pais.isEmpty() ? "01058" : cli_for.Pais.Codigo__Pais.ToString(),
                    CNPJ_005 = string.Empty,
                    CPF_006 = string.Empty,
                    IE_007 = string.Empty,
                    SUFRAMA_009 = string.Empty,
                    END_010 = cli_for.Endereco,
                    NUM_011 = cli_for.Numero,
                    COMPL_012 = cli_for.Complemento,
                    BAIRRO_013 = cli_for.Bairro
                };
                // Both the padded "01058" and the unpadded "1058" take the domestic branch. Any
                // other country gets municipality 9999999 and no document numbers.
                if (r0150.COD_PAIS_004.Equals("01058") || r0150.COD_PAIS_004.Equals("1058"))
                {
                    // The document number is classified by its digit count after filtering. 14
                    // digits fills CNPJ_005, 11 digits fills CPF_006, and any other length leaves
                    // both empty.
                    if (cli_for.CNPJ.filterNumbers().Length.Equals(14))
                    {
                        r0150.CNPJ_005 = cli_for.CNPJ.filterNumbers();
                        // IE is emitted only for CNPJ holders, when the registration is not
                        // "ISENTO" in any letter case and the city code is non-zero. Otherwise it
                        // stays empty.
                        r0150.IE_007 = !cli_for.Inscricao.ToUpper().Equals("ISENTO") && !cli_for.Cidades.Cod_Cidade.Equals(0)
                            ? cli_for.Inscricao.filterNumbers()
                            : string.Empty;
                    }
                    else if (cli_for.CNPJ.filterNumbers().Length.Equals(11)) r0150.CPF_006 = cli_for.CNPJ.filterNumbers();

                    // Domestic participants always take their city's code, even when it is 0.
                    r0150.COD_MUN_008 = cli_for.Cidades.Cod_Cidade;
                }
                else r0150.COD_MUN_008 = 9999999; //Exterior
                // Appended even when neither CNPJ nor CPF was recognised.
                b0.b0150.Add(r0150);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0150, ex);
            }
        }

        /// <summary>
        ///     Carrega as alteraões nos pertencentes dados ao registro do participante independente do movimento
        /// </summary>
        /// <param name="r0150"></param>
        private static void loadRegistro0175(Registro0150 r0150)
        {
            try
            {
                Registro0175 r0175 = new Registro0175 {
                    REG_001 = "0175",
                    DT_ALT_002 = new DateTime(1900, 1, 1),
                    NR_CAMPO_003 = string.Empty,
                    CONT_ANT_004 = string.Empty
                };
                if (r0175.DT_ALT_002.Year.Equals(1900) && string.IsNullOrEmpty(r0175.NR_CAMPO_003) &&
                    string.IsNullOrEmpty(r0175.CONT_ANT_004))
                    r0175.REG_001 = string.Empty;
                if (!string.IsNullOrEmpty(r0175.REG_001)) r0150.Lista_Registro0175.Add(r0175);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0150.Lista_Registro0175[0], ex);
            }
        }

        /// <summary>
        ///     Carrega os dados da unidade de medida dos itens.
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="u"></param>
        private static void loadUnidades(Bloco0 b0, Unidades u)
        {
            try
            {
                // When the unit code equals its description, "U" is prefixed to the description.
                // Unit "KG" with description "KG" gives DESCR_003 "UKG", while "KG" with
                // "Quilograma" keeps "Quilograma".
                b0.b0190.Add(new Registro0190 {
                    REG_001 = "0190",
                    UNID_002 = u.Unidade,
                    DESCR_003 =u.Unidade.Equals(u.Descricao) ? "U" + u.Descricao : u.Descricao
                });
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0190, ex);
            }
        }

        /// <summary>
        ///     Carrega os dados do registro da identificação unidade do item.
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="movimentos"></param>
        /// <param name="loProdutoInventario"></param>
        private static void loadRegistro0190(Bloco0 b0, List<Movimento> movimentos, List<Produto> loProdutoInventario)
        {
            try
            {
                // Only used on the movement path below. It collects every product line of every
                // movement, with no period filter.
                var list_movprod = new List<Movimento_Produto>();
                var unidades = new List<Unidades>();
                // A non-empty inventory list takes precedence over the movements. Its units are
                // each product's unit plus every conversion unit whose Ide is non-empty.
                if (loProdutoInventario.Any()) unidades = loProdutoInventario.Select(i => i.Unidade).Concat(loProdutoInventario.Where(i => i.Fator_Unidade.Ide.isNotEmpty()).Select(i => i.Fator_Unidade)).ToList(); 
                else
                {
                    // Without inventory products, units come from all movement product lines: the
                    // stock unit of each one plus the conversion unit where one is set.
                    movimentos.ForEach(i => list_movprod.AddRange(i.Produtos));
                    list_movprod.ForEach(i => unidades.Add(i.Produto.Unidade));
                    list_movprod.Where(i => i.Produto.Fator_Unidade.Ide.isNotEmpty()).ToList().ForEach(i => unidades.Add(i.Produto.Fator_Unidade));
                }
                // One 0190 per distinct unit Ide, keeping the first instance seen. Stock units
                // come before conversion units because they were added first.
                var un = unidades.GroupBy(i => i.Ide).ToList().Select(i => i.FirstOrDefault()).ToList();
                un.ForEach(i => loadUnidades(b0, i));
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0190, ex);
            }
        }

        /// <summary>
        ///     Carrega os dados do registro da tabela de identificação do item(produtos e serviços).
        /// </summary>
        /// <param name="b0"></param>
        /// <param name="prod"></param>
        private static void loadProdutos(Bloco0 b0, Produto prod)
        {
            try
            {
                // COD_ANT_ITEM, EX_IPI, COD_GEN and COD_LST are always empty, and the item type is
                // always MERCADO_INTERNO.
                var r0200 = new Registro0200();
                r0200.REG_001 = "0200";
                r0200.COD_ITEM_002 = prod.Codigo;
                r0200.DESCR_ITEM_003 = prod.Nome;
                r0200.COD_BARRA_004 = prod.Codigo_EAN;
                r0200.COD_ANT_ITEM_005 = string.Empty;
                r0200.UNID_INV_006 = prod.Unidade.Unidade;
                r0200.TIPO_ITEM_007 = (int) Registro0200.TIPO_ITEM.MERCADO_INTERNO;
                r0200.COD_NCM_008 = prod.NCM;
                r0200.EX_IPI_009 = string.Empty;
                r0200.COD_GEN_010 = string.Empty;
                r0200.COD_LST_011 = string.Empty;
                // Reads the first operation of the tax class. loadRegistro0200 appends either the
                // matching operation or an empty one before calling here, so a class with no
                // operation for the default operation and UF gives a rate of 0.
                r0200.ALIQ_ICMS_012 = prod.ClasseImposto.Operacoes[0].Ide.isEmpty() ? 0 : prod.ClasseImposto.Operacoes[0].IcmsPerc;
                r0200.CEST_013 = prod.CESTobj.Codigo;
                // Specific-product flag 1 attaches a fuel record 0206 to this item.
                if (prod.Produto_Especifico.Equals(1)) loadRegistro0206(r0200, prod);
                // A conversion unit with a non-empty Ide attaches a 0220 record, which
                // loadRegistro0220 may still drop.
                if (prod.Fator_Unidade.Ide.isNotEmpty()) loadRegistro0220(r0200, prod);
                b0.b0200.Add(r0200);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0200, ex);
            }
        }

        /// <summary>
        /// Carrega os produtos a partir dos movimentos informados e do parâmetro de consulta de produto da tela de inventario
        /// </summary>
        /// <param name="movimentos"></param>
        /// <param name="b0"></param>
        /// <param name="loProdInventario"></param>
        private static void loadRegistro0200(Bloco0 b0, List<Movimento> movimentos, List<Produto> loProdInventario)
        {
            try
            {
                var listClasseImposto = new List<ClasseImposto>();
                var listClasseImpostoOperacao = new List<ClasseImpostoOperacao>();
                var listProdutos = new List<Produto>();

                // As in loadRegistro0190, inventory products win over movements when any are
                // given. In that case no deduplication by code is done here.
                if (loProdInventario.Any()) listProdutos = loProdInventario;
                else
                {
                    // Takes only entry and exit product lines from the movements, as extracted by
                    // Movimento_ProdutoBLL, and keeps the first line per product code.
                    var list_movprod = Movimento_ProdutoBLL.extractMovimento_ProdutosOnlyEntradaSaida(movimentos).GroupBy(i => i.Produto.Codigo).Select(i => i.FirstOrDefault()).ToList();

                    list_movprod.ForEach(i => listProdutos.Add(i.Produto));
                }
                listProdutos.ForEach(i => listClasseImposto.Add(i.ClasseImposto));
                // Each tax class is queried once, not once per product.
                listClasseImposto = listClasseImposto.GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();
                listClasseImposto.ForEach(i =>
                {
                    // Looks up the operation for this class under the configured default operation
                    // and the logged-in branch's UF. A result with an empty Ide is discarded.
                    var classeImpostoOperacao = ClasseImpostoOperacaoBLL.get(i.Ide, config.OperacaoPadrao, Login.get.Filial.UF);
                    if (classeImpostoOperacao.Ide.isNotEmpty()) listClasseImpostoOperacao.Add(classeImpostoOperacao);
                });
                // Appends to each product's tax class either the matching operation or a new
                // ClasseImpostoOperacao. This guarantees Operacoes has at least one element before
                // loadProdutos reads Operacoes[0].
                listProdutos.ForEach(i => i.ClasseImposto.Operacoes.Add(listClasseImpostoOperacao.Where(j => j.ClasseImposto__Ide.Equals(i.ClasseImposto.Ide)).FirstOrDefault() ?? new ClasseImpostoOperacao()));
                // One 0200 per product, in list order, each carrying its own child records.
                foreach (var itemProd in listProdutos) loadProdutos(b0, itemProd);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0200, ex);
            }
        }

        /// <summary>
        ///     Carrega dados da identificação do item anteriormente classificado e que ainda não existam na tabela atual.
        /// </summary>
        /// <param name="r0200"></param>
        private static void loadRegistro0205(Registro0200 r0200)
        {
            try
            {
                List<Registro0205> r0205 = new List<Registro0205>();
                foreach (var item in r0205)
                {
                    Registro0205 itemTemp = new Registro0205();
                    itemTemp.REG_001 = "0205";
                    itemTemp.DESCR_ANT_ITEM_002 = string.Empty;
                    itemTemp.DT_INI_003 = string.Empty;
                    itemTemp.DT_FIM_004 = string.Empty;
                    itemTemp.COD_ANT_ITEM_005 = string.Empty;
                    r0200.Lista_Registro0205.Add(itemTemp);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0200.Lista_Registro0205[0], ex);
            }
        }

        /// <summary>
        ///     Carrega dados complementar do informante no produto é combustível
        /// </summary>
        /// <param name="r0200"></param>
        private static void loadRegistro0206(Registro0200 r0200, Produto p)
        {
            try
            {
                // The fuel code comes from the product's ANP code.
                var r0206 = new Registro0206 {
                    REG_001 = "0206",
                    COD_COMB_002 = p.CProdANP
                };
                // With no ANP code the record is marked blank and not attached, so
                // Registro0200.Registro0206 keeps whatever it held before.
                if (string.IsNullOrEmpty(r0206.COD_COMB_002)) r0206.REG_001 = string.Empty;
                if (!string.IsNullOrEmpty(r0206.REG_001)) r0200.Registro0206 = r0206;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0200.Registro0206, ex);
            }
        }
        /// <summary>
        ///     Carrega dados complementar indicando uma lista de itens que compoem o principal.
        ///     *** Depende de sub-montagem/produto que tenha varios itens que sejam usados na montagem.
        /// </summary>
        /// <param name="r0200"></param>
        private static void loadRegistro0210(Registro0200 r0200)
        {
            try
            {
                List<Registro0210> r0210 = new List<Registro0210>();
                foreach (var item in r0210)
                {
                    Registro0210 itemTemp = new Registro0210();
                    itemTemp.REG_001 = "0210";
                    itemTemp.COD_ITEM_COMP_002 = string.Empty;
                    itemTemp.QTD_COMP_003 = string.Empty;
                    itemTemp.PERDA_004 = string.Empty;
                    r0200.Lista_Registro0210.Add(itemTemp);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0200.Lista_Registro0210[0], ex);
            }
        }

        /// <summary>
        ///     Carrega dados da identificação da unidade de medida comercial, caso exista no movimento.
        /// </summary>
        /// <param name="r0200"></param>
        private static void loadRegistro0220(Registro0200 r0200, Produto p)
        {
            try
            {
                // The conversion unit comes from the product's Fator_Unidade and the factor from
                // Produto.Fator.
                Registro0220 r0220 = new Registro0220();
                r0220.REG_001 = "0220";
                r0220.UNID_CONV_002 = p.Fator_Unidade.Unidade;
                r0220.FAT_CONV_003 = p.Fator;
                // Added only when the unit is non-empty and the factor is non-zero. A box of 12
                // with unit "CX" and factor 12 is kept, while a factor of 0 produces no 0220.
                if (r0220.UNID_CONV_002.isNotEmpty() && !r0220.FAT_CONV_003.Equals(0))
                    r0200.Lista_Registro0220.Add(r0220);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0200.Lista_Registro0220[0], ex);
            }
        }


        /// <summary>
        ///     Carrega os bens do ativo imobilizado.
        /// </summary>
        /// <param name="b0"></param>
        private static void loadRegistro0300(Bloco0 b0)
        {
            try
            {
                List<Registro0300> r0300 = new List<Registro0300>();
                foreach (var item in r0300)
                {
                    Registro0300 itemTemp = new Registro0300();
                    itemTemp.REG_001 = "0300";
                    itemTemp.COD_IND_BEM_002 = string.Empty;
                    itemTemp.IDENT_MERC_003 = string.Empty;
                    itemTemp.DESCR_ITEM_004 = string.Empty;
                    itemTemp.COD_PRNC_005 = string.Empty;
                    itemTemp.COD_CTA_006 = string.Empty;
                    itemTemp.NR_PARC_007 = string.Empty;
                    loadRegistro0305(itemTemp);
                    b0.b0300.Add(itemTemp);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0300[0], ex);
            }
        }

        private static void loadRegistro0305(Registro0300 r0300)
        {
            try
            {
                r0300.Registro0305 = new Registro0305 {
                    REG_001 = "0305",
                    COD_CCUS_002 = string.Empty,
                    FUNC_003 = string.Empty,
                    VIDA_UTIL_004 = string.Empty
                };
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r0300.Registro0305, ex);
            }
        }

        /// <summary>
        ///     Carrega os registros que descrevem a natureza da operação ou prestação de serviço, identificando dos dados adicionais
        ///     à informação contida na tabela 5.1.1. Necessário especificar pelo menos uma ocorrência do registro nas
        ///     seguintes situações:
        ///     'Operações com produtos que geram direito a crédito presumido de IPI, conforme disposto no inciso IV,'
        ///     'alínea “b”, do art. 47, da Lei n°11.196/05. Neste caso, destaca-se que as Naturezas da operação'
        ///     'deverão ser específicas para as operações abarcadas pela Lei 11.196/05.'
        ///     'Operações de Notas Fiscais de Simples Faturamento, Notas Fiscais de Vendas a ordem ou venda'
        ///     'por conta e ordem de terceiros, remessas para industrialização por encomenda, notas fiscais'
        ///     'emitidas nos retornos de mercadorias enviadas para industrialização por encomenda e nas'
        ///     'vendas de produção do estabelecimento realizadas por conta e ordem de terceiros.'
        ///     'Serviços não tributados pelo ICMS - Nota Fiscal de serviços de Transportes, Nota Fiscal de'
        ///     'serviços de comunicações.'
        /// </summary>
        /// <param name="listMov">Lista de movimentos</param>
        /// <param name="b0">referência do bloco 0</param>
        private static void loadRegistro0400(Bloco0 b0, List<Movimento> listMov)
        {
            try
            {
                // Takes the operation of every movement given, with no period or note-number
                // filter.
                var operacao_temp = new List<Operacao>();
                listMov.ForEach(i => operacao_temp.Add(i.Operacao));
                // One 0400 per distinct operation code, keeping the first operation object found
                // for that code.
                var operacao = operacao_temp.GroupBy(i => i.Codigo).ToList().Select(i => i.FirstOrDefault()).ToList();
                foreach (var item in operacao) {
                
                    // The code is written as its decimal text and the description is the operation
                    // name.
                    b0.b0400.Add(new Registro0400 {
                        REG_001 = "0400",
                        COD_NAT_002 = item.Codigo.ToString(),
                        DESCR_NAT_003 = item.Nome
                    });
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0400[0], ex);
            }
        }

        /// <summary>
        ///     Carrega os registros das informações complementares inseridas no movimento.
        /// </summary>
        private static void loadRegistro0450(Bloco0 b0, List<Movimento> movimentos, DateRange periodo)
        {
            try
            {
                // Codes are sequential from 1 across all qualifying movements of this run, and
                // skipped movements do not use up a number.
                var count = 1;

                foreach (var item in movimentos)
                {
                    // Set before the test below reads NFe and the SPED date, as in
                    // loadRegistro0150.
                    item.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    // The text must stay non-empty after removeCaracteresEspeciaisSPED, and the
                    // movement must pass the same in-period output or entry test as 0150. Unlike
                    // 0150, NFCe entries and participant code 1 are not excluded here. For
                    // example, three movements where the second has only special characters get
                    // codes 1 and 3? No: they get 1 and 2, because count only advances on a match.
                    if (item.Informacoes_Complementares.removeCaracteresEspeciaisSPED().isNotEmpty()
                        && ((item.NFe.Numero_Nota.isNotZero() && item.getDataForSintegraOrSped >= periodo.StartDate && item.getDataForSintegraOrSped <= periodo.EndDate) 
                        | (item.Nota_Entrada.isNotZero() && item.Nota_Entrada_Chave_Acesso.isNotEmpty() && item.getDataForSintegraOrSped >= periodo.StartDate && item.getDataForSintegraOrSped <= periodo.EndDate)))
                    {
                        // The assigned code is stored back on the movement itself, and the same
                        // value becomes COD_INF_002.
                        item.Indice_Informacoes_Complementares = count++;

                        b0.b0450.Add(new Registro0450 {
                            REG_001 = "0450",
                            COD_INF_002 = item.Indice_Informacoes_Complementares,
                            TXT_003 = item.Informacoes_Complementares.removeCaracteresEspeciaisSPED()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0450[0], ex);
            }
        }

        /// <summary>
        ///     Carrega os registros de observações da lançamento fiscal com um função de carregar dados para o campo 09 do
        ///     Registro C195 e campo 08 do Registro D195.
        /// </summary>
        private static void loadRegistro0460(Bloco0 b0, List<Movimento> movimentos)
        {
            try
            {
                // Numbered from 1 in the order product lines appear across movements, independent
                // of the 0450 counter.
                var count = 1;
                var list_mov_produto = new List<Movimento_Produto>();
                //carrega os produtos do movimento
                movimentos.ForEach(i => list_mov_produto.AddRange(i.Produtos));
                // Only lines whose Tipo matches the PRODUTO or MATERIAL description are
                // considered. Other line types never produce a 0460.
                list_mov_produto = list_mov_produto.Where(i =>
                                                i.Tipo.Equals(Movimento_Produto.TIPO.PRODUTO.toStringDescription()) ||
                                                i.Tipo.Equals(Movimento_Produto.TIPO.MATERIAL.toStringDescription())).ToList();

                foreach (var item in list_mov_produto)
                {
                    if (item.Complemento.removeCaracteresEspeciaisSPED().isNotEmpty())
                    {
                        // The code is written back onto the product line, and the same value
                        // becomes COD_OBS_002. Lines whose cleaned complement is empty receive no
                        // index.
                        item.Indice_Complemento = count++;
                        
                        b0.b0460.Add(new Registro0460 {
                            REG_001 = "0460",
                            COD_OBS_002 = item.Indice_Complemento,
                            TXT_003 = item.Complemento.removeCaracteresEspeciaisSPED()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0460[0], ex);
            }
        }

        /// <summary>
        ///     Carrega os registros de informação do plano de contas contabil do contribuinte. -Nivel zero campo 5-'S' Há movimento
        ///     correspondente a este registro na EFD-Contribuições-'N' Não há movimento correspondente a este registro na
        ///     EFD-Contribuições
        ///     - indicador de natureza da conta/grupo de contas 0-Ativo, 1-Passivo, 2-Patrimonio Liquido, 3-Resultado, 5-Custo, 9-
        ///     Outras
        /// </summary>
        /// <param name="b0"></param>
        private static void loadRegistro0500(Bloco0 b0)
        {
            try
            {
                List<Registro0500> r0500 = new List<Registro0500>();
                foreach (var item in r0500)
                {
                    b0.b0500.Add(new Registro0500 {
                        REG_001 = "0500",
                        DT_ALT_002 = string.Empty,
                        COD__003 = string.Empty,
                        IND_CTA_004 = string.Empty,
                        NÍVEL_005 = string.Empty,
                        COD_CTA_006 = string.Empty,
                        NOME_CTA_007 = string.Empty
                    });
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0500[0], ex);
            }
        }

        /// <summary>
        ///     Carrega os registros dos centros de custo. -Nivel zero campo 5-'S' Há movimento correspondente a este registro na
        ///     EFD-Contribuições-'N' Não há movimento correspondente a este registro na EFD-Contribuições
        /// </summary>
        /// <param name="b0"></param>
        private static void loadRegistro0600(Bloco0 b0)
        {
            try
            {
                List<Registro0600> r0600 = new List<Registro0600>();
                foreach (var item in r0600)
                {
                    b0.b0600.Add(new Registro0600 {
                        REG_001 = "0600",
                        DT_ALT_002 = string.Empty,
                        COD_CCUS_003 = string.Empty,
                        CCUS_004 = string.Empty
                    });
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0600[0], ex);
            }
        }

        /// <summary>
        ///     Carrega o registro que identifica o encerramento do bloco zero.
        /// </summary>
        /// <param name="b0"></param>
        private static void loadRegistro0990(Bloco0 b0)
        {
            try
            {
                // Created with only the register code, then the count is filled in.
                b0.b0990 = new Registro0990 {
                    REG_001 = "0990"
                };
                // The value comes from Bloco0.QuantRegistros as it stands at this moment, which is
                // why loadBloco0 calls this loader last.
                b0.b0990.QTD_LIN_0_002 = b0.QuantRegistros;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b0.b0990, ex);
            }
        }

        /// <summary>
        /// Writes records in file order: 0000, 0001, 0002, the optional body, then 0990. It returns
        /// the same writer it was given, even after an error.
        /// </summary>
        public static StreamWriter writeBloco0(StreamWriter file, Bloco0 bloco0)
        {
            try
            {
                writeRegistro0000(file, bloco0.b0000);
                writeRegistro0001(file, bloco0.b0001);
                writeRegistro0002(file, bloco0.b0002);
                // The body registers are written only when the indicator chosen by
                // loadRegistro0001 equals 0. Otherwise the block has only its opening, optional
                // 0002 and closing lines.
                if (bloco0.b0001.IND_MOV_002.Equals(0)) //se houver informações de no bloco executa os registros abaixo
                {
                    writeRegistro0005(file, bloco0.b0005);
                    writeRegistro0100(file, bloco0.b0100);
                    writeRegistro0150(file, bloco0.b0150);
                    writeRegistro0190(file, bloco0.b0190);
                    writeRegistro0200(file, bloco0.b0200);
                    writeRegistro0400(file, bloco0.b0400);
                    writeRegistro0450(file, bloco0.b0450);
                    writeRegistro0460(file, bloco0.b0460);
                }
                // The closing line is written in both cases, carrying the count captured at load
                // time.
                writeRegistro0990(file, bloco0.b0990);
            }
            catch (Exception ex)
            {
                // Errors here are reported with a new empty Bloco0 rather than the one being
                // written, and lines already written stay in the stream.
                SpedBLL.customException(new Bloco0(), ex);
            }
            return file;
        }

        /// <summary>
        /// Each field is appended in layout order to one StringBuilder, and the whole record is
        /// written as a single line.
        /// </summary>
        private static StreamWriter writeRegistro0000(StreamWriter file, Registro0000 reg)
        {
            try
            {
                var str = new StringBuilder();
                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.COD_VER_002, 3);
                str.writeSPEDField(reg.COD_FIN_003);
                str.writeSPEDField(reg.DT_INI_004);
                str.writeSPEDField(reg.DT_FIN_005);
                str.writeSPEDField(reg.NOME_006, false, 100);
                str.writeSPEDField(reg.CNPJ_007, false, 14);
                str.writeSPEDField(reg.CPF_008, false, 11);
                str.writeSPEDField(reg.UF_009, false, 2);
                str.writeSPEDField(reg.IE_010, false, 14);
                str.writeSPEDField(reg.COD_MUN_011, 7);
                str.writeSPEDField(reg.IM_012, false, 255);
                str.writeSPEDField(reg.SUFRAMA_013, false, 9);
                str.writeSPEDField(reg.IND_PERFIL_014, false, 1);
                str.writeSPEDField(reg.IND_ATIV_015, 1);
                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// The indicator is converted to text before writing, so its numeric value goes out
        /// unchanged.
        /// </summary>
        private static StreamWriter writeRegistro0001(StreamWriter file, Registro0001 reg)
        {
            try
            {
                var str = new StringBuilder();
                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.IND_MOV_002.ToString(), false, 1);
                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// A record left without a register code, for example when 0002 was not loaded, produces no
        /// line.
        /// </summary>
        private static StreamWriter writeRegistro0002(StreamWriter file, Registro0002 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(reg.REG_001);
                    str.writeSPEDField(reg.CLAS_ESTAB_IND_002, 2);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// Written whenever the body is written, even when loadRegistro0005 blanked REG_001.
        /// </summary>
        private static StreamWriter writeRegistro0005(StreamWriter file, Registro0005 reg)
        {
            try
            {
                var str = new StringBuilder();
                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.FANTASIA_002, false, 60);
                str.writeSPEDField(reg.CEP_003, false, 8);
                str.writeSPEDField(reg.END_004, false, 60);
                str.writeSPEDField(reg.NUM_005, false, 10);
                str.writeSPEDField(reg.COMPL_006, false, 60);
                str.writeSPEDField(reg.BAIRRO_007, false, 60);
                str.writeSPEDField(reg.FONE_008, false, 11);
                str.writeSPEDField(reg.FAX_009, false, 11);
                str.writeSPEDField(reg.EMAIL_010, false, 255);
                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        private static StreamWriter writeRegistro0015(StreamWriter file, Registro0015 reg)
        {
            try
            {
                var str = new StringBuilder();

                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.UF_ST_002, false, 2);
                str.writeSPEDField(reg.IE_ST_003, false, 14);

                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// Only a record still carrying "0100" is written, so the blanking done in loadRegistro0100
        /// suppresses this line entirely.
        /// </summary>
        private static StreamWriter writeRegistro0100(StreamWriter file, Registro0100 reg)
        {
            try
            {
                if (reg.REG_001.Equals("0100"))
                {
                    StringBuilder str = new StringBuilder();
                    str.writeSPEDField(reg.REG_001);
                    str.writeSPEDField(reg.NOME_002, false, 100);
                    str.writeSPEDField(reg.CPF_003, false, 11);
                    str.writeSPEDField(reg.CRC_004, false, 15);
                    str.writeSPEDField(reg.CNPJ_005, false, 14);
                    str.writeSPEDField(reg.CEP_006, false, 8);
                    str.writeSPEDField(reg.END_007, false, 60);
                    str.writeSPEDField(reg.NUM_008, false, 10);
                    str.writeSPEDField(reg.COMPL_009, false, 60);
                    str.writeSPEDField(reg.BAIRRO_010, false, 60);
                    str.writeSPEDField(reg.FONE_011, false, 11);
                    str.writeSPEDField(reg.FAX_012, false, 11);
                    str.writeSPEDField(reg.EMAIL_013, false, 255);
                    str.writeSPEDField(reg.COD_MUN_014, 7);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// One line per participant, in the order loadParticipantes appended them.
        /// </summary>
        private static StreamWriter writeRegistro0150(StreamWriter file, List<Registro0150> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.COD_PART_002, false, 60);
                    str.writeSPEDField(item.NOME_003, false, 100);
                    str.writeSPEDField(item.COD_PAIS_004, false, 5);
                    str.writeSPEDField(item.CNPJ_005, false, 14);
                    str.writeSPEDField(item.CPF_006, false, 11);
                    str.writeSPEDField(item.IE_007, false, 14);
                    str.writeSPEDField(item.COD_MUN_008, 7);
                    str.writeSPEDField(item.SUFRAMA_009, false, 9);
                    str.writeSPEDField(item.END_010, false, 60);
                    str.writeSPEDField(item.NUM_011, false, 10);
                    str.writeSPEDField(item.COMPL_012, false, 60);
                    str.writeSPEDField(item.BAIRRO_013, false, 60);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        private static StreamWriter writeRegistro0175(StreamWriter file, Registro0175 reg)
        {
            try
            {
                StringBuilder str = new StringBuilder();
                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.DT_ALT_002);
                str.writeSPEDField(reg.NR_CAMPO_003, false, 2);
                str.writeSPEDField(reg.CONT_ANT_004, false, 100);
                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// One line per distinct unit gathered by loadRegistro0190.
        /// </summary>
        private static StreamWriter writeRegistro0190(StreamWriter file, List<Registro0190> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.UNID_002, false, 6);
                    str.writeSPEDField(item.DESCR_003, false, 255);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        /// <summary>
        /// Each item line is followed immediately by its own child records, 0205, 0206, 0210 and
        /// 0220, so children stay grouped under their parent item.
        /// </summary>
        private static StreamWriter writeRegistro0200(StreamWriter file, List<Registro0200> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.COD_ITEM_002, false, 60);
                    str.writeSPEDField(item.DESCR_ITEM_003, false, 255);
                    str.writeSPEDField(item.COD_BARRA_004, false, 255);
                    str.writeSPEDField(item.COD_ANT_ITEM_005, false, 60);
                    str.writeSPEDField(item.UNID_INV_006, false, 6);
                    str.writeSPEDField(item.TIPO_ITEM_007, 2);
                    str.writeSPEDField(item.COD_NCM_008, false, 8);
                    str.writeSPEDField(item.EX_IPI_009, false, 3);
                    str.writeSPEDField(item.COD_GEN_010, false, 2);
                    str.writeSPEDField(item.COD_LST_011, false, 5);
                    str.writeSPEDField(item.ALIQ_ICMS_012, 2);
                    str.writeSPEDField(item.CEST_013, false, 7);
                    file.WriteLine(str);
                    writeRegistro0205(file, item.Lista_Registro0205);
                    // The fuel record is written only when both its code and fuel code are
                    // non-null. loadRegistro0206 attaches it only when CProdANP is not empty.
                    if (item.Registro0206.REG_001 != null && item.Registro0206.COD_COMB_002 != null)
                        writeRegistro0206(file, item.Registro0206);
                    writeRegistro0210(file, item.Lista_Registro0210);
                    writeRegistro0220(file, item.Lista_Registro0220);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        /// <summary>
        /// The list is checked before looping, so an empty 0205 list writes nothing.
        /// </summary>
        private static StreamWriter writeRegistro0205(StreamWriter file, List<Registro0205> lr)
        {
            try
            {
                if (lr.Any())
                    foreach (var item in lr)
                    {
                        var str = new StringBuilder();
                        str.writeSPEDField(item.REG_001);
                        str.writeSPEDField(item.DESCR_ANT_ITEM_002, false, 255);
                        str.writeSPEDField(item.DT_INI_003, false, 0);
                        str.writeSPEDField(item.DT_FIM_004, false, 0);
                        str.writeSPEDField(item.COD_ANT_ITEM_005, false, 60);
                        file.WriteLine(str);
                    }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        /// <summary>
        /// Called from writeRegistro0200 once per item whose fuel record passed the null checks
        /// there.
        /// </summary>
        private static StreamWriter writeRegistro0206(StreamWriter file, Registro0206 reg)
        {
            try
            {
                var str = new StringBuilder();
                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.COD_COMB_002, false, 255);
                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// Writes each composition record of the item. An empty list writes nothing.
        /// </summary>
        private static StreamWriter writeRegistro0210(StreamWriter file, List<Registro0210> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.COD_ITEM_COMP_002, false, 60);
                    str.writeSPEDField(item.QTD_COMP_003, false, 0);
                    str.writeSPEDField(item.PERDA_004, false, 0);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        /// <summary>
        /// Writes the conversion records that loadRegistro0220 kept, each with its unit and factor.
        /// </summary>
        private static StreamWriter writeRegistro0220(StreamWriter file, List<Registro0220> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.UNID_CONV_002, false, 6);
                    str.writeSPEDField(item.FAT_CONV_003, 2);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        private static StreamWriter writeRegistro0300(StreamWriter file, List<Registro0300> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.COD_IND_BEM_002, false, 60);
                    str.writeSPEDField(item.IDENT_MERC_003, false, 1);
                    str.writeSPEDField(item.DESCR_ITEM_004, false, 255);
                    str.writeSPEDField(item.COD_PRNC_005, false, 60);
                    str.writeSPEDField(item.COD_CTA_006, false, 60);
                    str.writeSPEDField(item.NR_PARC_007, false, 3);
                    file.WriteLine(str);
                    writeRegistro0305(file, item.Registro0305);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        private static StreamWriter writeRegistro0305(StreamWriter file, Registro0305 reg)
        {
            try
            {
                var str = new StringBuilder();
                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.COD_CCUS_002, false, 60);
                str.writeSPEDField(reg.FUNC_003, false, 255);
                str.writeSPEDField(reg.VIDA_UTIL_004, false, 3);
                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }

        /// <summary>
        /// One line per distinct operation code collected by loadRegistro0400.
        /// </summary>
        private static StreamWriter writeRegistro0400(StreamWriter file, List<Registro0400> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.COD_NAT_002, false, 10);
                    str.writeSPEDField(item.DESCR_NAT_003, false, 255);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        /// <summary>
        /// The sequential code from loadRegistro0450 is converted to text before writing.
        /// </summary>
        private static StreamWriter writeRegistro0450(StreamWriter file, List<Registro0450> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    StringBuilder str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.COD_INF_002.ToString(), false, 6);
                    str.writeSPEDField(item.TXT_003, false, 255);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        /// <summary>
        /// Mirrors writeRegistro0450, using the line-level codes assigned by loadRegistro0460.
        /// </summary>
        private static StreamWriter writeRegistro0460(StreamWriter file, List<Registro0460> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.COD_OBS_002.ToString(), false, 6);
                    str.writeSPEDField(item.TXT_003, false, 255);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        private static StreamWriter writeRegistro0500(StreamWriter file, List<Registro0500> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.DT_ALT_002, false, 8);
                    str.writeSPEDField(item.COD__003, false, 2);
                    str.writeSPEDField(item.IND_CTA_004, false, 1);
                    str.writeSPEDField(item.NÍVEL_005, false, 5);
                    str.writeSPEDField(item.COD_CTA_006, false, 60);
                    str.writeSPEDField(item.NOME_CTA_007, false, 60);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        private static StreamWriter writeRegistro0600(StreamWriter file, List<Registro0600> lr)
        {
            try
            {
                foreach (var item in lr)
                {
                    var str = new StringBuilder();
                    str.writeSPEDField(item.REG_001);
                    str.writeSPEDField(item.DT_ALT_002, false, 0);
                    str.writeSPEDField(item.COD_CCUS_003, false, 60);
                    str.writeSPEDField(item.CCUS_004, false, 60);
                    file.WriteLine(str);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr[0], ex);
            }
            return file;
        }

        /// <summary>
        /// Closing record of the block. Its count is written exactly as loadRegistro0990 captured
        /// it.
        /// </summary>
        private static StreamWriter writeRegistro0990(StreamWriter file, Registro0990 reg)
        {
            try
            {
                var str = new StringBuilder();
                str.writeSPEDField(reg.REG_001);
                str.writeSPEDField(reg.QTD_LIN_0_002);
                file.WriteLine(str);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }
    }
}
