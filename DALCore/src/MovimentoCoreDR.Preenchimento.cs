/*
 * Turns the current row of a SqlDataReader into a Movimento entity. fill copies the movement's own
 * columns one by one, reading each through a typed reader extension keyed by a column member of
 * this record class. fillJoin first calls fill, then hands the same reader to the record readers
 * of related tables and attaches what they return, nesting some results under related objects
 * already attached. Neither method calls Read, so the caller must place the reader on a row before
 * each call and stays the owner of the reader.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public partial class MovimentoCoreDR : DataRecord<Movimento>
    {

        /// <summary>
        /// Builds a fresh entity from the row the reader currently points at and touches no other
        /// state, so it can be called once per row while the caller loops over Read. Every property
        /// is set from its own column, so a new column needs both a property on Movimento and a
        /// matching line here.
        /// </summary>
        public override Entity.Movimento fill(SqlDataReader dr)
        {
            // A new instance for every call, so entities returned for earlier rows are not
            // overwritten when the caller moves to the next row.
            Entity.Movimento i = new Entity.Movimento();
            // Each extension is picked to match the property it feeds: toGuid for identifier
            // columns, toInt or toLong for codes, toString, toDateTime, toDecimal and toBool for
            // the rest. The compiler only accepts a return type that can be assigned to the
            // property, so a changed property type forces a change of extension here.
            i.Ide                  = dr.toGuid     (Ide);
            // The filial code is read with toInt, while the client or supplier code on the Cli_For
            // line uses toLong. Swapping one for the other must follow the type of that entity
            // property.
            i.Filial__Codigo       = dr.toInt      (Filial__Codigo);
            i.Sequencia            = dr.toInt      (Sequencia);
            i.Tipo                 = dr.toString   (Tipo);
            i.Operacao__Codigo     = dr.toInt      (Operacao__Codigo);
            i.Tipo_Operacao        = dr.toString   (Tipo_Operacao);
            i.Data                 = dr.toDateTime (Data);
            // Codes and their Guid identifiers, such as Cli_For__Codigo and Cli_For__Ide, are read
            // as two independent columns, and nothing here checks that they point at the same
            // record.
            i.Cli_For__Codigo      = dr.toLong     (Cli_For__Codigo);
            i.Cli_For__Ide         = dr.toGuid     (Cli_For__Ide);
            i.Operador__Codigo     = dr.toInt      (Operador__Codigo);
            i.Vendedor__Codigo     = dr.toInt      (Vendedor__Codigo);
            i.Vendedor__Ide        = dr.toGuid     (Vendedor__Ide);
            // The incoming note fields (number, issue date, series, model, access key) are copied
            // as they are stored; the access key goes through toString, so its text is not parsed
            // here.
            i.Nota_Entrada         = dr.toInt      (Nota_Entrada);
            i.Nota_Entrada_Emissao = dr.toDateTime (Nota_Entrada_Emissao);
            i.Nota_Entrada_Serie   = dr.toInt      (Nota_Entrada_Serie);
            i.Nota_Entrada_Modelo  = dr.toInt      (Nota_Entrada_Modelo);
            i.Nota_Entrada_Chave_Acesso = dr.toString(Nota_Entrada_Chave_Acesso);
            i.Observacao           = dr.toString   (Observacao);
            i.Ref_Interna          = dr.toString   (Ref_Interna);
            i.Tabela_Preco         = dr.toString   (Tabela_Preco);
            i.Data_Alteracao       = dr.toDateTime (Data_Alteracao);
            // The movement totals and tax bases are taken straight from the stored columns with
            // toDecimal; no total is summed or recomputed from items in this method.
            i.Total_Produtos       = dr.toDecimal  (Total_Produtos);
            i.Total_Desconto       = dr.toDecimal  (Total_Desconto);
            i.Total_Final          = dr.toDecimal  (Total_Final);
            i.Base_ICMS            = dr.toDecimal  (Base_ICMS);
            i.Valor_ICMS           = dr.toDecimal  (Valor_ICMS);
            i.Base_ICMS_ST         = dr.toDecimal  (Base_ICMS_ST);
            i.Valor_ICMS_ST        = dr.toDecimal  (Valor_ICMS_ST);
            i.Valor_PIS            = dr.toDecimal  (Valor_PIS);
            i.Valor_COFINS         = dr.toDecimal  (Valor_COFINS);
            i.Valor_Aprox_Trib     = dr.toDecimal  (Valor_Aprox_Trib);
            i.Frete_Tipo           = dr.toInt      (Frete_Tipo);
            // The finalized and unfinalized flags sit next to their own date, operator code,
            // operator Guid and machine columns, and each of them is read on its own without a
            // check that the two states are consistent.
            i.Efetivado            = dr.toBool     (Efetivado);
            i.Efetivado_Data       = dr.toDateTime (Efetivado_Data);
            i.Efetivado_Por        = dr.toInt      (Efetivado_Por);
            i.Efetivado_Por__Ide   = dr.toGuid     (Efetivado_Por__Ide);
            i.Desefetivado         = dr.toBool     (Desefetivado);
            i.Desefetivado_Data    = dr.toDateTime (Desefetivado_Data);
            i.Desefetivado_Por     = dr.toInt      (Desefetivado_Por);
            i.Desefetivado_Por__Ide= dr.toGuid     (Desefetivado_Por__Ide);
            // The NFe, NFCe and MDFe identifiers filled here are stored as Guids on the entity;
            // fillJoin later attaches the related documents built from the same row.
            i.NFe_Identificador    = dr.toGuid     (NFe_Identificador);
            i.NFCe_Identificador   = dr.toGuid     (NFCe_Identificador);
            i.MDFeIdentificador    = dr.toGuid     (MDFeIdentificador);
            i.CidadeFimMDFe        = dr.toString   (CidadeFimMDFe);
            i.Caixa__Codigo        = dr.toInt      (Caixa__Codigo);
            i.Valor_Frete          = dr.toDecimal  (Valor_Frete);
            i.Transportadora_ID    = dr.toLong     (Transportadora_ID);
            i.Transp_Por           = dr.toString   (Transp_Por);
            i.Transp_Fisica_Juridica= dr.toString  (Transp_Fisica_Juridica);
            i.Transp_CNPJ          = dr.toString   (Transp_CNPJ);
            i.Transp_Nome          = dr.toString   (Transp_Nome);
            i.Transp_Tipo_IE       = dr.toString   (Transp_Tipo_IE);
            i.Transp_IE            = dr.toString   (Transp_IE);
            i.Transp_Endereco      = dr.toString   (Transp_Endereco);
            i.Transp_Numero        = dr.toString   (Transp_Numero);
            i.Transp_Complemento   = dr.toString   (Transp_Complemento);
            i.Transp_Bairro        = dr.toString   (Transp_Bairro);
            i.Transp_Cidade        = dr.toString   (Transp_Cidade);
            i.Transp_UF            = dr.toString   (Transp_UF);
            i.Transp_Placa         = dr.toString   (Transp_Placa);
            i.Transp_Placa_UF      = dr.toString   (Transp_Placa_UF);
            i.Transp_RNTC          = dr.toString   (Transp_RNTC);
            i.Transp_Qtde          = dr.toString   (Transp_Qtde);
            i.Transp_Especie       = dr.toString   (Transp_Especie);
            i.Transp_Marca         = dr.toString   (Transp_Marca);
            i.Transp_Numeracao     = dr.toString   (Transp_Numeracao);
            i.Peso_Liquido         = dr.toDecimal  (Peso_Liquido);
            i.Peso_Bruto           = dr.toDecimal  (Peso_Bruto);
            i.Pagamento_Frete      = dr.toInt      (Pagamento_Frete);
            i.Valor_ICMS_Desonerado= dr.toDecimal  (Valor_ICMS_Desonerado);
            i.Cupom                = dr.toBool     (Cupom);
            i.CCF                  = dr.toInt      (CCF);
            i.COO                  = dr.toInt      (COO);
            i.CF_Imp_Modelo        = dr.toString   (CF_Imp_Modelo);
            i.CF_Imp_Serial        = dr.toString   (CF_Imp_Serial);
            i.Troca_Sequencia      = dr.toInt      (Troca_Sequencia);
            i.Valor_Seguro         = dr.toDecimal  (Valor_Seguro);
            i.Valor_Outro          = dr.toDecimal  (Valor_Outro);
            i.Base_IPI             = dr.toDecimal  (Base_IPI);
            i.Valor_IPI            = dr.toDecimal  (Valor_IPI);
            i.Base_PIS             = dr.toDecimal  (Base_PIS);
            i.Base_COFINS          = dr.toDecimal  (Base_COFINS);
            // Stock finalization and financial finalization each keep their own flag, date,
            // operator code and operator Guid, separate from the general Efetivado group above.
            i.EfetivadoEstoque     = dr.toBool     (EfetivadoEstoque);
            i.EfetivadoEstoqueData = dr.toDateTime (EfetivadoEstoqueData);
            i.EfetivadoEstoquePor  = dr.toInt      (EfetivadoEstoquePor);
            i.Efetivado_Estoque_Por__Ide= dr.toGuid(Efetivado_Estoque_Por__Ide);
            i.EfetivadoFinanceiro  = dr.toBool     (EfetivadoFinanceiro);
            i.EfetivadoFinanceiroData= dr.toDateTime(EfetivadoFinanceiroData);
            i.EfetivadoFinanceiroPor= dr.toInt     (EfetivadoFinanceiroPor);
            i.Efetivado_Financeiro_Por__Ide= dr.toGuid(Efetivado_Financeiro_Por__Ide);
            i.Caixa_MovIde         = dr.toGuid     (Caixa_MovIde);
            i.Movimento_Mesa__Ide  = dr.toGuid     (Movimento_Mesa__Ide);
            i.Troca__Ide           = dr.toGuid     (Troca__Ide);
            i.Efetivado_Estoque_Bridge= dr.toBool  (Efetivado_Estoque_Bridge);
            i.Desefetivado_Estoque_Bridge= dr.toBool(Desefetivado_Estoque_Bridge);
            // Id is read as an int alongside the Guid Ide read at the start of the method; both
            // are copied and neither is derived from the other.
            i.Id                   = dr.toInt      (Id);
            i.Save_Machine_Name    = dr.toString   (Save_Machine_Name);
            i.Save_Versao          = dr.toString   (Save_Versao);
            i.Efetivado_Machine_Name= dr.toString  (Efetivado_Machine_Name);
            i.Efetivado_Versao     = dr.toString   (Efetivado_Versao);
            i.Desefetivado_Machine_Name= dr.toString(Desefetivado_Machine_Name);
            i.Desefetivado_Versao  = dr.toString   (Desefetivado_Versao);
            i.Transferencia__Ide   = dr.toGuid     (Transferencia__Ide);
            i.Pedido_Filial        = dr.toInt      (Pedido_Filial);
            i.Pedido_Previsao      = dr.toDateTime (Pedido_Previsao);
            i.Pedido_Numero        = dr.toInt      (Pedido_Numero);
            i.Total_Promocao       = dr.toDecimal  (Total_Promocao);
            i.Save_Machine_Mac     = dr.toString   (Save_Machine_Mac);
            i.Efetivado_Machine_Mac= dr.toString   (Efetivado_Machine_Mac);
            i.Desefetivado_Machine_Mac= dr.toString(Desefetivado_Machine_Mac);
            i.Machine_Name_Alteracao= dr.toString  (Machine_Name_Alteracao);
            i.Machine_Mac_Alteracao= dr.toString   (Machine_Mac_Alteracao);
            i.Contagem_Comportamento= dr.toString  (Contagem_Comportamento);
            // Status, Delivery_Status, Liberar_Movimento and SituacaoMovimento are kept as raw
            // ints, and this method does not map or check their values.
            i.Status               = dr.toInt      (Status);
            i.Abastecimento__Ide   = dr.toGuid     (Abastecimento__Ide);
            i.Total_Comissao       = dr.toDecimal  (Total_Comissao);
            i.Delivery_Status      = dr.toInt      (Delivery_Status);
            i.Delivery__Ide        = dr.toGuid     (Delivery__Ide);
            i.vFCP                 = dr.toDecimal  (vFCP);
            i.vFCPST               = dr.toDecimal  (vFCPST);
            i.vFCPSTRet            = dr.toDecimal  (vFCPSTRet);
            i.Liberar_Movimento    = dr.toInt      (Liberar_Movimento);
            i.Data_Saida           = dr.toDateTime (Data_Saida);
            i.xNEmp                = dr.toString   (xNEmp);
            i.xPed                 = dr.toString   (xPed);
            i.xCont                = dr.toString   (xCont);
            i.Movimento_OS__Ide    = dr.toGuid     (Movimento_OS__Ide);
            // The parent link to another movement is stored only as a Guid, and this method does
            // not load the parent entity.
            i.MovimentoRelacionadoPai__Ide = dr.toGuid(MovimentoRelacionadoPai__Ide);
            i.UFIniMDFe            = dr.toString   (UFIniMDFe);
            i.UFFimMDFe            = dr.toString   (UFFimMDFe);
            i.QtdeNFeRelMDFe       = dr.toInt      (QtdeNFeRelMDFe);
            i.ValorCargaMDFe       = dr.toDecimal  (ValorCargaMDFe);
            i.CodUnidMedidaCargaMDFe= dr.toInt     (CodUnidMedidaCargaMDFe);
            i.PesoTotalCargaMDFe   = dr.toDecimal  (PesoTotalCargaMDFe);
            i.Veiculo__Ide         = dr.toGuid     (Veiculo__Ide);
            i.CFeIdentificador     = dr.toGuid     (CFeIdentificador);
            i.Romaneio__Ide        = dr.toGuid     (Romaneio__Ide);
            i.DataAcerto           = dr.toDateTime (DataAcerto);
            i.TokenBridge          = dr.toGuid     (TokenBridge);
            i.NotaEntradaRecebimento= dr.toDateTime(NotaEntradaRecebimento);
            i.FormaPagamentoTotalJuros= dr.toDecimal(FormaPagamentoTotalJuros);
            i.FormaPagamentoTotalDesconto= dr.toDecimal(FormaPagamentoTotalDesconto);
            i.IdMercos             = dr.toInt      (IdMercos);
            i.IdIfood              = dr.toGuid     (IdIfood);
            i.ReferenceIfood       = dr.toString   (ReferenceIfood);
            i.NroPedidoCcm         = dr.toInt      (NroPedidoCcm);
            i.PendenteCcmPedido    = dr.toBool     (PendenteCcmPedido);
            i.SenhaPedido          = dr.toInt      (SenhaPedido);
            i.CidadePrestacao__Ide = dr.toGuid     (CidadePrestacao__Ide);
            i.NFSeIdentificador    = dr.toGuid     (NFSeIdentificador);
            i.RetiradaLoja         = dr.toBool     (RetiradaLoja);
            i.ClienteComissionado1__Ide= dr.toGuid (ClienteComissionado1__Ide);
            i.ClienteComissionado2__Ide= dr.toGuid (ClienteComissionado2__Ide);
            i.MotivoCancelamento__Ide= dr.toGuid   (MotivoCancelamento__Ide);
            // The cancellation reason is read both as a Guid and as an int code, copied
            // independently like the other code and identifier pairs.
            i.MotivoCancelamento__Codigo= dr.toInt (MotivoCancelamento__Codigo);
            i.SituacaoMovimento    = dr.toInt      (SituacaoMovimento);
            i.TicketImpressoData   = dr.toDateTime (TicketImpressoData);
            i.TicketImpressoPor__Ide= dr.toGuid    (TicketImpressoPor__Ide);
            i.SincronizadoScanntech= dr.toBool     (SincronizadoScanntech);
            i.EntregaEndereco__Ide = dr.toGuid     (EntregaEndereco__Ide);
            i.CobrancaEndereco__Ide= dr.toGuid     (CobrancaEndereco__Ide);
            i.PessoaContatoRecebedor__Ide= dr.toGuid(PessoaContatoRecebedor__Ide);
            i.TransportadoraCep    = dr.toString   (TransportadoraCep);
            i.AutorizadoDownloadXmlNfe= dr.toString(AutorizadoDownloadXmlNfe);
            i.ValorAproximadoTributosEstadual= dr.toDecimal(ValorAproximadoTributosEstadual);
            i.ValorAproximadoTributosMunicipal= dr.toDecimal(ValorAproximadoTributosMunicipal);
            i.MotivoDescontoAcrescimo__Ide= dr.toGuid(MotivoDescontoAcrescimo__Ide);
            i.TicketImpresso       = dr.toBool     (TicketImpresso);
            i.ConferidoPor__Ide    = dr.toGuid     (ConferidoPor__Ide);
            i.DataConferencia      = dr.toDateTime (DataConferencia);
            // The entity is returned with only scalar columns set; related objects are attached
            // only when fillJoin is used.
            return i;
        }
		
        /// <summary>
        /// Starts from the result of fill and then has each related record reader build its entity
        /// from the same row. This works only when the query behind the reader also selected the
        /// columns those readers look up.
        /// </summary>
        public override Entity.Movimento fillJoin(SqlDataReader dr)
        {
            // Calling fill first means the scalar mapping lives in one place, and any column added
            // there also shows up in joined results.
            Entity.Movimento i = fill(dr);
            // Each related reader fills its own entity from the current row without advancing the
            // reader, so the order of these calls changes only which property is set first.
            i.Operacao             = OperacaoDR.fill(dr);
            i.Caixa                = CaixaDR.fill(dr);
            // Filial is assigned before its Cidades because the next line writes into that object.
            i.Filial               = FilialDR.fill(dr);
                   // This line must stay after the line that assigns i.Filial, since it sets
                   // Cidades on the object attached there; moved above it, it would act on
                   // whatever Filial held before.
                   i.Filial.Cidades = FilialDR.CidadesDR.fill(dr);
            // The client or supplier entity is attached first; the four lines below set properties
            // on it and depend on this assignment coming earlier.
            i.Cli_For              = Cli_ForDR.fill(dr);
                   // Cidades, Tabela_Obrigatoria, Pais and Vendedor_Obrigatorio are read by child
                   // readers of Cli_ForDR, all from the same row as the client or supplier itself.
                   i.Cli_For.Cidades  = Cli_ForDR.CidadesDR.fill(dr);
                   i.Cli_For.Tabela_Obrigatoria = Cli_ForDR.Tabela_ObrigatoriaDR.fill(dr);
                    i.Cli_For.Pais = Cli_ForDR.PaisDR.fill(dr);
                    i.Cli_For.Vendedor_Obrigatorio = Cli_ForDR.Vendedor_ObrigatorioDR.fill(dr);
            // The two commissioned clients use their own record readers, separate from Cli_ForDR,
            // so each one reads its own set of columns.
            i.ClienteComissionado1 = ClienteComissionado1DR.fill(dr);
            i.ClienteComissionado2 = ClienteComissionado2DR.fill(dr);
            i.Vendedor             = VendedorDR.fill(dr);
                   // CaixaPadrao is set on the Vendedor object attached on the previous line, so
                   // the two lines must keep this order.
                   i.Vendedor.CaixaPadrao = VendedorDR.CaixaPadraoDR.fill(dr);
            // The fiscal documents (NFe, NFCe, MDFe, CFe, NFSe) are each built by their own
            // reader; fill has already stored their Guid identifiers on the entity.
            i.NFe                  = NFeDR.fill(dr);
            i.NFCe                 = NFCeDR.fill(dr);
            i.MDFe                 = MDFeDR.fill(dr);
            i.CFe                  = CFeDR.fill(dr);
            i.NFSe                 = NFSeDR.fill(dr);
            // The user who checked the movement is attached last; this matches ConferidoPor__Ide,
            // which fill read as the Guid column near the end of its list.
            i.ConferidoPor         = ConferidoPorDR.fill(dr);
            // The returned entity holds the movement's own columns from fill plus every related
            // object built above, all taken from one reader row.
            return i;
        }
    }
}
