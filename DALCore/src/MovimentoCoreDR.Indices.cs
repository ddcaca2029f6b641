/*
 * Gets one result per member of the Movimento data record from a single SqlDataReader by calling
 * SqlFunction.getIndex once for each member. buildIndex overrides the DataRecord<Movimento> base
 * method and takes the reader plus an optional alias. It passes the alias unchanged to every call.
 * Each member is named through a lambda, and whatever getIndex returns for that member is written
 * back into the same member. The method has no branching and no local state, so every call
 * receives the same dr and alias on every run.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DALCore.DataRecords
{
    public partial class MovimentoCoreDR : Databases.DataRecord<Movimento>
    {
        /// <summary>
        /// Runs 170 getIndex statements in a fixed sequence, all with the same dr and alias. The
        /// alias defaults to null, and whatever value the caller gives goes to every member alike,
        /// so no member can be resolved under a different alias from the rest. A member of the
        /// class that has no line here is left with whatever value it already held.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The member inside the lambda must be the same one being assigned. A misspelt member
            // name fails to compile, but pairing two real members, such as assigning Ide from ()
            // => Id, would compile and store one member's result in the other.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Operacao__Codigo = SqlFunction.getIndex(() => Operacao__Codigo, dr, alias);
            Tipo_Operacao = SqlFunction.getIndex(() => Tipo_Operacao, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            // Cli_For__Codigo and Cli_For__Ide are resolved by separate calls, so each keeps its
            // own result. The same holds for the Vendedor pair below and for every other
            // __Codigo/__Ide pair in this method.
            Cli_For__Codigo = SqlFunction.getIndex(() => Cli_For__Codigo, dr, alias);
            Cli_For__Ide = SqlFunction.getIndex(() => Cli_For__Ide, dr, alias);
            Operador__Codigo = SqlFunction.getIndex(() => Operador__Codigo, dr, alias);
            Vendedor__Codigo = SqlFunction.getIndex(() => Vendedor__Codigo, dr, alias);
            Vendedor__Ide = SqlFunction.getIndex(() => Vendedor__Ide, dr, alias);
            // The five Nota_Entrada members are resolved one by one. Deleting any of these lines
            // leaves that member untouched by this method rather than cleared.
            Nota_Entrada = SqlFunction.getIndex(() => Nota_Entrada, dr, alias);
            Nota_Entrada_Emissao = SqlFunction.getIndex(() => Nota_Entrada_Emissao, dr, alias);
            Nota_Entrada_Serie = SqlFunction.getIndex(() => Nota_Entrada_Serie, dr, alias);
            Nota_Entrada_Modelo = SqlFunction.getIndex(() => Nota_Entrada_Modelo, dr, alias);
            Nota_Entrada_Chave_Acesso = SqlFunction.getIndex(() => Nota_Entrada_Chave_Acesso, dr, alias);
            Observacao = SqlFunction.getIndex(() => Observacao, dr, alias);
            Ref_Interna = SqlFunction.getIndex(() => Ref_Interna, dr, alias);
            Tabela_Preco = SqlFunction.getIndex(() => Tabela_Preco, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            // The totals and tax members down to Valor_Aprox_Trib are only looked up, not
            // computed. No value here is derived from another, so this method never checks
            // Total_Final against Total_Produtos or Total_Desconto.
            Total_Produtos = SqlFunction.getIndex(() => Total_Produtos, dr, alias);
            Total_Desconto = SqlFunction.getIndex(() => Total_Desconto, dr, alias);
            Total_Final = SqlFunction.getIndex(() => Total_Final, dr, alias);
            Base_ICMS = SqlFunction.getIndex(() => Base_ICMS, dr, alias);
            Valor_ICMS = SqlFunction.getIndex(() => Valor_ICMS, dr, alias);
            Base_ICMS_ST = SqlFunction.getIndex(() => Base_ICMS_ST, dr, alias);
            Valor_ICMS_ST = SqlFunction.getIndex(() => Valor_ICMS_ST, dr, alias);
            Valor_PIS = SqlFunction.getIndex(() => Valor_PIS, dr, alias);
            Valor_COFINS = SqlFunction.getIndex(() => Valor_COFINS, dr, alias);
            Valor_Aprox_Trib = SqlFunction.getIndex(() => Valor_Aprox_Trib, dr, alias);
            Frete_Tipo = SqlFunction.getIndex(() => Frete_Tipo, dr, alias);
            // Efetivado and Desefetivado each have a flag, a _Data, a _Por and a _Por__Ide member,
            // and every one gets its own call. A new member for either group needs its own line
            // here before it will be filled.
            Efetivado = SqlFunction.getIndex(() => Efetivado, dr, alias);
            Efetivado_Data = SqlFunction.getIndex(() => Efetivado_Data, dr, alias);
            Efetivado_Por = SqlFunction.getIndex(() => Efetivado_Por, dr, alias);
            Efetivado_Por__Ide = SqlFunction.getIndex(() => Efetivado_Por__Ide, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => Desefetivado, dr, alias);
            Desefetivado_Data = SqlFunction.getIndex(() => Desefetivado_Data, dr, alias);
            Desefetivado_Por = SqlFunction.getIndex(() => Desefetivado_Por, dr, alias);
            Desefetivado_Por__Ide = SqlFunction.getIndex(() => Desefetivado_Por__Ide, dr, alias);
            // Each identifier member is resolved independently, so a record can carry a result for
            // more than one of them. CFeIdentificador and NFSeIdentificador are resolved further
            // down, not in this block.
            NFe_Identificador = SqlFunction.getIndex(() => NFe_Identificador, dr, alias);
            NFCe_Identificador = SqlFunction.getIndex(() => NFCe_Identificador, dr, alias);
            MDFeIdentificador = SqlFunction.getIndex(() => MDFeIdentificador, dr, alias);
            CidadeFimMDFe = SqlFunction.getIndex(() => CidadeFimMDFe, dr, alias);
            Caixa__Codigo = SqlFunction.getIndex(() => Caixa__Codigo, dr, alias);
            // The Transp_ members run from Transp_Por through Transp_Numeracao. Transportadora_ID
            // here and TransportadoraCep near the end use different naming, and each lambda must
            // keep the declared spelling exactly.
            Valor_Frete = SqlFunction.getIndex(() => Valor_Frete, dr, alias);
            Transportadora_ID = SqlFunction.getIndex(() => Transportadora_ID, dr, alias);
            Transp_Por = SqlFunction.getIndex(() => Transp_Por, dr, alias);
            Transp_Fisica_Juridica = SqlFunction.getIndex(() => Transp_Fisica_Juridica, dr, alias);
            Transp_CNPJ = SqlFunction.getIndex(() => Transp_CNPJ, dr, alias);
            Transp_Nome = SqlFunction.getIndex(() => Transp_Nome, dr, alias);
            Transp_Tipo_IE = SqlFunction.getIndex(() => Transp_Tipo_IE, dr, alias);
            Transp_IE = SqlFunction.getIndex(() => Transp_IE, dr, alias);
            Transp_Endereco = SqlFunction.getIndex(() => Transp_Endereco, dr, alias);
            Transp_Numero = SqlFunction.getIndex(() => Transp_Numero, dr, alias);
            Transp_Complemento = SqlFunction.getIndex(() => Transp_Complemento, dr, alias);
            Transp_Bairro = SqlFunction.getIndex(() => Transp_Bairro, dr, alias);
            Transp_Cidade = SqlFunction.getIndex(() => Transp_Cidade, dr, alias);
            Transp_UF = SqlFunction.getIndex(() => Transp_UF, dr, alias);
            Transp_Placa = SqlFunction.getIndex(() => Transp_Placa, dr, alias);
            Transp_Placa_UF = SqlFunction.getIndex(() => Transp_Placa_UF, dr, alias);
            Transp_RNTC = SqlFunction.getIndex(() => Transp_RNTC, dr, alias);
            Transp_Qtde = SqlFunction.getIndex(() => Transp_Qtde, dr, alias);
            Transp_Especie = SqlFunction.getIndex(() => Transp_Especie, dr, alias);
            Transp_Marca = SqlFunction.getIndex(() => Transp_Marca, dr, alias);
            Transp_Numeracao = SqlFunction.getIndex(() => Transp_Numeracao, dr, alias);
            Peso_Liquido = SqlFunction.getIndex(() => Peso_Liquido, dr, alias);
            Peso_Bruto = SqlFunction.getIndex(() => Peso_Bruto, dr, alias);
            Pagamento_Frete = SqlFunction.getIndex(() => Pagamento_Frete, dr, alias);
            Valor_ICMS_Desonerado = SqlFunction.getIndex(() => Valor_ICMS_Desonerado, dr, alias);
            Cupom = SqlFunction.getIndex(() => Cupom, dr, alias);
            CCF = SqlFunction.getIndex(() => CCF, dr, alias);
            COO = SqlFunction.getIndex(() => COO, dr, alias);
            CF_Imp_Modelo = SqlFunction.getIndex(() => CF_Imp_Modelo, dr, alias);
            CF_Imp_Serial = SqlFunction.getIndex(() => CF_Imp_Serial, dr, alias);
            Troca_Sequencia = SqlFunction.getIndex(() => Troca_Sequencia, dr, alias);
            Valor_Seguro = SqlFunction.getIndex(() => Valor_Seguro, dr, alias);
            Valor_Outro = SqlFunction.getIndex(() => Valor_Outro, dr, alias);
            Base_IPI = SqlFunction.getIndex(() => Base_IPI, dr, alias);
            Valor_IPI = SqlFunction.getIndex(() => Valor_IPI, dr, alias);
            Base_PIS = SqlFunction.getIndex(() => Base_PIS, dr, alias);
            Base_COFINS = SqlFunction.getIndex(() => Base_COFINS, dr, alias);
            // Two naming styles sit side by side in this group: EfetivadoEstoquePor beside
            // Efetivado_Estoque_Por__Ide, and EfetivadoFinanceiroPor beside
            // Efetivado_Financeiro_Por__Ide. Each lambda must use the exact declared spelling, and
            // both members of each pair are resolved separately.
            EfetivadoEstoque = SqlFunction.getIndex(() => EfetivadoEstoque, dr, alias);
            EfetivadoEstoqueData = SqlFunction.getIndex(() => EfetivadoEstoqueData, dr, alias);
            EfetivadoEstoquePor = SqlFunction.getIndex(() => EfetivadoEstoquePor, dr, alias);
            Efetivado_Estoque_Por__Ide = SqlFunction.getIndex(() => Efetivado_Estoque_Por__Ide, dr, alias);
            EfetivadoFinanceiro = SqlFunction.getIndex(() => EfetivadoFinanceiro, dr, alias);
            EfetivadoFinanceiroData = SqlFunction.getIndex(() => EfetivadoFinanceiroData, dr, alias);
            EfetivadoFinanceiroPor = SqlFunction.getIndex(() => EfetivadoFinanceiroPor, dr, alias);
            Efetivado_Financeiro_Por__Ide = SqlFunction.getIndex(() => Efetivado_Financeiro_Por__Ide, dr, alias);
            Caixa_MovIde = SqlFunction.getIndex(() => Caixa_MovIde, dr, alias);
            Movimento_Mesa__Ide = SqlFunction.getIndex(() => Movimento_Mesa__Ide, dr, alias);
            Troca__Ide = SqlFunction.getIndex(() => Troca__Ide, dr, alias);
            // The two _Bridge members go through the same call as the flags above. None of the
            // statements reads a value set by another, so moving a line changes only the order of
            // the calls, not which member is assigned.
            Efetivado_Estoque_Bridge = SqlFunction.getIndex(() => Efetivado_Estoque_Bridge, dr, alias);
            Desefetivado_Estoque_Bridge = SqlFunction.getIndex(() => Desefetivado_Estoque_Bridge, dr, alias);
            // Id is a different member from Ide at the top of the method. Each is resolved from
            // its own lambda, so neither overwrites the other.
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            // The Save_, Efetivado_ and Desefetivado_ Machine_Name and _Versao members form three
            // parallel sets. Their _Mac counterparts are resolved further down, after
            // Total_Promocao, so a change to one set should be checked in both places.
            Save_Machine_Name = SqlFunction.getIndex(() => Save_Machine_Name, dr, alias);
            Save_Versao = SqlFunction.getIndex(() => Save_Versao, dr, alias);
            Efetivado_Machine_Name = SqlFunction.getIndex(() => Efetivado_Machine_Name, dr, alias);
            Efetivado_Versao = SqlFunction.getIndex(() => Efetivado_Versao, dr, alias);
            Desefetivado_Machine_Name = SqlFunction.getIndex(() => Desefetivado_Machine_Name, dr, alias);
            Desefetivado_Versao = SqlFunction.getIndex(() => Desefetivado_Versao, dr, alias);
            Transferencia__Ide = SqlFunction.getIndex(() => Transferencia__Ide, dr, alias);
            // The three Pedido_ members are independent calls. Any of them can be reordered
            // without changing the others' results.
            Pedido_Filial = SqlFunction.getIndex(() => Pedido_Filial, dr, alias);
            Pedido_Previsao = SqlFunction.getIndex(() => Pedido_Previsao, dr, alias);
            Pedido_Numero = SqlFunction.getIndex(() => Pedido_Numero, dr, alias);
            Total_Promocao = SqlFunction.getIndex(() => Total_Promocao, dr, alias);
            Save_Machine_Mac = SqlFunction.getIndex(() => Save_Machine_Mac, dr, alias);
            Efetivado_Machine_Mac = SqlFunction.getIndex(() => Efetivado_Machine_Mac, dr, alias);
            Desefetivado_Machine_Mac = SqlFunction.getIndex(() => Desefetivado_Machine_Mac, dr, alias);
            Machine_Name_Alteracao = SqlFunction.getIndex(() => Machine_Name_Alteracao, dr, alias);
            Machine_Mac_Alteracao = SqlFunction.getIndex(() => Machine_Mac_Alteracao, dr, alias);
            Contagem_Comportamento = SqlFunction.getIndex(() => Contagem_Comportamento, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Abastecimento__Ide = SqlFunction.getIndex(() => Abastecimento__Ide, dr, alias);
            Total_Comissao = SqlFunction.getIndex(() => Total_Comissao, dr, alias);
            Delivery_Status = SqlFunction.getIndex(() => Delivery_Status, dr, alias);
            Delivery__Ide = SqlFunction.getIndex(() => Delivery__Ide, dr, alias);
            // vFCP, vFCPST and vFCPSTRet keep their lowercase prefix as declared. C# member names
            // are case-sensitive, so the lambda must match the declaration's case exactly.
            vFCP = SqlFunction.getIndex(() => vFCP, dr, alias);
            vFCPST = SqlFunction.getIndex(() => vFCPST, dr, alias);
            vFCPSTRet = SqlFunction.getIndex(() => vFCPSTRet, dr, alias);
            Liberar_Movimento = SqlFunction.getIndex(() => Liberar_Movimento, dr, alias);
            Data_Saida = SqlFunction.getIndex(() => Data_Saida, dr, alias);
            // xNEmp, xPed and xCont are resolved like every other member, with the same dr and
            // alias and no special handling.
            xNEmp = SqlFunction.getIndex(() => xNEmp, dr, alias);
            xPed = SqlFunction.getIndex(() => xPed, dr, alias);
            xCont = SqlFunction.getIndex(() => xCont, dr, alias);
            Movimento_OS__Ide = SqlFunction.getIndex(() => Movimento_OS__Ide, dr, alias);
            MovimentoRelacionadoPai__Ide = SqlFunction.getIndex(() => MovimentoRelacionadoPai__Ide, dr, alias);
            // The MDFe members are split: MDFeIdentificador and CidadeFimMDFe are resolved
            // earlier, while UFIniMDFe through PesoTotalCargaMDFe are here. Each one is a separate
            // call, so none depends on where the others appear.
            UFIniMDFe = SqlFunction.getIndex(() => UFIniMDFe, dr, alias);
            UFFimMDFe = SqlFunction.getIndex(() => UFFimMDFe, dr, alias);
            QtdeNFeRelMDFe = SqlFunction.getIndex(() => QtdeNFeRelMDFe, dr, alias);
            ValorCargaMDFe = SqlFunction.getIndex(() => ValorCargaMDFe, dr, alias);
            CodUnidMedidaCargaMDFe = SqlFunction.getIndex(() => CodUnidMedidaCargaMDFe, dr, alias);
            PesoTotalCargaMDFe = SqlFunction.getIndex(() => PesoTotalCargaMDFe, dr, alias);
            Veiculo__Ide = SqlFunction.getIndex(() => Veiculo__Ide, dr, alias);
            CFeIdentificador = SqlFunction.getIndex(() => CFeIdentificador, dr, alias);
            Romaneio__Ide = SqlFunction.getIndex(() => Romaneio__Ide, dr, alias);
            DataAcerto = SqlFunction.getIndex(() => DataAcerto, dr, alias);
            TokenBridge = SqlFunction.getIndex(() => TokenBridge, dr, alias);
            NotaEntradaRecebimento = SqlFunction.getIndex(() => NotaEntradaRecebimento, dr, alias);
            FormaPagamentoTotalJuros = SqlFunction.getIndex(() => FormaPagamentoTotalJuros, dr, alias);
            FormaPagamentoTotalDesconto = SqlFunction.getIndex(() => FormaPagamentoTotalDesconto, dr, alias);
            // IdMercos, IdIfood and ReferenceIfood get the same treatment as the rest. The method
            // gives them no special handling and resolves each with the shared dr and alias.
            IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
            IdIfood = SqlFunction.getIndex(() => IdIfood, dr, alias);
            ReferenceIfood = SqlFunction.getIndex(() => ReferenceIfood, dr, alias);
            NroPedidoCcm = SqlFunction.getIndex(() => NroPedidoCcm, dr, alias);
            PendenteCcmPedido = SqlFunction.getIndex(() => PendenteCcmPedido, dr, alias);
            SenhaPedido = SqlFunction.getIndex(() => SenhaPedido, dr, alias);
            CidadePrestacao__Ide = SqlFunction.getIndex(() => CidadePrestacao__Ide, dr, alias);
            NFSeIdentificador = SqlFunction.getIndex(() => NFSeIdentificador, dr, alias);
            RetiradaLoja = SqlFunction.getIndex(() => RetiradaLoja, dr, alias);
            // ClienteComissionado1__Ide and ClienteComissionado2__Ide are separate members of the
            // same type pattern. Swapping the member inside either lambda would still compile and
            // silently exchange their results.
            ClienteComissionado1__Ide = SqlFunction.getIndex(() => ClienteComissionado1__Ide, dr, alias);
            ClienteComissionado2__Ide = SqlFunction.getIndex(() => ClienteComissionado2__Ide, dr, alias);
            MotivoCancelamento__Ide = SqlFunction.getIndex(() => MotivoCancelamento__Ide, dr, alias);
            MotivoCancelamento__Codigo = SqlFunction.getIndex(() => MotivoCancelamento__Codigo, dr, alias);
            SituacaoMovimento = SqlFunction.getIndex(() => SituacaoMovimento, dr, alias);
            // TicketImpressoData and TicketImpressoPor__Ide are resolved here, while the
            // TicketImpresso member itself comes later, after MotivoDescontoAcrescimo__Ide. Call
            // order does not link them.
            TicketImpressoData = SqlFunction.getIndex(() => TicketImpressoData, dr, alias);
            TicketImpressoPor__Ide = SqlFunction.getIndex(() => TicketImpressoPor__Ide, dr, alias);
            SincronizadoScanntech = SqlFunction.getIndex(() => SincronizadoScanntech, dr, alias);
            // The three address and contact __Ide members each get their own call. A record
            // therefore holds a separate result for each, even when the reader yields the same
            // value for them.
            EntregaEndereco__Ide = SqlFunction.getIndex(() => EntregaEndereco__Ide, dr, alias);
            CobrancaEndereco__Ide = SqlFunction.getIndex(() => CobrancaEndereco__Ide, dr, alias);
            PessoaContatoRecebedor__Ide = SqlFunction.getIndex(() => PessoaContatoRecebedor__Ide, dr, alias);
            TransportadoraCep = SqlFunction.getIndex(() => TransportadoraCep, dr, alias);
            AutorizadoDownloadXmlNfe = SqlFunction.getIndex(() => AutorizadoDownloadXmlNfe, dr, alias);
            ValorAproximadoTributosEstadual = SqlFunction.getIndex(() => ValorAproximadoTributosEstadual, dr, alias);
            ValorAproximadoTributosMunicipal = SqlFunction.getIndex(() => ValorAproximadoTributosMunicipal, dr, alias);
            MotivoDescontoAcrescimo__Ide = SqlFunction.getIndex(() => MotivoDescontoAcrescimo__Ide, dr, alias);
            TicketImpresso = SqlFunction.getIndex(() => TicketImpresso, dr, alias);
            ConferidoPor__Ide = SqlFunction.getIndex(() => ConferidoPor__Ide, dr, alias);
            // DataConferencia is the last member resolved. A member added to the class needs a
            // line in this list, otherwise buildIndex leaves it as it was.
            DataConferencia = SqlFunction.getIndex(() => DataConferencia, dr, alias);
        }
    }
}
