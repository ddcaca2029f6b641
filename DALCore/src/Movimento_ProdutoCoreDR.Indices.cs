/*
 * Fills in a Movimento_Produto data record from a SqlDataReader, one property at a time, by
 * passing each property to SqlFunction.getIndex together with the reader and an optional alias.
 * Whatever getIndex returns is stored back in that same property. The class is partial and derives
 * from DataRecord<Movimento_Produto>, and buildIndex overrides a method of that base type. The
 * method has no branches or loops, so each listed property is reassigned on every call, in the
 * order written. Any property not listed here keeps the value it already had.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DALCore.DataRecords
{
    public partial class Movimento_ProdutoCoreDR : DataRecord<Movimento_Produto>
    {
        /// <summary>
        /// Because this overrides the DataRecord hook, callers can reach it through the base type.
        /// dr and alias go unchanged to every getIndex call, and when no alias is given, each call
        /// receives the null default. The method returns nothing; its only result is the state it
        /// leaves on this instance. It never calls Read or any other member of dr itself, so any
        /// positioning of the reader is up to getIndex or the caller.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Every statement has the same shape: the lambda and the assignment target name the
            // same property, so what getIndex returns for a property lands in that property. When
            // adding a column, keep both names identical. A lambda that names one property while
            // the result is assigned to another still compiles whenever the types fit, and nothing
            // in this method would notice.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Movimento__Ide = SqlFunction.getIndex(() => Movimento__Ide, dr, alias);
            Linha = SqlFunction.getIndex(() => Linha, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias);
            // The statements run one after another, and each assignment happens only after its
            // getIndex call returns. If a call throws, the properties above it have already been
            // reassigned and those below it have not, so the instance is left partly updated.
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor_Unit = SqlFunction.getIndex(() => Valor_Unit, dr, alias);
            Valor_Total = SqlFunction.getIndex(() => Valor_Total, dr, alias);
            Desc_Valor = SqlFunction.getIndex(() => Desc_Valor, dr, alias);
            Valor_Final = SqlFunction.getIndex(() => Valor_Final, dr, alias);
            // The lambda captures this instance, not a copy of the property's value. If getIndex
            // evaluates it, it reads the property as it stands before the assignment on the same
            // line completes. For example, Base_ICMS still holds its old value while its own call
            // is running.
            Base_ICMS = SqlFunction.getIndex(() => Base_ICMS, dr, alias);
            Valor_ICMS = SqlFunction.getIndex(() => Valor_ICMS, dr, alias);
            Base_ICMS_ST = SqlFunction.getIndex(() => Base_ICMS_ST, dr, alias);
            Valor_ICMS_ST = SqlFunction.getIndex(() => Valor_ICMS_ST, dr, alias);
            Valor_PIS = SqlFunction.getIndex(() => Valor_PIS, dr, alias);
            Valor_COFINS = SqlFunction.getIndex(() => Valor_COFINS, dr, alias);
            Valor_Aprox_Trib = SqlFunction.getIndex(() => Valor_Aprox_Trib, dr, alias);
            ICMS_CST = SqlFunction.getIndex(() => ICMS_CST, dr, alias);
            PIS_COFINS_ST = SqlFunction.getIndex(() => PIS_COFINS_ST, dr, alias);
            CFOP = SqlFunction.getIndex(() => CFOP, dr, alias);
            CFOP_Original = SqlFunction.getIndex(() => CFOP_Original, dr, alias);
            // Each call gets the same reader and the same alias and differs only in the property
            // its lambda names. Whatever makes one property's result differ from another's must
            // therefore come from that lambda.
            Total_Custo = SqlFunction.getIndex(() => Total_Custo, dr, alias);
            ICMS_Perc = SqlFunction.getIndex(() => ICMS_Perc, dr, alias);
            Perc_Cred_ICMS = SqlFunction.getIndex(() => Perc_Cred_ICMS, dr, alias);
            Valor_Cred_ICMS = SqlFunction.getIndex(() => Valor_Cred_ICMS, dr, alias);
            ICMS_BCST_MVA = SqlFunction.getIndex(() => ICMS_BCST_MVA, dr, alias);
            ICMS_Perc_ST = SqlFunction.getIndex(() => ICMS_Perc_ST, dr, alias);
            Valor_Frete = SqlFunction.getIndex(() => Valor_Frete, dr, alias);
            Valor_Seguro = SqlFunction.getIndex(() => Valor_Seguro, dr, alias);
            Valor_Outro = SqlFunction.getIndex(() => Valor_Outro, dr, alias);
            Base_IPI = SqlFunction.getIndex(() => Base_IPI, dr, alias);
            Valor_IPI = SqlFunction.getIndex(() => Valor_IPI, dr, alias);
            Base_PIS = SqlFunction.getIndex(() => Base_PIS, dr, alias);
            Base_COFINS = SqlFunction.getIndex(() => Base_COFINS, dr, alias);
            // Produto__Tipo, Produto__Codigo_Grade, Produto__Tamanho and Produto__Cor share a
            // prefix with Produto__Codigo above and Produto__Ide below. Each is still a separate
            // property with its own call, so removing one line leaves the others untouched.
            Produto__Tipo = SqlFunction.getIndex(() => Produto__Tipo, dr, alias);
            Produto__Codigo_Grade = SqlFunction.getIndex(() => Produto__Codigo_Grade, dr, alias);
            Produto__Tamanho = SqlFunction.getIndex(() => Produto__Tamanho, dr, alias);
            Produto__Cor = SqlFunction.getIndex(() => Produto__Cor, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
            Complemento = SqlFunction.getIndex(() => Complemento, dr, alias);
            vBCUFDest = SqlFunction.getIndex(() => vBCUFDest, dr, alias);
            vBCFCPUFDest = SqlFunction.getIndex(() => vBCFCPUFDest, dr, alias);
            pFCPUFDest = SqlFunction.getIndex(() => pFCPUFDest, dr, alias);
            pICMSUFDest = SqlFunction.getIndex(() => pICMSUFDest, dr, alias);
            pICMSInter = SqlFunction.getIndex(() => pICMSInter, dr, alias);
            pICMSInterPart = SqlFunction.getIndex(() => pICMSInterPart, dr, alias);
            vFCPUFDest = SqlFunction.getIndex(() => vFCPUFDest, dr, alias);
            vICMSUFDest = SqlFunction.getIndex(() => vICMSUFDest, dr, alias);
            vICMSUFRemet = SqlFunction.getIndex(() => vICMSUFRemet, dr, alias);
            // Names with a double underscore, such as Relacionado__Ide, go through getIndex
            // exactly like any other property. This method gives them no special handling.
            Relacionado__Ide = SqlFunction.getIndex(() => Relacionado__Ide, dr, alias);
            Tabela_Preco__Ide = SqlFunction.getIndex(() => Tabela_Preco__Ide, dr, alias);
            Vendedor__Codigo = SqlFunction.getIndex(() => Vendedor__Codigo, dr, alias);
            SomaComissao = SqlFunction.getIndex(() => SomaComissao, dr, alias);
            Cancelado_Data = SqlFunction.getIndex(() => Cancelado_Data, dr, alias);
            Cancelado_Funcionario = SqlFunction.getIndex(() => Cancelado_Funcionario, dr, alias);
            Cancelado_Comentario = SqlFunction.getIndex(() => Cancelado_Comentario, dr, alias);
            Save_Machine_Name = SqlFunction.getIndex(() => Save_Machine_Name, dr, alias);
            Save_Versao = SqlFunction.getIndex(() => Save_Versao, dr, alias);
            Impressao_Data = SqlFunction.getIndex(() => Impressao_Data, dr, alias);
            Impressao_Por = SqlFunction.getIndex(() => Impressao_Por, dr, alias);
            Adicional__Tipo = SqlFunction.getIndex(() => Adicional__Tipo, dr, alias);
            Pedido_Filial = SqlFunction.getIndex(() => Pedido_Filial, dr, alias);
            Valor_Promocao = SqlFunction.getIndex(() => Valor_Promocao, dr, alias);
            Calcula_Comissao = SqlFunction.getIndex(() => Calcula_Comissao, dr, alias);
            Liberar_Movimento = SqlFunction.getIndex(() => Liberar_Movimento, dr, alias);
            Save_Machine_Mac = SqlFunction.getIndex(() => Save_Machine_Mac, dr, alias);
            // The list is not sorted by name or grouped strictly by prefix; new lines have simply
            // been placed among the existing ones. Keep one line per property so that none is
            // assigned twice.
            Qtde_Estoque_Atual = SqlFunction.getIndex(() => Qtde_Estoque_Atual, dr, alias);
            Machine_Name_Alteracao = SqlFunction.getIndex(() => Machine_Name_Alteracao, dr, alias);
            Machine_Mac_Alteracao = SqlFunction.getIndex(() => Machine_Mac_Alteracao, dr, alias);
            vBCFCP = SqlFunction.getIndex(() => vBCFCP, dr, alias);
            pFCP = SqlFunction.getIndex(() => pFCP, dr, alias);
            vFCP = SqlFunction.getIndex(() => vFCP, dr, alias);
            vBCFCPST = SqlFunction.getIndex(() => vBCFCPST, dr, alias);
            pFCPST = SqlFunction.getIndex(() => pFCPST, dr, alias);
            vFCPST = SqlFunction.getIndex(() => vFCPST, dr, alias);
            vBCFCPSTRet = SqlFunction.getIndex(() => vBCFCPSTRet, dr, alias);
            pFCPSTRet = SqlFunction.getIndex(() => pFCPSTRet, dr, alias);
            vFCPSTRet = SqlFunction.getIndex(() => vFCPSTRet, dr, alias);
            CodEnqIPI = SqlFunction.getIndex(() => CodEnqIPI, dr, alias);
            Base_ICMS_ST_Ret = SqlFunction.getIndex(() => Base_ICMS_ST_Ret, dr, alias);
            Valor_ICMS_ST_Ret = SqlFunction.getIndex(() => Valor_ICMS_ST_Ret, dr, alias);
            ICMS_Perc_ST_Ret = SqlFunction.getIndex(() => ICMS_Perc_ST_Ret, dr, alias);
            IPI_CST = SqlFunction.getIndex(() => IPI_CST, dr, alias);
            PIS_CST = SqlFunction.getIndex(() => PIS_CST, dr, alias);
            COFINS_CST = SqlFunction.getIndex(() => COFINS_CST, dr, alias);
            PIS_Perc = SqlFunction.getIndex(() => PIS_Perc, dr, alias);
            COFINS_Perc = SqlFunction.getIndex(() => COFINS_Perc, dr, alias);
            Origem_Mercadoria = SqlFunction.getIndex(() => Origem_Mercadoria, dr, alias);
            CSOSN = SqlFunction.getIndex(() => CSOSN, dr, alias);
            modBC = SqlFunction.getIndex(() => modBC, dr, alias);
            modBCST = SqlFunction.getIndex(() => modBCST, dr, alias);
            pRedBC = SqlFunction.getIndex(() => pRedBC, dr, alias);
            pRedBCST = SqlFunction.getIndex(() => pRedBCST, dr, alias);
            vICMSDeson = SqlFunction.getIndex(() => vICMSDeson, dr, alias);
            motDesICMS = SqlFunction.getIndex(() => motDesICMS, dr, alias);
            vICMSOp = SqlFunction.getIndex(() => vICMSOp, dr, alias);
            pDif = SqlFunction.getIndex(() => pDif, dr, alias);
            vICMSDif = SqlFunction.getIndex(() => vICMSDif, dr, alias);
            ICMS_BC_MVA = SqlFunction.getIndex(() => ICMS_BC_MVA, dr, alias);
            Base_ICMS_ST_Ret_UF_Dest = SqlFunction.getIndex(() => Base_ICMS_ST_Ret_UF_Dest, dr, alias);
            Valor_ICMS_ST_Ret_UF_Dest = SqlFunction.getIndex(() => Valor_ICMS_ST_Ret_UF_Dest, dr, alias);
            ICMS_Perc_ST_Ret_UF_Dest = SqlFunction.getIndex(() => ICMS_Perc_ST_Ret_UF_Dest, dr, alias);
            Contagem_Digitado = SqlFunction.getIndex(() => Contagem_Digitado, dr, alias);
            Delivery__Ide = SqlFunction.getIndex(() => Delivery__Ide, dr, alias);
            Vendedor__Ide = SqlFunction.getIndex(() => Vendedor__Ide, dr, alias);
            Cancelado_Funcionario__Ide = SqlFunction.getIndex(() => Cancelado_Funcionario__Ide, dr, alias);
            Movimento_Origem__Ide = SqlFunction.getIndex(() => Movimento_Origem__Ide, dr, alias);
            Data_Lancamento = SqlFunction.getIndex(() => Data_Lancamento, dr, alias);
            // The Efetivado_Estoque and Desefetivado_Estoque groups below mirror each other line
            // for line, ending with the two Bridge properties. A column added to one group is set
            // here only if its own line is added. Adding a line to one group does not add the
            // matching line to the other.
            Efetivado_Estoque = SqlFunction.getIndex(() => Efetivado_Estoque, dr, alias);
            Efetivado_Estoque_Data = SqlFunction.getIndex(() => Efetivado_Estoque_Data, dr, alias);
            Efetivado_Estoque_Por = SqlFunction.getIndex(() => Efetivado_Estoque_Por, dr, alias);
            Efetivado_Estoque_Machine_Mac = SqlFunction.getIndex(() => Efetivado_Estoque_Machine_Mac, dr, alias);
            Efetivado_Estoque_Machine_Name = SqlFunction.getIndex(() => Efetivado_Estoque_Machine_Name, dr, alias);
            Efetivado_Estoque_Versao = SqlFunction.getIndex(() => Efetivado_Estoque_Versao, dr, alias);
            Desefetivado_Estoque = SqlFunction.getIndex(() => Desefetivado_Estoque, dr, alias);
            Desefetivado_Estoque_Data = SqlFunction.getIndex(() => Desefetivado_Estoque_Data, dr, alias);
            Desefetivado_Estoque_Por = SqlFunction.getIndex(() => Desefetivado_Estoque_Por, dr, alias);
            Desefetivado_Estoque_Machine_Mac = SqlFunction.getIndex(() => Desefetivado_Estoque_Machine_Mac, dr, alias);
            Desefetivado_Estoque_Machine_Name = SqlFunction.getIndex(() => Desefetivado_Estoque_Machine_Name, dr, alias);
            Desefetivado_Estoque_Versao = SqlFunction.getIndex(() => Desefetivado_Estoque_Versao, dr, alias);
            Efetivado_Estoque_Bridge = SqlFunction.getIndex(() => Efetivado_Estoque_Bridge, dr, alias);
            Desefetivado_Estoque_Bridge = SqlFunction.getIndex(() => Desefetivado_Estoque_Bridge, dr, alias);
            Tipo_Baixa_Composicao = SqlFunction.getIndex(() => Tipo_Baixa_Composicao, dr, alias);
            xPed = SqlFunction.getIndex(() => xPed, dr, alias);
            nItemPed = SqlFunction.getIndex(() => nItemPed, dr, alias);
            DctfNatRecPIS = SqlFunction.getIndex(() => DctfNatRecPIS, dr, alias);
            DctfNatRecCofins = SqlFunction.getIndex(() => DctfNatRecCofins, dr, alias);
            DiminuirIcmsDesonerado = SqlFunction.getIndex(() => DiminuirIcmsDesonerado, dr, alias);
            IcmsEfetivoPercRedBc = SqlFunction.getIndex(() => IcmsEfetivoPercRedBc, dr, alias);
            IcmsEfetivoBc = SqlFunction.getIndex(() => IcmsEfetivoBc, dr, alias);
            IcmsEfetivoPerc = SqlFunction.getIndex(() => IcmsEfetivoPerc, dr, alias);
            IcmsEfetivoValor = SqlFunction.getIndex(() => IcmsEfetivoValor, dr, alias);
            // Each property is assigned exactly once in this method. A duplicated line would call
            // getIndex again and keep only the last result for that property.
            DataAcerto = SqlFunction.getIndex(() => DataAcerto, dr, alias);
            EmprestimoTotalPendente = SqlFunction.getIndex(() => EmprestimoTotalPendente, dr, alias);
            QtdeConvertida = SqlFunction.getIndex(() => QtdeConvertida, dr, alias);
            TokenBridge = SqlFunction.getIndex(() => TokenBridge, dr, alias);
            AlteradoXml = SqlFunction.getIndex(() => AlteradoXml, dr, alias);
            AlteradoXmlPor = SqlFunction.getIndex(() => AlteradoXmlPor, dr, alias);
            // MotivoCancelamento__Ide and MotivoCancelamento (set further down) are two distinct
            // properties, each with its own call. The same holds for MotivoDescontoAcrescimo and
            // MotivoDescontoAcrescimo__Ide. Removing one of a pair leaves the other unaffected.
            MotivoCancelamento__Ide = SqlFunction.getIndex(() => MotivoCancelamento__Ide, dr, alias);
            NatRecPisCofins = SqlFunction.getIndex(() => NatRecPisCofins, dr, alias);
            FormaPagamentoJuros = SqlFunction.getIndex(() => FormaPagamentoJuros, dr, alias);
            FormaPagamentoDesconto = SqlFunction.getIndex(() => FormaPagamentoDesconto, dr, alias);
            IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
            ProdutoPromocao__Ide = SqlFunction.getIndex(() => ProdutoPromocao__Ide, dr, alias);
            // The Iss-prefixed percentages and values are listed in the same order as each other:
            // Pis, Cofins, Inss, Ir, Csll, Cpp, Outras. Keep that order when adding a tax, so that
            // gaps are easy to spot.
            IssCst = SqlFunction.getIndex(() => IssCst, dr, alias);
            IssExigibilidade = SqlFunction.getIndex(() => IssExigibilidade, dr, alias);
            IssRetido = SqlFunction.getIndex(() => IssRetido, dr, alias);
            IssPerc = SqlFunction.getIndex(() => IssPerc, dr, alias);
            IssValor = SqlFunction.getIndex(() => IssValor, dr, alias);
            IssProcessoSuspensao = SqlFunction.getIndex(() => IssProcessoSuspensao, dr, alias);
            IssCodigoDeducao = SqlFunction.getIndex(() => IssCodigoDeducao, dr, alias);
            IssDeducao = SqlFunction.getIndex(() => IssDeducao, dr, alias);
            IssPisPerc = SqlFunction.getIndex(() => IssPisPerc, dr, alias);
            IssCofinsPerc = SqlFunction.getIndex(() => IssCofinsPerc, dr, alias);
            IssInssPerc = SqlFunction.getIndex(() => IssInssPerc, dr, alias);
            IssIrPerc = SqlFunction.getIndex(() => IssIrPerc, dr, alias);
            IssCsllPerc = SqlFunction.getIndex(() => IssCsllPerc, dr, alias);
            IssCppPerc = SqlFunction.getIndex(() => IssCppPerc, dr, alias);
            IssOutrasPerc = SqlFunction.getIndex(() => IssOutrasPerc, dr, alias);
            IssPisValor = SqlFunction.getIndex(() => IssPisValor, dr, alias);
            IssCofinsValor = SqlFunction.getIndex(() => IssCofinsValor, dr, alias);
            IssInssValor = SqlFunction.getIndex(() => IssInssValor, dr, alias);
            IssIrValor = SqlFunction.getIndex(() => IssIrValor, dr, alias);
            IssCsllValor = SqlFunction.getIndex(() => IssCsllValor, dr, alias);
            IssCppValor = SqlFunction.getIndex(() => IssCppValor, dr, alias);
            IssOutrasValor = SqlFunction.getIndex(() => IssOutrasValor, dr, alias);
            // Properties added late in the list get no different treatment from earlier ones.
            // Position here only affects when each assignment happens relative to the others.
            CustoMedio = SqlFunction.getIndex(() => CustoMedio, dr, alias);
            ValorComissaoComissionado1 = SqlFunction.getIndex(() => ValorComissaoComissionado1, dr, alias);
            ValorComissaoComissionado2 = SqlFunction.getIndex(() => ValorComissaoComissionado2, dr, alias);
            MovimentoRelacionado__Ide = SqlFunction.getIndex(() => MovimentoRelacionado__Ide, dr, alias);
            ProdutoGrade__Ide = SqlFunction.getIndex(() => ProdutoGrade__Ide, dr, alias);
            ValorDifal = SqlFunction.getIndex(() => ValorDifal, dr, alias);
            ValorAntecipacaoIcms = SqlFunction.getIndex(() => ValorAntecipacaoIcms, dr, alias);
            ValorAproximadoTributosEstadual = SqlFunction.getIndex(() => ValorAproximadoTributosEstadual, dr, alias);
            ValorAproximadoTributosMunicipal = SqlFunction.getIndex(() => ValorAproximadoTributosMunicipal, dr, alias);
            MotivoCancelamento = SqlFunction.getIndex(() => MotivoCancelamento, dr, alias);
            MotivoDescontoAcrescimo = SqlFunction.getIndex(() => MotivoDescontoAcrescimo, dr, alias);
            MotivoDescontoAcrescimo__Ide = SqlFunction.getIndex(() => MotivoDescontoAcrescimo__Ide, dr, alias);
            IcmsStSomaTotal = SqlFunction.getIndex(() => IcmsStSomaTotal, dr, alias);
            Adicional__PermiteRemover = SqlFunction.getIndex(() => Adicional__PermiteRemover, dr, alias);
            QtdeConferencia = SqlFunction.getIndex(() => QtdeConferencia, dr, alias);
            DimensaoLargura = SqlFunction.getIndex(() => DimensaoLargura, dr, alias);
            DimensaoAltura = SqlFunction.getIndex(() => DimensaoAltura, dr, alias);
            DimensaoProfundidade = SqlFunction.getIndex(() => DimensaoProfundidade, dr, alias);
            // Status is the last assignment. Nothing loops over the record's properties
            // automatically, so a property is set by this method only if it has a line of its own
            // here.
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }
    }
}
