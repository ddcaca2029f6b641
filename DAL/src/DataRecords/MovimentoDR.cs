/*
 * Builds SQL column lists, join clauses, filter parameters and ordering for the Movimento table
 * and the tables joined to it, and turns SqlDataReader rows back into Movimento, Movimento_Produto
 * and report objects. Each query shape has a select or join builder, a buildIndex method and a
 * fill method. The buildIndex method resolves column ordinals once per reader and stores them in
 * int fields of this object and of its child DR objects. The fill method then reads each row by
 * those ordinals, so the matching buildIndex must run on a reader before its fill. The Needs flags
 * and the child DR objects are state shared by every shape, so one instance should serve one query
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace DAL.DataRecords
{
    /// <summary>
    /// Column members such as Data, Sequencia or Total_Final work as both names and slots. A lambda
    /// such as () =&gt; Data hands the member itself, not its value, to SqlField, SqlFunction or
    /// SqlJoin. The int that SqlFunction.getIndex returns is then written back into that same
    /// member, and fill methods read the row through it.
    /// </summary>
    public class MovimentoDR : DALCore.DataRecords.MovimentoCoreDR
    {
        /// <summary>
        /// Lives as long as this instance. It is used only by the pedidos em espera and delivery
        /// gourmet shapes, whose buildIndex and fill calls go through its own join methods.
        /// </summary>
        public DeliveryDR DeliveryDR = new DeliveryDR();
        public bool NeedsCliFor = false;
        /// <summary>
        /// Each flag from NeedsOperacao to NeedsConferidoPor adds one joined table to the search
        /// shape, and NeedsMesa adds two. allFieldsForJoinSearch, joinForSearch,
        /// buildIndexJoinSearch and fillJoinSearch all read these flags. Set them before building
        /// the SQL and keep them unchanged until the reader is done. Otherwise index and fill will
        /// look for columns the query never selected.
        /// </summary>
        public bool NeedsOperacao = false;
        public bool NeedsCaixa = false;
        public bool NeedsFilial = false;
        public bool NeedsMesa = false;
        public bool NeedsVendedor = false;
        public bool NeedsOperador = false;
        public bool NeedsTicketImpressaoPor = false;
        public bool NeedsConferidoPor = false;
        /// <summary>
        /// A private MesaDR used only as a name source in buildIndexResumoModoConsumoByCaixaMov.
        /// The ordinal it finds is stored in Mesa__Ide, so the ordinals held by
        /// Movimento_MesaDR.MesaDR are left as they are.
        /// </summary>
        private MesaDR mesaDr = new MesaDR();

        /// <summary>
        /// No initializer, so it is null until assigned. buildIndexJoinProdutos and
        /// buildIndexJoinCfopConfig assign a fresh instance. Every other method that reaches into
        /// it needs a caller to have set it first.
        /// </summary>
        public Movimento_ProdutoDR Movimento_ProdutoDR;
        /// <summary>
        /// These five ints hold reader ordinals, not counts or amounts. For example,
        /// buildIndexResumoVendedorByCaixaMov stores the ordinal of the Movimento_Produto
        /// Valor_Final column in ValorTotalVenda. fillResumoVendedorByCaixaMov then reads that
        /// column as a decimal into the Movimento property of the same name.
        /// </summary>
        public int ProdutosContados;
        public int UnidadesContadas;
        public int ValorTotalVenda;
        public int ValorTotalComissao;
        public int Mesa__Ide;

        // Aliases Custom
        private const string aliasCxMov = "CxMov";
        /// <summary>
        /// Each alias gives a second copy of a table its own name in the complete shape: the Caixa
        /// of the movement, the two Cidades joins, the Vendedor_Obrigatorio and the Vendedor with
        /// its CaixaPadrao. The same alias must go to the join, to allFields and to buildIndex, or
        /// their columns collide with the unaliased copies.
        /// </summary>
        private const string aliasCidFilial = "CidFilial";
        private const string aliasCidCliente = "CidCliente";
        private const string aliasVndObr = "VndObr";
        private const string aliasCxVndMov = "CxVndMov";
        /// <summary>
        /// Aliases for the fiscal document tables. They are public constants, so callers writing
        /// their own filters can refer to the same names the joins here produce.
        /// </summary>
        public const string aliasNFe = "NFe";
        public const string aliasNFCe = "NFCe";
        public const string aliasMDFe = "MDFe";
        public const string aliasCFe = "CFe";
        public const string aliasNFSe = "NFSe";
        /// <summary>
        /// Unlike the neighbouring constants, these are instance fields. Their current value is
        /// read each time selectForMovimentoComplete, joinForMovimentoComplete or buildIndexJoin
        /// runs, so changing one on an instance changes all three together.
        /// </summary>
        public string aliasCliComissao1 = "CliComissao1";
        public string aliasCliComissao2 = "CliComissao2";
        /// <summary>
        /// Used here only by buildIndexJoinContagemEstoque. The caller's query must join its
        /// Vendedor and Funcionario_Efetivacao_Estoque tables under these same names.
        /// </summary>
        public const string aliasAbertoPor = "AbertoPor";
        public const string aliasEfetivadoPor = "EfetivadoPor";
        public const string aliasOperador = "Operador";
        public const string aliasVndMov = "VndMov";
        public const string aliasTicketImpressao = "TicketImpressoPor";
        public const string aliasConferidoPor = "ConferidoPor";

        /// <summary>
        /// Checks seven of the flags. NeedsCliFor and NeedsConferidoPor are not among them, so an
        /// instance with only NeedsConferidoPor set returns false.
        /// </summary>
        public bool needsAny()
        {
            return NeedsOperacao || NeedsCaixa || NeedsFilial || NeedsMesa || NeedsVendedor || NeedsOperador || NeedsTicketImpressaoPor;
        }

        /// <summary>
        /// Resolves ordinals for the movement and for every table that selectForMovimentoComplete
        /// lists, including both commission clients and ConferidoPor. Each call passes the alias
        /// used in the select, so each ordinal comes from the copy of the table it belongs to.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            OperacaoDR.buildIndex(dr);
            CaixaDR.buildIndex(dr, aliasCxMov);
            FilialDR.buildIndex(dr);
            FilialDR.CidadesDR.buildIndex(dr, aliasCidFilial);
            Cli_ForDR.buildIndex(dr);
            Cli_ForDR.CidadesDR.buildIndex(dr, aliasCidCliente);
            Cli_ForDR.Tabela_ObrigatoriaDR.buildIndex(dr);
            Cli_ForDR.PaisDR.buildIndex(dr);
            Cli_ForDR.Vendedor_ObrigatorioDR.buildIndex(dr, aliasVndObr);
            ClienteComissionado1DR.buildIndex(dr, aliasCliComissao1);
            ClienteComissionado2DR.buildIndex(dr, aliasCliComissao2);
            VendedorDR.buildIndex(dr, aliasVndMov);
            VendedorDR.CaixaPadraoDR.buildIndex(dr, aliasCxVndMov);
            NFeDR.buildIndex(dr, aliasNFe);
            NFCeDR.buildIndex(dr, aliasNFCe);
            MDFeDR.buildIndex(dr, aliasMDFe);
            CFeDR.buildIndex(dr, aliasCFe);
            NFSeDR.buildIndex(dr, aliasNFSe);
            ConferidoPorDR.buildIndex(dr, aliasConferidoPor);
        }

        /// <summary>
        /// Pairs with joinCliente, buildIndexJoinCliente and fillJoinCliente: the movement columns
        /// followed by the Cli_For columns.
        /// </summary>
        public string selectJoinCliente()
        {
            return allFields() + ", " + Cli_ForDR.allFields();
        }

        /// <summary>
        /// Uses an INNER JOIN, so movements whose Cli_For__Ide has no Cli_For row are left out of
        /// the result. The ?? "" returns an empty string when SqlJoin.join gives null.
        /// </summary>
        public string joinCliente()
        {
            return SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, Cli_ForDR.TABLE_ALIAS, () => Cli_For__Ide, () => Cli_ForDR.Ide, TABLE_ALIAS) ?? "";
        }

        /// <summary>
        /// Indexes only the two tables selectJoinCliente lists: the movement and Cli_For.
        /// </summary>
        public void buildIndexJoinCliente(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
        }

        /// <summary>
        /// Fills the movement from its own columns, then attaches a Cli_For built from the joined
        /// columns of the same row.
        /// </summary>
        public Movimento fillJoinCliente(SqlDataReader dr)
        {
            var item = fill(dr);
            item.Cli_For = Cli_ForDR.fill(dr);

            return item;
        }
        /// <summary>
        /// Builds one report row per reader row. Item-level values such as CFOP, CST, CSOSN, Tipo
        /// and Valor_Final come from Movimento_ProdutoDR ordinals, and the NFe and Filial values
        /// come from their DR ordinals. It needs buildIndexRelatorioVendasPorCfop to have run on
        /// this reader, and Movimento_ProdutoDR must be non-null.
        /// </summary>
        public Rel_Vendas_PorCFOP fillRelatorioVendasPorCfop(SqlDataReader dr)
        {
            var rel_Venda_PorCFOP = new Rel_Vendas_PorCFOP();
            rel_Venda_PorCFOP.CFOP = dr.toInt(Movimento_ProdutoDR.CFOP);
            rel_Venda_PorCFOP.IcmsCst = dr.toString(Movimento_ProdutoDR.ICMS_CST);
            rel_Venda_PorCFOP.Csosn = dr.toString(Movimento_ProdutoDR.CSOSN);
            rel_Venda_PorCFOP.Movimento_Ide = dr.toGuid(Movimento_ProdutoDR.Movimento__Ide);
            rel_Venda_PorCFOP.Data = dr.toDateTime(Data);
            rel_Venda_PorCFOP.Data_Emissao = dr.toDateTime(NFeDR.Data_Emissao);
            rel_Venda_PorCFOP.Data_Autorizacao = dr.toDateTime(NFeDR.Data_Autorizacao);
            rel_Venda_PorCFOP.Seq = dr.toInt(Sequencia);
            rel_Venda_PorCFOP.Chave_Acesso = dr.toString(NFeDR.Chave_Acesso);
            rel_Venda_PorCFOP.Numero_Nota = dr.toInt(NFeDR.Numero_Nota);
            rel_Venda_PorCFOP.Protocolo_Autorizacao = dr.toString(NFeDR.Protocolo_Autorizacao);
            rel_Venda_PorCFOP.Filial.Codigo = dr.toInt(Filial__Codigo);
            rel_Venda_PorCFOP.MovTipo = dr.toString(Movimento_ProdutoDR.Tipo);
            rel_Venda_PorCFOP.NFeModelo = dr.toInt(NFeDR.Modelo);
            rel_Venda_PorCFOP.NFeCancelado = dr.toBool(NFeDR.Cancelado);
            rel_Venda_PorCFOP.NFeInutilizada = dr.toBool(NFeDR.Inutilizada);
            rel_Venda_PorCFOP.NFeCodigo_Status = dr.toInt(NFeDR.Codigo_Status);
            rel_Venda_PorCFOP.NFeTipo_Emissao = dr.toInt(NFeDR.Tipo_Emissao);
            rel_Venda_PorCFOP.Valor = dr.toDecimal(Movimento_ProdutoDR.Valor_Final);
            rel_Venda_PorCFOP.Filial.RegimeTributario = dr.toInt(FilialDR.RegimeTributario);

            return rel_Venda_PorCFOP;
        }

        /// <summary>
        /// Overwrites ordinal fields in place on this object, Movimento_ProdutoDR, NFeDR and
        /// FilialDR. After this call those child fields hold this report's ordinals, and any later
        /// buildIndex on the same instance replaces them. It dereferences Movimento_ProdutoDR, so
        /// that field must be assigned beforehand.
        /// </summary>
        public void buildIndexRelatorioVendasPorCfop(SqlDataReader dr, string alias = null)
        {
            Movimento_ProdutoDR.CFOP = SqlFunction.getIndex(() => Movimento_ProdutoDR.CFOP, dr, alias);
            Movimento_ProdutoDR.ICMS_CST = SqlFunction.getIndex(() => Movimento_ProdutoDR.ICMS_CST, dr, alias);
            Movimento_ProdutoDR.CSOSN = SqlFunction.getIndex(() => Movimento_ProdutoDR.CSOSN, dr, alias);
            Movimento_ProdutoDR.Movimento__Ide = SqlFunction.getIndex(() => Movimento_ProdutoDR.Movimento__Ide, dr, alias);
            Movimento_ProdutoDR.Tipo = SqlFunction.getIndex(() => Movimento_ProdutoDR.Tipo, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            NFeDR.Data_Emissao = SqlFunction.getIndex(() => NFeDR.Data_Emissao, dr, alias);
            NFeDR.Data_Autorizacao = SqlFunction.getIndex(() => NFeDR.Data_Autorizacao, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            NFeDR.Chave_Acesso = SqlFunction.getIndex(() => NFeDR.Chave_Acesso, dr, alias);
            NFeDR.Numero_Nota = SqlFunction.getIndex(() => NFeDR.Numero_Nota, dr, alias);
            NFeDR.Protocolo_Autorizacao = SqlFunction.getIndex(() => NFeDR.Protocolo_Autorizacao, dr, alias);
            // The branch code ordinal is found by the transaction's Filial__Codigo column and
            // stored in Filial__Codigo, which the fill method reads.
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            NFeDR.Modelo = SqlFunction.getIndex(() => NFeDR.Modelo, dr, alias);
            NFeDR.Cancelado = SqlFunction.getIndex(() => NFeDR.Cancelado, dr, alias);
            NFeDR.Inutilizada = SqlFunction.getIndex(() => NFeDR.Inutilizada, dr, alias);
            NFeDR.Codigo_Status = SqlFunction.getIndex(() => NFeDR.Codigo_Status, dr, alias);
            NFeDR.Tipo_Emissao = SqlFunction.getIndex(() => NFeDR.Tipo_Emissao, dr, alias);
            Movimento_ProdutoDR.Valor_Final = SqlFunction.getIndex(() => Movimento_ProdutoDR.Valor_Final, dr, alias);
            FilialDR.RegimeTributario = SqlFunction.getIndex(() => FilialDR.RegimeTributario, dr, alias);
        }

        /// <summary>
        /// Applies the one alias to every field, whichever DR it belongs to. Valor_Final is not in
        /// this list, so the caller's query must add a column that getIndex can find for it, or its
        /// ordinal lookup in buildIndexRelatorioVendasPorCfop has nothing to match.
        /// </summary>
        public string allFieldsTableAndFieldRelVendasPorCfop(string alias = null)
        {
            return @"
                " + SqlField.tableAndField(() => Movimento_ProdutoDR.CFOP, alias) + @",
                " + SqlField.tableAndField(() => Movimento_ProdutoDR.ICMS_CST, alias) + @",
                " + SqlField.tableAndField(() => Movimento_ProdutoDR.CSOSN, alias) + @",
                " + SqlField.tableAndField(() => Movimento_ProdutoDR.Movimento__Ide, alias) + @",
                " + SqlField.tableAndField(() => Movimento_ProdutoDR.Tipo, alias) + @",
                " + SqlField.tableAndField(() => Data, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Data_Emissao, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Data_Autorizacao, alias) + @",
                " + SqlField.tableAndField(() => Sequencia, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Chave_Acesso, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Numero_Nota, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Protocolo_Autorizacao, alias) + @",
                " + SqlField.tableAndField(() => Filial__Codigo, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Modelo, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Cancelado, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Inutilizada, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Codigo_Status, alias) + @",
                " + SqlField.tableAndField(() => NFeDR.Tipo_Emissao, alias) + @",
                " + SqlField.tableAndField(() => FilialDR.RegimeTributario, alias) + @"
                ";
        }

        /// <summary>
        /// NFeDR is indexed without an alias. The query behind this shape must therefore select NFe
        /// columns under their plain names, unlike the search and complete shapes, which use
        /// aliasNFe.
        /// </summary>
        public void buildIndexJoinNF(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            NFeDR.buildIndex(dr);
        }
        /// <summary>
        /// Resolves only the movement and NFe columns that fillJoinRelatNF reads. Both methods use
        /// the same alias argument, so the query may prefix them all alike.
        /// </summary>
        public void buildIndexJoinRelatNF(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Total_Final = SqlFunction.getIndex(() => Total_Final, dr, alias);
            NFeDR.Data_Emissao = SqlFunction.getIndex(() => NFeDR.Data_Emissao, dr, alias);
            NFeDR.Data_Autorizacao = SqlFunction.getIndex(() => NFeDR.Data_Autorizacao, dr, alias);
            NFeDR.Chave_Acesso = SqlFunction.getIndex(() => NFeDR.Chave_Acesso, dr, alias);
            NFeDR.Protocolo_Autorizacao = SqlFunction.getIndex(() => NFeDR.Protocolo_Autorizacao, dr, alias);
            NFeDR.Numero_Nota = SqlFunction.getIndex(() => NFeDR.Numero_Nota, dr, alias);
            NFeDR.Serie = SqlFunction.getIndex(() => NFeDR.Serie, dr, alias);
            NFeDR.Cancelado = SqlFunction.getIndex(() => NFeDR.Cancelado, dr, alias);
            NFeDR.Inutilizada = SqlFunction.getIndex(() => NFeDR.Inutilizada, dr, alias);
            NFeDR.Encerrado = SqlFunction.getIndex(() => NFeDR.Encerrado, dr, alias);
            NFeDR.Codigo_Status = SqlFunction.getIndex(() => NFeDR.Codigo_Status, dr, alias);
            NFeDR.Tipo_Emissao = SqlFunction.getIndex(() => NFeDR.Tipo_Emissao, dr, alias);
            NFeDR.Modelo = SqlFunction.getIndex(() => NFeDR.Modelo, dr, alias);
            NFeDR.XML_Documento = SqlFunction.getIndex(() => NFeDR.XML_Documento, dr, alias);
            NFeDR.XML_Autorizacao = SqlFunction.getIndex(() => NFeDR.XML_Autorizacao, dr, alias);
            NFeDR.XML_Canc = SqlFunction.getIndex(() => NFeDR.XML_Canc, dr, alias);
            NFeDR.XML_Retorno_Canc = SqlFunction.getIndex(() => NFeDR.XML_Retorno_Canc, dr, alias);
        }

        /// <summary>
        /// Fills the movement, then replaces its NFe with one built from the joined NFe columns of
        /// the same row.
        /// </summary>
        public Movimento fillJoinNF(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.NFe = NFeDR.fill(dr);
            return movimento;
        }
        /// <summary>
        /// Starts from a new Movimento instead of fill. Every property outside the listed columns
        /// keeps whatever the Movimento constructor gives it. The NFe values are written into
        /// movimento.NFe.
        /// </summary>
        public Movimento fillJoinRelatNF(SqlDataReader dr)
        {
            var movimento = new Movimento();
            movimento.Ide = dr.toGuid(Ide);
            movimento.Data = dr.toDateTime(Data);
            movimento.Sequencia = dr.toInt(Sequencia);
            movimento.Total_Final = dr.toDecimal(Total_Final);
            movimento.NFe.Data_Emissao = dr.toDateTime(NFeDR.Data_Emissao);
            movimento.NFe.Data_Autorizacao = dr.toDateTime(NFeDR.Data_Autorizacao);
            movimento.NFe.Chave_Acesso = dr.toString(NFeDR.Chave_Acesso);
            movimento.NFe.Protocolo_Autorizacao = dr.toString(NFeDR.Protocolo_Autorizacao);
            movimento.NFe.Numero_Nota = dr.toInt(NFeDR.Numero_Nota);
            movimento.NFe.Serie = dr.toInt(NFeDR.Serie);
            movimento.NFe.Cancelado = dr.toBool(NFeDR.Cancelado);
            movimento.NFe.Inutilizada = dr.toBool(NFeDR.Inutilizada);
            movimento.NFe.Encerrado = dr.toBool(NFeDR.Encerrado);
            movimento.NFe.Codigo_Status = dr.toInt(NFeDR.Codigo_Status);
            movimento.NFe.Tipo_Emissao = dr.toInt(NFeDR.Tipo_Emissao);
            movimento.NFe.Modelo = dr.toInt(NFeDR.Modelo);
            movimento.NFe.XML_Documento = dr.toString(NFeDR.XML_Documento);
            movimento.NFe.XML_Autorizacao = dr.toString(NFeDR.XML_Autorizacao);
            movimento.NFe.XML_Canc = dr.toString(NFeDR.XML_Canc);
            movimento.NFe.XML_Retorno_Canc = dr.toString(NFeDR.XML_Retorno_Canc);

            return movimento;
        }
        /// <summary>
        /// Pairs with joinForSearchWithNFe. The order is movement, Cli_For, the Cli_For Cidades
        /// row, then NFe, and buildIndexJoinForSearchWithNFe indexes the same tables.
        /// </summary>
        public string allFieldsForSearchWithNFe()
        {
            return allFields() + ", " + Cli_ForDR.allFields() + ", " + Cli_ForDR.CidadesDR.allFields() + ", " + NFeDR.allFields();
        }

        /// <summary>
        /// Cli_For and NFe are INNER joins, so only movements with both rows appear. Cidades is a
        /// LEFT join on the two-column key UF plus Cidade, so a client with no matching city still
        /// keeps its movement.
        /// </summary>
        public string joinForSearchWithNFe()
        {
            return @"" + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, Cli_ForDR.TABLE_ALIAS, () => Cli_For__Ide, () => Cli_ForDR.Ide, TABLE_ALIAS) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, NFeDR.TABLE_ALIAS, () => NFeDR.Ide, () => NFe_Identificador) + @"
                        " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.CidadesDR.TABLE_ALIAS, new List<Expression<Func<int>>> { () => Cli_ForDR.UF, () => Cli_ForDR.Cidade }, new List<Expression<Func<int>>> { () => Cli_ForDR.CidadesDR.UF, () => Cli_ForDR.CidadesDR.Cidade }) + @"
                        ";
        }

        /// <summary>
        /// The Cidades and NFe tables are indexed without aliases, matching the unaliased joins in
        /// joinForSearchWithNFe.
        /// </summary>
        public void buildIndexJoinForSearchWithNFe(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            Cli_ForDR.buildIndex(dr);
            Cli_ForDR.CidadesDR.buildIndex(dr);
            NFeDR.buildIndex(dr);
        }

        /// <summary>
        /// The city is attached to the Cli_For object after that object is created, so the order of
        /// these two lines matters.
        /// </summary>
        public Movimento fillJoinForSearchWithNFe(SqlDataReader dr)
        {
            var item = fill(dr);
            item.Cli_For = Cli_ForDR.fill(dr);
            item.Cli_For.Cidades = Cli_ForDR.CidadesDR.fill(dr);
            item.NFe = NFeDR.fill(dr);
            // Every row here comes through the INNER JOIN on NFe, so the movement is marked with
            // the NFe model without checking the row.
            item.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

            return item;
        }
        /// <summary>
        /// Lists the movement, Movimento_OS, Cli_For, OS_Situacao and OS_Tipo columns.
        /// buildIndexJoinHistoricoOS and fillJoinHistoricoOS follow the same tables.
        /// </summary>
        public string allFieldsForHistoricoOS()
        {
            return allFields() + @", 
                                                       " + Movimento_OSDR.allFields() + @", 
                                                       " + Cli_ForDR.allFields() + @", 
                                                       " + Movimento_OSDR.OS_SituacaoDR.allFields() + @", 
                                                       " + Movimento_OSDR.OS_TipoDR.allFields();
        }
        /// <summary>
        /// Movimento_OS is assigned first, because its OS_Situacao and OS_Tipo are set on that
        /// object afterwards.
        /// </summary>
        public Movimento fillJoinHistoricoOS(SqlDataReader dr)
        {
            var item = fill(dr);
            item.Movimento_OS = Movimento_OSDR.fill(dr);
            item.Cli_For = Cli_ForDR.fill(dr);
            item.Movimento_OS.OS_Situacao = Movimento_OSDR.OS_SituacaoDR.fill(dr);
            item.Movimento_OS.OS_Tipo = Movimento_OSDR.OS_TipoDR.fill(dr);

            return item;
        }

        public void buildIndexJoinHistoricoOS(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            Movimento_OSDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
            Movimento_OSDR.OS_SituacaoDR.buildIndex(dr);
            Movimento_OSDR.OS_TipoDR.buildIndex(dr);
        }

        /// <summary>
        /// All four joins are INNER, so a movement is returned only when it has an OS, a Cli_For,
        /// an OS situation and an OS type.
        /// </summary>
        public string joinForHistoricoOS()
        {
            return SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, Movimento_OSDR.TABLE_ALIAS, () => Movimento_OS__Ide, () => Movimento_OSDR.Ide, TABLE_ALIAS) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, Cli_ForDR.TABLE_ALIAS, () => Cli_For__Ide, () => Cli_ForDR.Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, Movimento_OSDR.OS_SituacaoDR.TABLE_ALIAS, () => Movimento_OSDR.OS_Situacao__Ide, () => Movimento_OSDR.OS_SituacaoDR.Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, Movimento_OSDR.OS_TipoDR.TABLE_ALIAS, () => Movimento_OSDR.OS_Tipo__Ide, () => Movimento_OSDR.OS_TipoDR.Ide);
        }
        /// <summary>
        /// The fixed part always selects the OS, Cli_For, situation, type and the four fiscal
        /// documents under their aliases. Each set Needs flag then appends its columns. For
        /// example, with only NeedsMesa and NeedsVendedor true, the Movimento_Mesa, Mesa and
        /// Vendedor lists are appended in that order.
        /// </summary>
        public string allFieldsForJoinSearch()
        {
            var select = allFields() +
                                                  @", 
                      " + Movimento_OSDR.allFields() +
                                                  @", 
                      " + Cli_ForDR.allFields() +
                                                  @", 
                      " + Movimento_OSDR.OS_SituacaoDR.allFields() +
                                                  @", 
                      " + Movimento_OSDR.OS_TipoDR.allFields() +
                                                  @", 
                      " + NFeDR.allFields(aliasNFe) +
                                                  @", 
                      " + NFCeDR.allFields(aliasNFCe) +
                                                  @", 
                      " + CFeDR.allFields(aliasCFe) +
                                                  @",
                      " + NFSeDR.allFields(aliasNFSe) +
                                                  @"
                      ";

            if (NeedsOperacao)
                select += ", " + OperacaoDR.allFields();
            if (NeedsCaixa)
                select += ", " + CaixaDR.allFields();
            if (NeedsFilial)
                select += ", " + FilialDR.allFields();
            // Mesa columns come from Movimento_MesaDR.MesaDR, the same object buildIndexJoinSearch
            // and fillJoinSearch use for this table.
            if (NeedsMesa)
                select += ", " + Movimento_MesaDR.allFields() + @",
                               " + Movimento_MesaDR.MesaDR.allFields();
            if (NeedsVendedor)
                select += ", " + VendedorDR.allFields();
            if (NeedsOperador)
                select += ", " + OperadorDR.allFields(aliasOperador);
            if (NeedsTicketImpressaoPor)
                select += ", " + TicketImpressaoPorDR.allFields(aliasTicketImpressao);
            if (NeedsConferidoPor)
                select += ", " + ConferidoPorDR.allFields(aliasConferidoPor);

            return select;
        }
        /// <summary>
        /// The fixed fills mirror the fixed columns of allFieldsForJoinSearch. The flag-guarded
        /// ones run only when the same flag added those columns. Parent objects such as
        /// Movimento_OS and Movimento_Mesa are assigned before their children are set on them.
        /// </summary>
        public Movimento fillJoinSearch(SqlDataReader dr)
        {
            var item = fill(dr);
            item.Movimento_OS = Movimento_OSDR.fill(dr);
            item.Cli_For = Cli_ForDR.fill(dr);
            item.Movimento_OS.OS_Situacao = Movimento_OSDR.OS_SituacaoDR.fill(dr);
            item.Movimento_OS.OS_Tipo = Movimento_OSDR.OS_TipoDR.fill(dr);
            item.NFe = NFeDR.fill(dr);
            item.NFCe = NFCeDR.fill(dr);
            item.CFe = CFeDR.fill(dr);
            item.NFSe = NFSeDR.fill(dr);
            if (NeedsOperacao)
                item.Operacao = OperacaoDR.fill(dr);
            if (NeedsCaixa)
                item.Caixa = CaixaDR.fill(dr);
            if (NeedsFilial)
                item.Filial = FilialDR.fill(dr);
            if (NeedsMesa)
            {
                item.Movimento_Mesa = Movimento_MesaDR.fill(dr);
                item.Movimento_Mesa.Mesa = Movimento_MesaDR.MesaDR.fill(dr);
            }
            if (NeedsVendedor)
                item.Vendedor = VendedorDR.fill(dr);
            if (NeedsOperador)
                item.Operador = OperadorDR.fill(dr);
            if (NeedsTicketImpressaoPor)
                item.TicketImpressoPor = TicketImpressaoPorDR.fill(dr);
            if (NeedsConferidoPor)
                item.ConferidoPor = ConferidoPorDR.fill(dr);

            return item;
        }

        /// <summary>
        /// The fiscal document tables are indexed under the same aliases joinForSearch gives them.
        /// The flag-guarded tables repeat the checks of allFieldsForJoinSearch, so each index
        /// lookup has a selected column to find.
        /// </summary>
        public void buildIndexJoinSearch(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            Movimento_OSDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
            Movimento_OSDR.OS_SituacaoDR.buildIndex(dr);
            Movimento_OSDR.OS_TipoDR.buildIndex(dr);
            NFeDR.buildIndex(dr, aliasNFe);
            NFCeDR.buildIndex(dr, aliasNFCe);
            CFeDR.buildIndex(dr, aliasCFe);
            NFSeDR.buildIndex(dr, aliasNFSe);
            if (NeedsOperacao)
                OperacaoDR.buildIndex(dr);
            if (NeedsCaixa)
                CaixaDR.buildIndex(dr);
            if (NeedsFilial)
                FilialDR.buildIndex(dr);
            if (NeedsMesa)
            {
                Movimento_MesaDR.buildIndex(dr);
                Movimento_MesaDR.MesaDR.buildIndex(dr);
            }
            if (NeedsVendedor)
                VendedorDR.buildIndex(dr);
            if (NeedsOperador)
                OperadorDR.buildIndex(dr, aliasOperador);
            if (NeedsTicketImpressaoPor)
                TicketImpressaoPorDR.buildIndex(dr, aliasTicketImpressao);
            if (NeedsConferidoPor)
                ConferidoPorDR.buildIndex(dr, aliasConferidoPor);
        }

        /// <summary>
        /// Only the Movimento_OS join depends on tratamento. With SEM_TRATAMENTO it is a LEFT JOIN,
        /// so movements without an OS are kept with null OS columns. With any other value it is an
        /// INNER JOIN, so they are dropped. Cli_For is always an INNER JOIN.
        /// </summary>
        public string joinForSearch(Movimento.TIPO_TRATAMENTO_MOVIMENTO tratamento)
        {
            var tipoJoinWithCliFor = tratamento.Equals(Movimento.TIPO_TRATAMENTO_MOVIMENTO.SEM_TRATAMENTO) ? SqlJoin.TIPO_JOIN.LEFT_JOIN : SqlJoin.TIPO_JOIN.INNER_JOIN;

            var joins = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, Cli_ForDR.TABLE_ALIAS, () => Cli_For__Ide, () => Cli_ForDR.Ide, TABLE_ALIAS) + @"
                             " + SqlJoin.join(tipoJoinWithCliFor, Movimento_OSDR.TABLE_ALIAS, () => Movimento_OS__Ide, () => Movimento_OSDR.Ide) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Movimento_OSDR.OS_SituacaoDR.TABLE_ALIAS, () => Movimento_OSDR.OS_Situacao__Ide, () => Movimento_OSDR.OS_SituacaoDR.Ide) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Movimento_OSDR.OS_TipoDR.TABLE_ALIAS, () => Movimento_OSDR.OS_Tipo__Ide, () => Movimento_OSDR.OS_TipoDR.Ide) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFeDR.TABLE_ALIAS, () => NFe_Identificador, () => NFeDR.Ide, "", null, aliasNFe) + @" 
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFCeDR.TABLE_ALIAS, () => NFCe_Identificador, () => NFCeDR.Ide, "", null, aliasNFCe) + @"  
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CFeDR.TABLE_ALIAS, () => CFeIdentificador, () => CFeDR.Ide, "", null, aliasCFe) + @"
                             " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFSeDR.TABLE_ALIAS, () => NFSeIdentificador, () => NFSeDR.Ide, "", null, aliasNFSe) + @"
                            ";

            // Flag-driven joins are all LEFT joins, so turning on a flag adds columns but never
            // removes movements from the result.
            if (NeedsOperacao)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, OperacaoDR.TABLE_ALIAS, () => Operacao__Codigo, () => OperacaoDR.Codigo);
            if (NeedsCaixa)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CaixaDR.TABLE_ALIAS, () => Caixa__Codigo, () => CaixaDR.Codigo);
            if (NeedsFilial)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, FilialDR.TABLE_ALIAS, () => Filial__Codigo, () => FilialDR.Codigo);
            // The Mesa join reaches through Movimento_Mesa, so both are added together; Mesa alone
            // could not be joined.
            if (NeedsMesa)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Movimento_MesaDR.TABLE_ALIAS, () => Movimento_Mesa__Ide, () => Movimento_MesaDR.Ide) + @"
                           " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => Movimento_MesaDR.Mesa__Ide, () => Movimento_MesaDR.MesaDR.Ide);
            if (NeedsVendedor)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, VendedorDR.TABLE_ALIAS, () => Vendedor__Ide, () => VendedorDR.Ide);
            if (NeedsOperador)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, OperadorDR.TABLE_ALIAS, () => Operador__Codigo, () => OperadorDR.Codigo, "", null, aliasOperador);
            if (NeedsTicketImpressaoPor)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, TicketImpressaoPorDR.TABLE_ALIAS, () => TicketImpressoPor__Ide, () => TicketImpressaoPorDR.Ide, "", null, aliasTicketImpressao);
            if (NeedsConferidoPor)
                joins += SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, ConferidoPorDR.TABLE_ALIAS, () => ConferidoPor__Ide, () => ConferidoPorDR.Ide, "", null, aliasConferidoPor);

            return joins;
        }
        /// <summary>
        /// The header half of the add-item shape. The reader row carries both header and item
        /// columns, which fillItemJoinAddItemDroid reads from the same rows.
        /// </summary>
        public Movimento fillCabecalhoJoinAddItemDroid(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.Operacao = OperacaoDR.fill(dr);
            movimento.Cli_For = Cli_ForDR.fill(dr);
            movimento.ClienteComissionado1 = ClienteComissionado1DR.fill(dr);
            movimento.ClienteComissionado2 = ClienteComissionado2DR.fill(dr);
            movimento.Movimento_Mesa = Movimento_MesaDR.fill(dr);
            // Mesa is set on the Movimento_Mesa object just filled, so it must come after the line
            // above.
            movimento.Movimento_Mesa.Mesa = Movimento_MesaDR.MesaDR.fill(dr);


            return movimento;
        }

        /// <summary>
        /// Builds the item from Movimento_ProdutoDR and its Vendedor, Produto and ClasseImposto
        /// children. Produto is assigned before its ClasseImposto is set on it.
        /// </summary>
        public Movimento_Produto fillItemJoinAddItemDroid(SqlDataReader dr)
        {
            var movimentoProduto = Movimento_ProdutoDR.fill(dr);
            movimentoProduto.Vendedor = Movimento_ProdutoDR.VendedorDR.fill(dr);
            movimentoProduto.Produto = Movimento_ProdutoDR.ProdutoDR.fill(dr);
            movimentoProduto.Produto.ClasseImposto = Movimento_ProdutoDR.ProdutoDR.ClasseImpostoDR.fill(dr);

            return movimentoProduto;
        }

        /// <summary>
        /// Indexes header and item tables from one reader, so both add-item fill methods can read
        /// the same rows. The commission clients use the same aliases as the complete shape.
        /// </summary>
        public void buildIndexJoinAddItemDroid(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            OperacaoDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
            ClienteComissionado1DR.buildIndex(dr, aliasCliComissao1);
            ClienteComissionado2DR.buildIndex(dr, aliasCliComissao2);
            Movimento_MesaDR.buildIndex(dr);
            Movimento_MesaDR.MesaDR.buildIndex(dr);
            Movimento_ProdutoDR.buildIndex(dr);
            Movimento_ProdutoDR.ProdutoDR.buildIndex(dr);
            Movimento_ProdutoDR.VendedorDR.buildIndex(dr);
            Movimento_ProdutoDR.ProdutoDR.ClasseImpostoDR.buildIndex(dr);
        }

        /// <summary>
        /// Indexes the movement, Veiculo and MDFe columns, which fillJoinListMDFe reads in the same
        /// order.
        /// </summary>
        public void buildIndexListMDFe(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            VeiculoDR.buildIndex(dr);
            MDFeDR.buildIndex(dr);
        }

        public Movimento fillJoinListMDFe(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.Veiculo = VeiculoDR.fill(dr);
            movimento.MDFe = MDFeDR.fill(dr);

            return movimento;
        }

        public void buildIndexListContigencia(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            NFeDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
            NFCeDR.buildIndex(dr);
        }

        /// <summary>
        /// Reads the NFCe and Cli_For columns and marks the movement with the NFCe model.
        /// </summary>
        public Movimento fillJoinListContigencia(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;
            movimento.NFCe = NFCeDR.fill(dr);
            movimento.Cli_For = Cli_ForDR.fill(dr);

            return movimento;
        }

        /// <summary>
        /// Names the same nine columns as selectForSearchContagem, prefixed with the alias. The
        /// caller's query must produce any other selected column, such as the counted values,
        /// through an aggregate.
        /// </summary>
        public string groupByForSearchContagem(string alias = null)
        {
            return @"
                " + SqlField.tableAndField(() => Ide, alias) + @",
                " + SqlField.tableAndField(() => Filial__Codigo, alias) + @",
                " + SqlField.tableAndField(() => Sequencia, alias) + @",
                " + SqlField.tableAndField(() => Data, alias) + @",
                " + SqlField.tableAndField(() => Efetivado, alias) + @",
                " + SqlField.tableAndField(() => Desefetivado, alias) + @",
                " + SqlField.tableAndField(() => Data_Alteracao, alias) + @",
                " + SqlField.tableAndField(() => VendedorDR.Apelido, alias) + @",
                " + SqlField.tableAndField(() => Observacao, alias) + @"
                ";
        }

        /// <summary>
        /// The same nine columns as the group-by list, without an alias prefix.
        /// </summary>
        public string selectForSearchContagem()
        {
            return @"
                " + SqlField.get(() => Ide) + @",
                " + SqlField.get(() => Filial__Codigo) + @",
                " + SqlField.get(() => Sequencia) + @",
                " + SqlField.get(() => Data) + @",
                " + SqlField.get(() => Efetivado) + @",
                " + SqlField.get(() => Desefetivado) + @",
                " + SqlField.get(() => Data_Alteracao) + @",
                " + SqlField.get(() => VendedorDR.Apelido) + @",
                " + SqlField.get(() => Observacao) + @"
                ";
        }
        /// <summary>
        /// Besides the grouped columns, it looks up two item-level columns by the
        /// Movimento_ProdutoDR member names. Their ordinals are stored in ProdutosContados and
        /// UnidadesContadas, so the query must expose its counted values under those column names.
        /// Movimento_ProdutoDR must be non-null here.
        /// </summary>
        public void buildIndexContagens(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Efetivado = SqlFunction.getIndex(() => Efetivado, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => Desefetivado, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            VendedorDR.Apelido = SqlFunction.getIndex(() => VendedorDR.Apelido, dr, alias);
            Observacao = SqlFunction.getIndex(() => Observacao, dr, alias);
            ProdutosContados = SqlFunction.getIndex(() => Movimento_ProdutoDR.Ide, dr, alias);
            UnidadesContadas = SqlFunction.getIndex(() => Movimento_ProdutoDR.Contagem_Digitado, dr, alias);
        }

        /// <summary>
        /// Builds from a new Movimento. ProdutosContados is read as an int and UnidadesContadas as
        /// a decimal, from the ordinals buildIndexContagens stored.
        /// </summary>
        public Movimento fillContagens(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Ide = dr.toGuid(Ide);
            item.Filial__Codigo = dr.toInt(Filial__Codigo);
            item.Sequencia = dr.toInt(Sequencia);
            item.Data = dr.toDateTime(Data);
            item.Efetivado = dr.toBool(Efetivado);
            item.Desefetivado = dr.toBool(Desefetivado);
            item.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            item.Vendedor.Apelido = dr.toString(VendedorDR.Apelido);
            item.Observacao = dr.toString(Observacao);
            item.ProdutosContados = dr.toInt(ProdutosContados);
            item.UnidadesContadas = dr.toDecimal(UnidadesContadas);

            return item;
        }
        /// <summary>
        /// Pairs with fillForBuscaPdv. CFe, NFCe and NFSe are indexed under their aliases, so the
        /// query must join them with the same names.
        /// </summary>
        public void buildIndexForBuscaPdv(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            VendedorDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
            Movimento_MesaDR.buildIndex(dr);
            Movimento_MesaDR.MesaDR.buildIndex(dr);
            CFeDR.buildIndex(dr, aliasCFe);
            NFCeDR.buildIndex(dr, aliasNFCe);
            NFSeDR.buildIndex(dr, aliasNFSe);
        }
        /// <summary>
        /// Reads by fixed position rather than by resolved ordinal: the first column becomes
        /// "Desconto" and the second "Promocao". The query must put these two totals first and
        /// second.
        /// </summary>
        internal Dictionary<string, decimal> fillTotalDescontoMaisPromocao(SqlDataReader dr)
        {
            Dictionary<string, decimal> itens = new Dictionary<string, decimal>();
            itens.Add("Desconto", dr.toDecimal(0));
            itens.Add("Promocao", dr.toDecimal(1));
            return itens;
        }
        /// <summary>
        /// Reads column 0 with SqlDataReader.GetDecimal, which throws when the value is null or not
        /// a decimal, so the query must return a non-null decimal there.
        /// </summary>
        internal Movimento fillTotalComissao(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Total_Comissao = dr.GetDecimal(0);
            return item;
        }
        /// <summary>
        /// Writes the Vendedor ordinals into VendedorDR and redirects the Valor_Final and Comissao
        /// lookups into ValorTotalVenda and ValorTotalComissao. The ordinals stored in
        /// Movimento_ProdutoDR are left untouched.
        /// </summary>
        public void buildIndexResumoVendedorByCaixaMov(SqlDataReader dr, string alias = null)
        {
            VendedorDR.Ide = SqlFunction.getIndex(() => VendedorDR.Ide, dr, alias);
            VendedorDR.Apelido = SqlFunction.getIndex(() => VendedorDR.Apelido, dr, alias);
            ValorTotalVenda = SqlFunction.getIndex(() => Movimento_ProdutoDR.Valor_Final, dr, alias);
            ValorTotalComissao = SqlFunction.getIndex(() => Movimento_ProdutoDR.Comissao, dr, alias);
        }
        /// <summary>
        /// Uses the private mesaDr only to name the column. Its ordinal goes to Mesa__Ide, and the
        /// rest go into the movement's own column fields.
        /// </summary>
        public void buildIndexResumoModoConsumoByCaixaMov(SqlDataReader dr, string alias = null)
        {
            Mesa__Ide = SqlFunction.getIndex(() => mesaDr.Ide, dr, alias);
            Delivery_Status = SqlFunction.getIndex(() => Delivery_Status, dr, alias);
            Total_Final = SqlFunction.getIndex(() => Total_Final, dr, alias);
            Total_Comissao = SqlFunction.getIndex(() => Total_Comissao, dr, alias);
        }
        /// <summary>
        /// Sets ordinals on Movimento_MesaDR.MesaDR and Funcionario_DesefetivacaoDR as well as on
        /// this object. fillResumoMovCanceladosByCaixaMov reads each of them.
        /// </summary>
        public void buildIndexResumoMovCanceladosByCaixaMov(SqlDataReader dr, string alias = null)
        {
            Movimento_MesaDR.MesaDR.Ide = SqlFunction.getIndex(() => Movimento_MesaDR.MesaDR.Ide, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Movimento_MesaDR.MesaDR.Numero = SqlFunction.getIndex(() => Movimento_MesaDR.MesaDR.Numero, dr, alias);
            Desefetivado_Data = SqlFunction.getIndex(() => Desefetivado_Data, dr, alias);
            Funcionario_DesefetivacaoDR.Apelido = SqlFunction.getIndex(() => Funcionario_DesefetivacaoDR.Apelido, dr, alias);
            Total_Final = SqlFunction.getIndex(() => Total_Final, dr, alias);
        }
        /// <summary>
        /// A single reader serves two fills. The header fields feed
        /// fillCabecalhoResumoItensCanceladosByCaixaMov, and the item and product fields feed
        /// fillItemResumoItensCanceladosByCaixaMov.
        /// </summary>
        public void buildIndexResumoItensCanceladosByCaixaMov(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Movimento_MesaDR.MesaDR.Ide = SqlFunction.getIndex(() => Movimento_MesaDR.MesaDR.Ide, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Movimento_MesaDR.MesaDR.Numero = SqlFunction.getIndex(() => Movimento_MesaDR.MesaDR.Numero, dr, alias);
            Movimento_ProdutoDR.Cancelado_Data = SqlFunction.getIndex(() => Movimento_ProdutoDR.Cancelado_Data, dr, alias);
            Movimento_ProdutoDR.Cancelado_FuncionarioObjDR.Apelido = SqlFunction.getIndex(() => Movimento_ProdutoDR.Cancelado_FuncionarioObjDR.Apelido, dr, alias);
            Movimento_ProdutoDR.Valor_Final = SqlFunction.getIndex(() => Movimento_ProdutoDR.Valor_Final, dr, alias);
            Movimento_ProdutoDR.ProdutoDR.Codigo = SqlFunction.getIndex(() => Movimento_ProdutoDR.ProdutoDR.Codigo, dr, alias);
            Movimento_ProdutoDR.ProdutoDR.Nome = SqlFunction.getIndex(() => Movimento_ProdutoDR.ProdutoDR.Nome, dr, alias);
            Movimento_ProdutoDR.Cancelado_Comentario = SqlFunction.getIndex(() => Movimento_ProdutoDR.Cancelado_Comentario, dr, alias);
        }
        /// <summary>
        /// As with the canceled items, one reader carries header columns (Ide, Mesa Numero, totals)
        /// and item columns (Comissao, Tipo). They are read by two separate fill methods.
        /// </summary>
        public void buildIndexResumoIsencaoTaxaServicoByCaixaMov(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Movimento_MesaDR.MesaDR.Numero = SqlFunction.getIndex(() => Movimento_MesaDR.MesaDR.Numero, dr, alias);
            Total_Final = SqlFunction.getIndex(() => Total_Final, dr, alias);
            Total_Comissao = SqlFunction.getIndex(() => Total_Comissao, dr, alias);
            Movimento_ProdutoDR.Comissao = SqlFunction.getIndex(() => Movimento_ProdutoDR.Comissao, dr, alias);
            Movimento_ProdutoDR.Tipo = SqlFunction.getIndex(() => Movimento_ProdutoDR.Tipo, dr, alias);
        }
        /// <summary>
        /// Fills only Apelido and the two totals. The Vendedor Ide ordinal is resolved but not read
        /// here.
        /// </summary>
        internal Movimento fillResumoVendedorByCaixaMov(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Vendedor.Apelido = dr.toString(VendedorDR.Apelido);
            item.ValorTotalVenda = dr.toDecimal(ValorTotalVenda);
            item.ValorTotalComissao = dr.toDecimal(ValorTotalComissao);

            return item;
        }
        /// <summary>
        /// Builds from a new Movimento, writing into its nested Movimento_Mesa.Mesa and
        /// Funcionario_Desefetivacao objects.
        /// </summary>
        internal Movimento fillResumoMovCanceladosByCaixaMov(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Movimento_Mesa.Mesa.Ide = dr.toGuid(Movimento_MesaDR.MesaDR.Ide);
            item.Sequencia = dr.toInt(Sequencia);
            item.Movimento_Mesa.Mesa.Numero = dr.toInt(Movimento_MesaDR.MesaDR.Numero);
            item.Desefetivado_Data = dr.toDateTime(Desefetivado_Data);
            item.Funcionario_Desefetivacao.Apelido = dr.toString(Funcionario_DesefetivacaoDR.Apelido);
            item.Total_Final = dr.toDecimal(Total_Final);

            return item;
        }
        /// <summary>
        /// Carries only the keys and numbers that identify the movement. The item columns of the
        /// same row are read by fillItemResumoItensCanceladosByCaixaMov.
        /// </summary>
        internal Movimento fillCabecalhoResumoItensCanceladosByCaixaMov(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Ide = dr.toGuid(Ide);
            item.Movimento_Mesa.Mesa.Ide = dr.toGuid(Movimento_MesaDR.MesaDR.Ide);
            item.Sequencia = dr.toInt(Sequencia);
            item.Movimento_Mesa.Mesa.Numero = dr.toInt(Movimento_MesaDR.MesaDR.Numero);
            return item;
        }
        internal Movimento fillCabecalhoResumoIsencaoTaxaServicoByCaixaMov(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Ide = dr.toGuid(Ide);
            item.Total_Final = dr.toDecimal(Total_Final);
            item.Total_Comissao = dr.toDecimal(Total_Comissao);
            item.Movimento_Mesa.Mesa.Numero = dr.toInt(Movimento_MesaDR.MesaDR.Numero);
            return item;
        }
        /// <summary>
        /// Product Codigo is read as a string even though other joins match it to Movimento_Produto
        /// Produto__Codigo.
        /// </summary>
        internal Movimento_Produto fillItemResumoItensCanceladosByCaixaMov(SqlDataReader dr)
        {
            var item = new Movimento_Produto();
            item.Cancelado_Data = dr.toDateTime(Movimento_ProdutoDR.Cancelado_Data);
            item.Cancelado_FuncionarioObj.Apelido = dr.toString(Movimento_ProdutoDR.Cancelado_FuncionarioObjDR.Apelido);
            item.Valor_Final = dr.toDecimal(Movimento_ProdutoDR.Valor_Final);
            item.Produto.Codigo = dr.toString(Movimento_ProdutoDR.ProdutoDR.Codigo);
            item.Produto.Nome = dr.toString(Movimento_ProdutoDR.ProdutoDR.Nome);
            item.Cancelado_Comentario = dr.toString(Movimento_ProdutoDR.Cancelado_Comentario);
            return item;
        }
        internal Movimento_Produto fillItemResumoIsencaoTaxaServicoByCaixaMov(SqlDataReader dr)
        {
            var item = new Movimento_Produto();
            item.Comissao = dr.toDecimal(Movimento_ProdutoDR.Comissao);
            item.Tipo = dr.toString(Movimento_ProdutoDR.Tipo);
            return item;
        }
        /// <summary>
        /// The Mesa Ide comes from the ordinal stored in Mesa__Ide by
        /// buildIndexResumoModoConsumoByCaixaMov, not from Movimento_MesaDR.
        /// </summary>
        internal Movimento fillResumoModoConsumoByCaixaMov(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Movimento_Mesa.Mesa.Ide = dr.toGuid(Mesa__Ide);
            item.Delivery_Status = dr.toInt(Delivery_Status);
            item.Total_Final = dr.toDecimal(Total_Final);
            item.Total_Comissao = dr.toDecimal(Total_Comissao);
            return item;
        }
        /// <summary>
        /// Mesa is set on the Movimento_Mesa object filled just before it. The three fiscal
        /// documents use the aliased ordinals from buildIndexForBuscaPdv.
        /// </summary>
        public Movimento fillForBuscaPdv(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.Vendedor = VendedorDR.fill(dr);
            movimento.Cli_For = Cli_ForDR.fill(dr);
            movimento.Movimento_Mesa = Movimento_MesaDR.fill(dr);
            movimento.Movimento_Mesa.Mesa = Movimento_MesaDR.MesaDR.fill(dr);
            movimento.CFe = CFeDR.fill(dr);
            movimento.NFCe = NFCeDR.fill(dr);
            movimento.NFSe = NFSeDR.fill(dr);
            return movimento;
        }
        /// <summary>
        /// Indexes item and product columns as well. fillJoinRelMovimentos reads only the movement,
        /// Operacao and Vendedor, so the item columns are there for other readers of the same row.
        /// </summary>
        public void buildIndexRelMovimentos(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            OperacaoDR.buildIndex(dr);
            Movimento_ProdutoDR.buildIndex(dr);
            Movimento_ProdutoDR.ProdutoDR.buildIndex(dr);
            VendedorDR.buildIndex(dr);
        }
        public Movimento fillJoinRelMovimentos(SqlDataReader dr)
        {
            var item = fill(dr);
            item.Operacao = OperacaoDR.fill(dr);
            item.Vendedor = VendedorDR.fill(dr);

            return item;
        }
        /// <summary>
        /// Pairs with fillWithMovMesa. The Mesa is indexed through Movimento_MesaDR so it sits
        /// under the Movimento_Mesa it belongs to.
        /// </summary>
        public void buildIndexWithMovMesa(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            Movimento_MesaDR.buildIndex(dr);
            Movimento_MesaDR.MesaDR.buildIndex(dr);
        }
        public Movimento fillWithMovMesa(SqlDataReader dr, string alias = null)
        {
            var movimento = fill(dr);
            movimento.Movimento_Mesa = Movimento_MesaDR.fill(dr);
            movimento.Movimento_Mesa.Mesa = Movimento_MesaDR.MesaDR.fill(dr);
            return movimento;
        }
        /// <summary>
        /// The Cli_For table appears three times, for the client and the two commission clients,
        /// and Cidades and Caixa appear twice. Each extra copy is told apart by its alias. The
        /// order and aliases must match joinForMovimentoComplete, buildIndexJoin or
        /// buildIndexJoinComplete.
        /// </summary>
        public string selectForMovimentoComplete()
        {
            var selectColumns =
                allFields() + @", 
                    " + OperacaoDR.allFields() +
                @", 
                    " + CaixaDR.allFields(aliasCxMov) +
                @", 
                    " + FilialDR.allFields() +
                @", 
                    " + FilialDR.CidadesDR.allFields(aliasCidFilial) +
                @",
                    " + Cli_ForDR.allFields() +
                @", 
                    " + Cli_ForDR.CidadesDR.allFields(aliasCidCliente) +
                @", 
                    " + Cli_ForDR.Tabela_ObrigatoriaDR.allFields() +
                @",
                    " + Cli_ForDR.PaisDR.allFields() +
                @", 
                    " + Cli_ForDR.Vendedor_ObrigatorioDR.allFields(aliasVndObr) +
                @", 
                    " + Cli_ForDR.allFields(aliasCliComissao1) +
                @", 
                    " + Cli_ForDR.allFields(aliasCliComissao2) +
                @", 
                    " + VendedorDR.allFields(aliasVndMov) +
                @", 
                    " + OperadorDR.allFields(aliasOperador) +
                @", 
                    " + VendedorDR.CaixaPadraoDR.allFields(aliasCxVndMov) +
                @",
                    " + NFeDR.allFields(aliasNFe) +
                @", 
                    " + NFCeDR.allFields(aliasNFCe) +
                @", 
                    " + MDFeDR.allFields(aliasMDFe) +
                @",
                    " + CFeDR.allFields(aliasCFe) +
                @",
                    " + NFSeDR.allFields(aliasNFSe) +
                @",
                    " + ConferidoPorDR.allFields(aliasConferidoPor) +
                @"
            ";

            return selectColumns;

        }

        /// <summary>
        /// Every join is a LEFT join, so a movement is returned even when any related row is
        /// absent. The Cidades joins match on the two columns UF and Cidade under separate aliases
        /// for Filial and client. The commission clients reuse the Cli_For table under
        /// aliasCliComissao1 and aliasCliComissao2.
        /// </summary>
        public string joinForMovimentoComplete()
        {
            return @"" + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFeDR.TABLE_ALIAS, () => NFe_Identificador, () => NFeDR.Ide, TABLE_ALIAS, null, aliasNFe) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFCeDR.TABLE_ALIAS, () => NFCe_Identificador, () => NFCeDR.Ide, "", null, aliasNFCe) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, MDFeDR.TABLE_ALIAS, () => MDFeIdentificador, () => MDFeDR.Ide, "", null, aliasMDFe) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CFeDR.TABLE_ALIAS, () => CFeIdentificador, () => CFeDR.Ide, "", null, aliasCFe) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFSeDR.TABLE_ALIAS, () => NFSeIdentificador, () => NFSeDR.Ide, "", null, aliasNFSe) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, FilialDR.TABLE_ALIAS, () => Filial__Codigo, () => FilialDR.Codigo) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, OperacaoDR.TABLE_ALIAS, () => Operacao__Codigo, () => OperacaoDR.Codigo) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CaixaDR.TABLE_ALIAS, () => Caixa__Codigo, () => CaixaDR.Codigo, "", null, aliasCxMov) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, FilialDR.CidadesDR.TABLE_ALIAS, new List<Expression<Func<int>>> { () => FilialDR.UF, () => FilialDR.Cidade }, new List<Expression<Func<int>>> { () => FilialDR.CidadesDR.UF, () => FilialDR.CidadesDR.Cidade }, "", null, aliasCidFilial, true) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.TABLE_ALIAS, () => Cli_For__Ide, () => Cli_ForDR.Ide) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.CidadesDR.TABLE_ALIAS, new List<Expression<Func<int>>> { () => Cli_ForDR.UF, () => Cli_ForDR.Cidade }, new List<Expression<Func<int>>> { () => Cli_ForDR.CidadesDR.UF, () => Cli_ForDR.CidadesDR.Cidade }, "", null, aliasCidCliente, true) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.Tabela_ObrigatoriaDR.TABLE_ALIAS, () => Cli_ForDR.Tabela_Obrigatoria__Ide, () => Cli_ForDR.Tabela_ObrigatoriaDR.Ide) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.PaisDR.TABLE_ALIAS, () => Cli_ForDR.Pais__Ide, () => Cli_ForDR.PaisDR.Ide) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.Vendedor_ObrigatorioDR.TABLE_ALIAS, () => Cli_ForDR.Vendedor_Obrigatorio__Ide, () => Cli_ForDR.Vendedor_ObrigatorioDR.Ide, "", null, aliasVndObr) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.TABLE_ALIAS, () => ClienteComissionado1__Ide, () => Cli_ForDR.Ide, "", null, aliasCliComissao1) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.TABLE_ALIAS, () => ClienteComissionado2__Ide, () => Cli_ForDR.Ide, "", null, aliasCliComissao2) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, VendedorDR.TABLE_ALIAS, () => Vendedor__Ide, () => VendedorDR.Ide, "", null, aliasVndMov) + @" AND " + SqlFilter.notEqual(() => VendedorDR.Status, aliasVndMov) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, OperadorDR.TABLE_ALIAS, () => Operador__Codigo, () => VendedorDR.Codigo, "", null, aliasOperador) + @" AND " + SqlFilter.notEqual(() => OperadorDR.Status, aliasOperador) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, VendedorDR.CaixaPadraoDR.TABLE_ALIAS, () => VendedorDR.Caixa_Padrao, () => VendedorDR.CaixaPadraoDR.Codigo, "", aliasVndMov, aliasCxVndMov) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, ConferidoPorDR.TABLE_ALIAS, () => ConferidoPor__Ide, () => ConferidoPorDR.Ide, "", null, aliasConferidoPor) + @" AND " + SqlFilter.notEqual(() => ConferidoPorDR.Status, aliasConferidoPor);

        }

        /// <summary>
        /// Supplies the values for the notEqual filters written into joinForMovimentoComplete. Each
        /// parameter is named by SqlFilter.get with an alias and set to Registro.Status.Excluido as
        /// an int, so joined rows with that status are not attached.
        /// </summary>
        public List<SqlParameter> paramForMovimentoComplete()
        {
            var param = new List<SqlParameter>();
            param.Add(SqlDbParameter.create(SqlFilter.get(() => VendedorDR.Status, aliasVndMov), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => OperadorDR.Status, aliasOperador), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()));
            param.Add(SqlDbParameter.create(SqlFilter.get(() => OperadorDR.Status, aliasConferidoPor), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()));

            return param;
        }

        /// <summary>
        /// Orders by the movement Ide. The ?? "" gives an empty clause when SqlOrderBy returns
        /// null.
        /// </summary>
        public string orderByForMovimentoComplete()
        {
            return SqlOrderBy.ascending(() => Ide) ?? "";
        }

        /// <summary>
        /// Indexes the same tables as buildIndexJoin except the two commission clients and
        /// ConferidoPor. It adds Operador under aliasOperador, which fillCabecalhoJoinComplete
        /// reads.
        /// </summary>
        public void buildIndexJoinComplete(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            OperacaoDR.buildIndex(dr);
            CaixaDR.buildIndex(dr, aliasCxMov);
            FilialDR.buildIndex(dr);
            FilialDR.CidadesDR.buildIndex(dr, aliasCidFilial);
            Cli_ForDR.buildIndex(dr);
            Cli_ForDR.CidadesDR.buildIndex(dr, aliasCidCliente);
            Cli_ForDR.Tabela_ObrigatoriaDR.buildIndex(dr);
            Cli_ForDR.PaisDR.buildIndex(dr);
            Cli_ForDR.Vendedor_ObrigatorioDR.buildIndex(dr, aliasVndObr);
            VendedorDR.buildIndex(dr, aliasVndMov);
            OperadorDR.buildIndex(dr, aliasOperador);
            VendedorDR.CaixaPadraoDR.buildIndex(dr, aliasCxVndMov);
            NFeDR.buildIndex(dr, aliasNFe);
            NFCeDR.buildIndex(dr, aliasNFCe);
            MDFeDR.buildIndex(dr, aliasMDFe);
            CFeDR.buildIndex(dr, aliasCFe);
            NFSeDR.buildIndex(dr, aliasNFSe);
        }

        /// <summary>
        /// Parent objects are filled before their children are set on them: Filial before
        /// Filial.Cidades, Cli_For before its Cidades, Tabela_Obrigatoria, Pais and
        /// Vendedor_Obrigatorio, and Vendedor before CaixaPadrao.
        /// </summary>
        public Movimento fillCabecalhoJoinComplete(SqlDataReader dr, string alias = null)
        {
            var movimento = fill(dr);
            movimento.Operacao = OperacaoDR.fill(dr);
            movimento.Caixa = CaixaDR.fill(dr);
            movimento.Filial = FilialDR.fill(dr);
            movimento.Filial.Cidades = FilialDR.CidadesDR.fill(dr);
            movimento.Cli_For = Cli_ForDR.fill(dr);
            movimento.Cli_For.Cidades = Cli_ForDR.CidadesDR.fill(dr);
            movimento.Cli_For.Tabela_Obrigatoria = Cli_ForDR.Tabela_ObrigatoriaDR.fill(dr);
            movimento.Cli_For.Pais = Cli_ForDR.PaisDR.fill(dr);
            movimento.Cli_For.Vendedor_Obrigatorio = Cli_ForDR.Vendedor_ObrigatorioDR.fill(dr);
            movimento.Vendedor = VendedorDR.fill(dr);
            movimento.Operador = OperadorDR.fill(dr);
            movimento.Vendedor.CaixaPadrao = VendedorDR.CaixaPadraoDR.fill(dr);
            movimento.NFe = NFeDR.fill(dr);
            movimento.NFCe = NFCeDR.fill(dr);
            movimento.MDFe = MDFeDR.fill(dr);
            movimento.CFe = CFeDR.fill(dr);
            movimento.NFSe = NFSeDR.fill(dr);

            return movimento;
        }
        /// <summary>
        /// Replaces Movimento_ProdutoDR with a fresh instance before indexing. Ordinals left by an
        /// earlier shape are dropped, and the field is non-null for the fills that follow.
        /// </summary>
        public void buildIndexJoinProdutos(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            OperacaoDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
            NFeDR.buildIndex(dr, aliasNFe);
            CFeDR.buildIndex(dr, aliasCFe);
            NFCeDR.buildIndex(dr, aliasNFCe);
            Movimento_ProdutoDR = new Movimento_ProdutoDR();
            Movimento_ProdutoDR.buildIndex(dr);
            Movimento_ProdutoDR.ProdutoDR.buildIndex(dr);
        }
        /// <summary>
        /// Fills only the header tables. The item and product columns indexed by
        /// buildIndexJoinProdutos are left for the caller to read through Movimento_ProdutoDR.
        /// </summary>
        public Movimento fillJoinProdutosCabecalho(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.Operacao = OperacaoDR.fill(dr);
            movimento.NFe = NFeDR.fill(dr);
            movimento.NFCe = NFCeDR.fill(dr);
            movimento.CFe = CFeDR.fill(dr);
            movimento.Cli_For = Cli_ForDR.fill(dr);

            return movimento;
        }

        /// <summary>
        /// Dereferences Movimento_ProdutoDR, so that field must already be set when the select is
        /// built, before buildIndexJoinProdutos assigns a new one.
        /// </summary>
        public string selectForJoinProdutos()
        {
            return allFields() + ", " + OperacaoDR.allFields() + ", " + NFCeDR.allFields(aliasNFCe) + ", " + NFeDR.allFields(aliasNFe) + ", " + NFeDR.allFields(aliasCFe) + ", " + Movimento_ProdutoDR.allFields() + ", " + Movimento_ProdutoDR.ProdutoDR.allFields() + ", " + Cli_ForDR.allFields();
        }
        /// <summary>
        /// Operacao is an INNER join, so movements without an operation are dropped. Item lines are
        /// a LEFT join: a movement with three items yields three rows, each repeating the header
        /// columns, and one with none yields one row with null item columns.
        /// </summary>
        public string joinForJoinProdutos()
        {
            return @"" + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, OperacaoDR.TABLE_ALIAS, () => Operacao__Codigo, () => OperacaoDR.Codigo, TABLE_ALIAS) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Cli_ForDR.TABLE_ALIAS, () => Cli_For__Ide, () => Cli_ForDR.Ide) + @"  
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFCeDR.TABLE_ALIAS, () => NFCe_Identificador, () => NFCeDR.Ide, "", null, aliasNFCe) + @"  
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFeDR.TABLE_ALIAS, () => NFe_Identificador, () => NFeDR.Ide, "", null, aliasNFe) + @" 
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CFeDR.TABLE_ALIAS, () => CFeIdentificador, () => CFeDR.Ide, "", null, aliasCFe) + @" 
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Movimento_ProdutoDR.TABLE_ALIAS, () => Ide, () => Movimento_ProdutoDR.Movimento__Ide) + @"
                          " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Movimento_ProdutoDR.ProdutoDR.TABLE_ALIAS, () => Movimento_ProdutoDR.Produto__Codigo, () => Movimento_ProdutoDR.ProdutoDR.Codigo) + @" ";
        }

        /// <summary>
        /// Like buildIndexJoinProdutos, it creates a new Movimento_ProdutoDR before indexing the
        /// item columns.
        /// </summary>
        public void buildIndexJoinCfopConfig(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            Movimento_ProdutoDR = new Movimento_ProdutoDR();
            Movimento_ProdutoDR.buildIndex(dr);
        }
        /// <summary>
        /// Returns only the movement. The item columns on the same row stay readable through the
        /// Movimento_ProdutoDR ordinals just resolved.
        /// </summary>
        public Movimento fillJoinCfopConfig(SqlDataReader dr)
        {
            var movimento = fill(dr);
            return movimento;
        }

        /// <summary>
        /// selectForJoinCfopConfig and joinForJoinCfopConfig both dereference Movimento_ProdutoDR,
        /// so it must be set before the SQL is built.
        /// </summary>
        public string selectForJoinCfopConfig()
        {
            return allFields() + ", " + Movimento_ProdutoDR.allFields();
        }
        public string joinForJoinCfopConfig()
        {
            // A LEFT join on the item lines, so a movement with n items yields n rows and one with
            // none still yields one row. The ?? "" covers a null join string.
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, Movimento_ProdutoDR.TABLE_ALIAS, () => Ide, () => Movimento_ProdutoDR.Movimento__Ide, TABLE_ALIAS) ?? "";
        }

        /// <summary>
        /// The Vendedor is indexed under aliasAbertoPor and Funcionario_Efetivacao_Estoque under
        /// aliasEfetivadoPor. The caller's query must join those tables with the same names.
        /// </summary>
        public void buildIndexJoinContagemEstoque(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            VendedorDR.buildIndex(dr, aliasAbertoPor);
            Funcionario_Efetivacao_EstoqueDR.buildIndex(dr, aliasEfetivadoPor);
        }
        public Movimento fillJoinContagemEstoque(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.Vendedor = VendedorDR.fill(dr);
            movimento.Funcionario_Efetivacao_Estoque = Funcionario_Efetivacao_EstoqueDR.fill(dr);
            return movimento;
        }

        /// <summary>
        /// Delivery is indexed through buildIndexJoinOnlyEntregador, and fillForPedidosEmEspera
        /// reads it through the matching fillJoinOnlyEntregador.
        /// </summary>
        public void buildIndexForPedidosEmEspera(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            Movimento_MesaDR.buildIndex(dr);
            DeliveryDR.buildIndexJoinOnlyEntregador(dr);
            OperacaoDR.buildIndex(dr);
            Cli_ForDR.buildIndex(dr);
        }
        public Movimento fillForPedidosEmEspera(SqlDataReader dr, string alias = null)
        {
            var movimento = fill(dr);
            movimento.Movimento_Mesa = Movimento_MesaDR.fill(dr);
            movimento.Delivery = DeliveryDR.fillJoinOnlyEntregador(dr);
            movimento.Operacao = OperacaoDR.fill(dr);
            movimento.Cli_For = Cli_ForDR.fill(dr);
            return movimento;
        }
        /// <summary>
        /// Resolves just two ordinals. fillOnlyDataAlteracao reads only the first, and
        /// fillDataAlteracaoAndTotal reads both.
        /// </summary>
        public void buildIndexDataAlteracaoAndTotal(SqlDataReader dr, string alias = null)
        {
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Total_Final = SqlFunction.getIndex(() => Total_Final, dr, alias);
        }
        public Movimento fillOnlyDataAlteracao(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Data_Alteracao = dr.toDateTime(Data_Alteracao);

            return item;
        }
        public Movimento fillDataAlteracaoAndTotal(SqlDataReader dr)
        {
            var item = new Movimento();
            item.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            item.Total_Final = dr.toDecimal(Total_Final);

            return item;
        }

        /// <summary>
        /// The same LEFT joins to NFe, NFCe, MDFe, CFe and Filial as joinForMovimentoComplete, with
        /// the same aliases. Column lists built for the complete shape can therefore be read
        /// against these joins.
        /// </summary>
        public string joinDfeAndFilial()
        {
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFeDR.TABLE_ALIAS, () => NFe_Identificador, () => NFeDR.Ide, TABLE_ALIAS, null, aliasNFe) + @"
                                               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFCeDR.TABLE_ALIAS, () => NFCe_Identificador, () => NFCeDR.Ide, "", null, aliasNFCe) + @"
                                               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, MDFeDR.TABLE_ALIAS, () => MDFeIdentificador, () => MDFeDR.Ide, "", null, aliasMDFe) + @"
                                               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CFeDR.TABLE_ALIAS, () => CFeIdentificador, () => CFeDR.Ide, "", null, aliasCFe) + @"
                                               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, FilialDR.TABLE_ALIAS, () => Filial__Codigo, () => FilialDR.Codigo) + @"
                                              ";
        }

        /// <summary>
        /// Here the alias argument is passed to Cli_ForDR, OperacaoDR and DeliveryDR too, so the
        /// query must prefix all four tables the same way.
        /// </summary>
        public void buildIndexJoinForDeliveryGourmet(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            Cli_ForDR.buildIndex(dr, alias);
            OperacaoDR.buildIndex(dr, alias);
            DeliveryDR.buildIndexJoin(dr, alias);
        }
        public Movimento fillJoinForDeliveryGourmet(SqlDataReader dr)
        {
            var movimento = fill(dr);
            movimento.Cli_For = Cli_ForDR.fill(dr);
            movimento.Operacao = OperacaoDR.fill(dr);
            movimento.Delivery = DeliveryDR.fillJoin(dr);

            return movimento;
        }

        /// <summary>
        /// Pairs with joinForScanntech. The three fiscal documents are selected under the same
        /// aliases the joins use.
        /// </summary>
        public string selectForScanntech()
        {
            return allFields() + @", 
                    " + NFeDR.allFields(aliasNFe) + @", 
                    " + NFCeDR.allFields(aliasNFCe) + @", 
                    " + CFeDR.allFields(aliasCFe);
        }
        /// <summary>
        /// All LEFT joins, so a movement is returned whether it has an NFe, an NFCe, a CFe or none
        /// of them.
        /// </summary>
        public string joinForScanntech()
        {
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFeDR.TABLE_ALIAS, () => NFe_Identificador, () => NFeDR.Ide, TABLE_ALIAS, null, aliasNFe) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFCeDR.TABLE_ALIAS, () => NFCe_Identificador, () => NFCeDR.Ide, "", null, aliasNFCe) + @"
                      " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CFeDR.TABLE_ALIAS, () => CFeIdentificador, () => CFeDR.Ide, "", null, aliasCFe);
        }

        public void buildIndexJoinForScanntech(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            NFeDR.buildIndex(dr, aliasNFe);
            NFCeDR.buildIndex(dr, aliasNFCe);
            CFeDR.buildIndex(dr, aliasCFe);

        }
        /// <summary>
        /// Reads the aliased ordinals resolved by buildIndexJoinForScanntech. The alias argument is
        /// not used here.
        /// </summary>
        public Movimento fillJoinForScanntech(SqlDataReader dr, string alias = null)
        {
            var movimento = fill(dr);
            movimento.NFe = NFeDR.fill(dr);
            movimento.NFCe = NFCeDR.fill(dr);
            movimento.CFe = CFeDR.fill(dr);

            return movimento;
        }

        public string selectForMovimentosRelacionados()
        {
            return allFields() + @",
               " + OperacaoDR.allFields() + @", 
               " + NFeDR.allFields(aliasNFe) + @", 
               " + NFCeDR.allFields(aliasNFCe) + @", 
               " + CFeDR.allFields(aliasCFe) + @",
               " + NFSeDR.allFields(aliasNFSe);
        }
        /// <summary>
        /// Operacao is an INNER join, so only movements with an operation appear. The four fiscal
        /// documents are LEFT joins and may come back as nulls.
        /// </summary>
        public string joinForMovimentosRelacionados()
        {
            return SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, OperacaoDR.TABLE_ALIAS, () => Operacao__Codigo, () => OperacaoDR.Codigo, TABLE_ALIAS) + @"
               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFeDR.TABLE_ALIAS, () => NFe_Identificador, () => NFeDR.Ide, "", null, aliasNFe) + @" 
               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFCeDR.TABLE_ALIAS, () => NFCe_Identificador, () => NFCeDR.Ide, "", null, aliasNFCe) + @"  
               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, CFeDR.TABLE_ALIAS, () => CFeIdentificador, () => CFeDR.Ide, "", null, aliasCFe) + @"
               " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, NFSeDR.TABLE_ALIAS, () => NFSeIdentificador, () => NFSeDR.Ide, "", null, aliasNFSe);
        }
        public void buildIndexMovimentosRelacionados(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            OperacaoDR.buildIndex(dr);
            NFeDR.buildIndex(dr, aliasNFe);
            NFCeDR.buildIndex(dr, aliasNFCe);
            CFeDR.buildIndex(dr, aliasCFe);
            NFSeDR.buildIndex(dr, aliasNFSe);
        }
        /// <summary>
        /// Fills the movement, its Operacao and all four fiscal documents from the ordinals of
        /// buildIndexMovimentosRelacionados.
        /// </summary>
        public Movimento fillMovimentosRelacionados(SqlDataReader dr, string alias = null)
        {
            var movimento = fill(dr);
            movimento.Operacao = OperacaoDR.fill(dr);
            movimento.NFe = NFeDR.fill(dr);
            movimento.NFCe = NFCeDR.fill(dr);
            movimento.CFe = CFeDR.fill(dr);
            movimento.NFSe = NFSeDR.fill(dr);
            return movimento;
        }

        /// <summary>
        /// Indexes the movement and its Movimento_Mesa and Mesa. The movement columns are looked up
        /// without the alias argument.
        /// </summary>
        public void buildIndexMovimentosWithComandas(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            Movimento_MesaDR.buildIndex(dr);
            Movimento_MesaDR.MesaDR.buildIndex(dr);
        }

        /// <summary>
        /// The Movimento created first is replaced right away by the result of fill. Mesa is then
        /// set on the Movimento_Mesa filled just before it.
        /// </summary>
        public Movimento fillMovimentosWithComandas(SqlDataReader dr)
        {
            var movimento = new Movimento();
            movimento = fill(dr);

            movimento.Movimento_Mesa = Movimento_MesaDR.fill(dr);
            movimento.Movimento_Mesa.Mesa = Movimento_MesaDR.MesaDR.fill(dr);
            return movimento;
        }
    }
}
