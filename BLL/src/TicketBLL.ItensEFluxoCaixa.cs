/*
 * Prints kitchen and bar tickets for order items, and cash-drawer slips for withdrawals, deposits
 * and customer credit, all drawn through the shared print helpers of TicketBLL. Each PrintPage
 * handler first loads the page's Graphics, margins, line height and width into the class's static
 * fields and then calls those helpers. The item methods reset these fields to the ticket defaults
 * afterwards. Item tickets go through printItensCommon, which picks one output config per print
 * area, reloads each kit or combo's component rows and recurses through
 * setupPrintItensNasAreaImpressao. It either prints each copy or only records which area and
 * printer would get it. Reversals reuse the same path for items that stand cancelled.
 */
using DAL.Repositorys;
using Entity;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using Util;
using Util.Extensions;
using Zen.Barcode;

namespace BLL {
    public partial class TicketBLL : PrintDocument {

        // Reads the kit, combo and modifier rows of the items that the area tickets print.
        private static readonly Movimento_ProdutoBLL _Movimento_Produto = new Movimento_ProdutoBLL();

        #region - Impressao -

        public static void printCancelamentoItens( Movimento movimento, List<Movimento_Produto> produtos, List<Movimento_Produto> insumos, Entity.Configs.AreaImpressaoSaidaConfig printer, bool cancelamento = true )
        {
            // The page-start hook calls SetGraphics on the event args with the document's default
            // page settings and hands the controller a Graphics over a small 10×10 bitmap.
            TicketPrintController printController = new TicketPrintController();
            printController.OnStartPage = delegate ( System.Drawing.Printing.PrintDocument pd, PrintPageEventArgs e ) {
                e.SetGraphics( pd.DefaultPageSettings );
                return Graphics.FromImage( new Bitmap( 10, 10 ) );
            };

            using( PrintDocument document = new PrintDocument() ) {
                document.PrintController = printController;
                document.PrintPage += delegate ( object sender1, PrintPageEventArgs e ) {
                    // The helpers called below are invoked only after the page's Graphics and
                    // margin bounds are stored in the shared static fields, and height restarts at
                    // 10 on each page.
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;
                    height = 10;
                    // This ticket uses a fixed printer type of 14 and a width of 23 characters,
                    // and both go to every helper call below.
                    int tipoImpressora = 14;
                    width = 23;

                    if( cancelamento ) {
                        printCenter( "*** CANCELAMENTO DE ITEM ***", tipoImpressora );
                        printDefault( "\n", FontStyle.Bold );
                    }
                    printDash( new string( '.', width ), tipoImpressora );
                    printDefault( "Data: " + DateTime.Now.ToString( "dd/MM/yy HH:mm" ), tipoImpressora );
                    // A comanda prints its own number, plus the associated table when one is
                    // linked with a non-empty Ide.
                    if( movimento.Movimento_Mesa.Mesa.Tipo.Equals( (int)Mesa.TIPO_MESA.COMANDA ) ) {
                        printDefault( "Comanda: " + movimento.Movimento_Mesa.Mesa.Numero.ToString(), tipoImpressora );
                        if( movimento.Movimento_Mesa.Mesa_Associada != null && !movimento.Movimento_Mesa.Mesa_Associada.Ide.Equals( Guid.Empty ) )
                            printDefault( "Mesa: " + movimento.Movimento_Mesa.Mesa_Associada.Mesa.Numero.ToString(), tipoImpressora );
                    } else {
                        // Without a linked table the customer's name identifies the order.
                        if( movimento.Movimento_Mesa.Mesa.Ide.isEmpty() )
                            printDefault( "Cliente: " + movimento.Cli_For.Nome, tipoImpressora );
                        else
                            printDefault( "Mesa: " + movimento.Movimento_Mesa.Mesa.Numero.ToString(), tipoImpressora );
                    }

                    // The sequence line appears only for a positive sequence.
                    if( movimento.Sequencia > 0 ) printDefault( "Seq.: " + movimento.Sequencia.ToString(), tipoImpressora );
                    printDash( new string( '.', width ), tipoImpressora );

                    foreach( Movimento_Produto item in produtos ) {
                        // The rows in insumos that point to this item through Relacionado__Ide are
                        // gathered for it, or null when no insumos list was given.
                        List<Movimento_Produto> ins = ( insumos == null ) ? null : insumos.Where( i => i.Relacionado__Ide.Equals( item.Ide ) ).ToList();
                        // Rows whose parent is also in produtos are skipped, because
                        // setupPrintItensNasAreaImpressao fetches a row's kit, combo and modifier
                        // rows itself from item.Ide.
                        if( produtos.Any( i => i.Ide.Equals( item.Relacionado__Ide ) ) == false ) {
                            setupPrintItensNasAreaImpressao( movimento, item, tipoImpressora, cancelamento, printer, ins );

                            printDash( new string( '.', width ), tipoImpressora );
                        }
                    }
                };
                document.Print();
            }

            // Print has returned, so the static drawing state goes back to the ticket defaults and
            // the next ticket does not start with this one's width of 23 or its margins.
            g = null;
            width = Impressoras.widthTicket;
            marginWidth = 0;
            marginLeft = 0;
        }


        /// <summary>
        /// printItensCommon is an iterator, so none of its body runs until MoveNext is called;
        /// draining it to the end is what actually prints every area's copies.
        /// </summary>
        public static void printItens( Movimento movimentado, List<Movimento_Produto> itens, Entity.Configs.AreaImpressaoSaidaConfig printerOverride, bool? cancelado ) {
            IEnumerator<Tuple<string, string>> enumerator = printItensCommon( movimentado, itens, printerOverride, cancelado, MODO.IMPRESSAO );
            while( enumerator.MoveNext() ) { }
        }

        /// <summary>
        /// The caller gets back an unstarted iterator. On the first MoveNext all list filtering,
        /// quantity rewriting and printer resolution run. Instead of printing, it yields one (Area,
        /// Name) pair per copy that would have been printed.
        /// </summary>
        public static IEnumerator<Tuple<string,string>> printItensEnumerator( Movimento movimentado, List<Movimento_Produto> itens, Entity.Configs.AreaImpressaoSaidaConfig printerOverride, bool? cancelado ) {
            return printItensCommon( movimentado, itens, printerOverride, cancelado, MODO.ENUMERATOR );
        }

        /// <summary>
        /// This is the single worker behind both printItens and printItensEnumerator. It resolves
        /// the output configs, rewrites the items' quantities for each area and prints or records
        /// every copy. Each config is retried on failure. Because every tuple is yielded only after
        /// the printer loop ends, the first MoveNext does all the work.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remover parâmetro não utilizado", Justification = "<Pendente>")]
        private static IEnumerator<Tuple<string, string>> printItensCommon( Movimento mov, List<Movimento_Produto> itens, Entity.Configs.AreaImpressaoSaidaConfig printerOverride, bool? cancelado, MODO modo ) {
            List<Movimento_Produto> list = itens;
            // The first Qtde seen for each Ide is kept before the ForEach below overwrites Qtde on
            // these same objects. Each printer pass then starts from the caller's quantity instead
            // of the previous pass's reduced one. Duplicate Ides keep the first row's quantity.
            var qtdeOriginal = ( itens == null ) ? null : itens.GroupBy( x => x.Ide ).ToDictionary( grp => grp.Key, grp => grp.First().Qtde );

            TicketPrintController printController = new TicketPrintController();
            printController.OnStartPage = delegate ( System.Drawing.Printing.PrintDocument pd, PrintPageEventArgs e ) {
                e.SetGraphics( pd.DefaultPageSettings );
                return Graphics.FromImage( new Bitmap( 10, 10 ) );
            };

            List<Tuple<string, string>> returnPrintTuples = new List<Tuple<string, string>>();

            List<Entity.Configs.AreaImpressaoSaidaConfig> printers = new List<Entity.Configs.AreaImpressaoSaidaConfig>();
            if( printerOverride == null ) {
                    // Without an override, every non-modifier item adds the configs of its
                    // product.
                    foreach( Movimento_Produto item in list.Where( x => !x.Tipo.Equals( "modificador" ) ).toList() ) {
                            foreach( Entity.Configs.AreaImpressaoSaidaConfig i in Entity.Configs.AreaImpressaoSaidaConfig.getByProduto( item.Produto ) ) {
                                // Configs are deduplicated by Area, and the first config found for
                                // an area wins.
                                if( !printers.Any( j => j.Area.Equals( i.Area ) ) ) printers.Add( i );
                            }
                    }
                } else {
                // An override replaces the per-product lookup entirely, so every item goes to this
                // one config.
                printers.Add( printerOverride );
            }
            // If no area was found, a config built by the parameterless constructor is used, so
            // the loop below still runs once.
            if( !printers.Any() )
                printers.Add( new Entity.Configs.AreaImpressaoSaidaConfig() );


            foreach( Entity.Configs.AreaImpressaoSaidaConfig printer in printers ) {
                // The start hour and minute bound how long a failing config keeps being retried in
                // the catch below.
                int inicioHora = DateTime.Now.Hour;
                int inicioMin = DateTime.Now.Minute;

                // The loop leaves only through the break after all copies succeed, or through the
                // exception thrown once the retry window has passed.
                do {
                    try {
                        if( printerOverride == null ) {
                            // The list is narrowed again on every pass. Modifiers are dropped, and
                            // only items whose product area matches any resolved config are kept,
                            // not just the current one. The per-area choice happens later in
                            // setupPrintItensNasAreaImpressao.
                            list = list.Where( x => !x.Tipo.Equals( "modificador" ) ).toList();
                            list = list.Where( x => printers.Any( j => j.Area.Equals( x.Produto.getAreaImpressao.Area ) ) ).toList();
                            // produtos snapshots the narrowed rows, so the parent check below
                            // looks at this pass's full set before top-level filtering.
                            List<Movimento_Produto> produtos = list.toList();
                            // Products flagged ImpressaoIndividual print with quantity 1, and all
                            // others get their original quantity back from qtdeOriginal.
                            list.ForEach( j => j.Qtde = j.Produto.ImpressaoIndividual == true ? 1.0M : qtdeOriginal[j.Ide] );
                            // Only top-level rows are kept: those with no parent, or whose parent
                            // is not among this pass's rows.
                            list = list.Where( j => j.Relacionado__Ide.Equals( Guid.Empty ) || produtos.Select( x => x.Ide ).Contains( j.Relacionado__Ide ) == false ).ToList();

                            // Each kit or combo has its quantity reduced by the quantities of its
                            // non-kit, non-combo components that belong to another area. For
                            // example, a kit of 3 with a bar component of 1 and a kitchen
                            // component of 2 prints as 2 on the kitchen ticket. Qtde was just
                            // reset, so these subtractions never pile up across printers.
                            list.ForEach( i => { 
                                List<string> listKitCombinado = new List<string> { MovimentoProdutoTipo.KIT, MovimentoProdutoTipo.COMBINADO };
                                if( listKitCombinado.Contains( i.Tipo )) {
                                    List<Movimento_Produto> listProduto = _Movimento_Produto.getMovimentoProdutoKitCombinadoModificador( i.Ide );
                                    if( listProduto != null ) {
                                        listProduto.RemoveAll( j => listKitCombinado.Contains( j.Tipo ) );
                                        foreach( Movimento_Produto n in listProduto ) {
                                            if( n.Produto.getAreaImpressao.Area != printer.Area ) {
                                                i.Qtde -= n.Qtde;
                                            }
                                        }
                                    }
                                }
                                } );

                        }

                        // The table label joins the table number and a zero-padded sequence: table
                        // 7 with sequence 3 gives "7 / 03", and sequence 12 gives "7 / 012".
                        string correcao = ( mov.Sequencia < 10 )
                            ? mov.Movimento_Mesa.Mesa.Numero + " / " + string.Format( "{0:00}", mov.Sequencia )
                            : ( mov.Sequencia >= 10 )
                            ? mov.Movimento_Mesa.Mesa.Numero + " / " + string.Format( "{0:000}", mov.Sequencia )
                            : "";
                        // A comanda shows only its number, and any other table shows the number
                        // with its sequence.
                        string mesa_comanda = ( mov.Movimento_Mesa.Mesa.Tipo == (int)Mesa.TIPO_MESA.COMANDA )
                            ? mov.Movimento_Mesa.Mesa.Numero.ToString()
                            : correcao;

                        //--Abre o documento e começa a impressão
                        g = null;
                        // The drawing state is reset before each attempt, so a retry starts from
                        // the ticket defaults.
                        width = Impressoras.widthTicket;
                        marginWidth = 0;
                        marginLeft = 0;
                        height = 10;

                        int tipoImpressora = 0;
                        string nomeImpressora = String.Empty;
                        // copy counts down the config's Copias, and one ticket is produced for
                        // each.
                        int copy = printer.Copias;

                        // Off Windows, a shared printer name such as \\server\queue is reduced to
                        // the fourth segment of the backslash split, here "queue", before the
                        // lookup by name.
                        if( Util.OsIsWindows.getOsIsWindows == false && printer.Name.Contains( '\\' ) ) {
                            nomeImpressora = printer.Name.Split( '\\' )[3];
                        } else
                            nomeImpressora = printer.Name;

                        // The timestamp is taken once per attempt, so every copy of this config
                        // shows the same time.
                        DateTime now = DateTime.Now;
                        string date = now.ToString( "dd/MM/yy HH:mm" );

                        //--Impressora de Ticket
                        if( Impressoras.isCorta( printer.Name ) ) {
                            // For cutting printers, the type comes from the printer list matched
                            // by name. Any exception in the lookup is swallowed and the type stays
                            // 0.
                            using( Sis_ImpressoraBLL sysprint = new Sis_ImpressoraBLL() ) {
                                try {
                                    tipoImpressora = Convert.ToInt32( sysprint.Empresa.Where( l => l.Nome.Equals( nomeImpressora ) ).Select( l => l.Tipo ).FirstOrDefault() );
                                } catch { }
                            }

                            width = Impressoras.widthTicket;
                        } else {
                            // Any other printer gets the fixed type 28 and a 47-character line.
                            tipoImpressora = 28;
                            width = 47;
                        }

                        // A Copias of zero or less prints and records nothing for this config.
                        while( copy > 0 ) {
                            // In enumerator mode each copy only records its area and printer name,
                            // and nothing is sent to a printer.
                            if( modo == MODO.ENUMERATOR ) {
                                returnPrintTuples.Add( new Tuple<string, string>( printer.Area, printer.Name ) );
                                copy--;
                                continue;
                            }
                            // Each copy is its own PrintDocument with its own PrintPage handler.
                            using( PrintDocument document = new PrintDocument() ) {
                                document.PrintController = printController;
                                document.PrintPage += delegate ( object sender1, PrintPageEventArgs e ) {
                                g = e.Graphics;
                                marginWidth = e.MarginBounds.Width;
                                marginLeft = e.MarginBounds.Left;
                                height = 10;

                                // The cancellation header prints only when cancelado is true, so
                                // null behaves like false.
                                if( cancelado == true ) {
                                    printCenter( "*** CANCELAMENTO DE ITEM ***", tipoImpressora );
                                    printDefault( "\n" );
                                }
                                printDash( new string( '.', width ), tipoImpressora );
                                // The date goes on the left and the table or comanda label fills
                                // the last 13 characters of the same line.
                                printDefaultLeft( date, mesa_comanda, 13, tipoImpressora );
                                if( mov.Movimento_Mesa.Mesa.Tipo.Equals( (int)Mesa.TIPO_MESA.COMANDA ) ) {
                                    if( mov.Movimento_Mesa.Mesa_Associada != null && mov.Movimento_Mesa.Mesa_Associada.Ide != Guid.Empty )
                                        printDefault( "Mesa: " + mov.Movimento_Mesa.Mesa_Associada.Mesa.Numero.ToString(), tipoImpressora );
                                } else {
                                    if( mov.Movimento_Mesa.Mesa.Ide == Guid.Empty )
                                        printDefault( "Cliente: " + mov.Cli_For.Nome, tipoImpressora );
                                }

                                // As in printCancelamentoItens, only rows whose parent is not in
                                // the list are sent on. The related rows are taken from the
                                // caller's full itens, modifiers included.
                                foreach( Movimento_Produto item in list ) {
                                    List<Movimento_Produto> ins = ( itens == null ) ? null : itens.Where( i => i.Relacionado__Ide.Equals( item.Ide ) ).ToList();
                                    if( list.Any( i => i.Ide.Equals( item.Relacionado__Ide ) ) == false ) {
                                        setupPrintItensNasAreaImpressao( mov, item, tipoImpressora, cancelado, printer, ins );

                                        printDash( new string( '.', width ), tipoImpressora );
                                    }
                                }
                                };

                                // An exception thrown while printing falls into the catch below,
                                // and the whole attempt for this config is repeated.
                                document.Print();
                            }

                            copy--;
                        }

                        // All copies succeeded, so the retry loop ends and the next config is
                        // handled.
                        break;
                    } catch( Exception e ) {
                        // A failed attempt is retried at once until the clock passes a limit.
                        // Within the same hour it stops when the minute is exactly one past the
                        // start, as with a start at 14:05 and a failure at 14:06. Across an hour
                        // change it stops when start minute and current minute add up to 60, as
                        // with 10:58 and 11:02.
                        int fimHora = DateTime.Now.Hour;
                        int fimMin = DateTime.Now.Minute;

                        if( ( fimHora - inicioHora ).Equals( 0 ) ) {
                            if( ( inicioMin - fimMin ).Equals( -1 ) ) { //---MINUTOS ADICIONADOS NAS TENTATIVAS DE ENVIOS DURANTE 1 MIN 
                                throw new FalhaImpressaoPedidoException( e.Message );
                            }
                        } else {
                            if( ( inicioMin + fimMin ).Equals( 60 ) ) {
                                throw new FalhaImpressaoPedidoException( e.Message );
                            }
                        }
                    }
                } //--MENOR QUE 1 MINUTO
                while( true );
            }  //--FIM FOREACH DAS IMPRESSORAS

            // All configs are done, so the shared drawing state returns to the ticket defaults
            // before any tuple is handed out.
            g = null;
            width = Impressoras.widthTicket;
            marginWidth = 0;
            marginLeft = 0;

            // Tuples are yielded only here, so in print mode this list is empty and the caller's
            // loop ends at once.
            foreach( Tuple<string, string> tuple in returnPrintTuples )
                yield return tuple;
        }

        /// <summary>
        /// Prints one cancellation run per reversal whose product stands cancelled. Each run goes
        /// to that reversal's original movement and uses the per-product area lookup.
        /// </summary>
        public static void printItens( List<Movimento_Produto_Estorno> Estorno, bool? cancelado )
        {
            List<string> listKitCombinado = new List<string> { MovimentoProdutoTipo.KIT, MovimentoProdutoTipo.COMBINADO };

            // The kit, combo and modifier rows of every reversed product are read in a single
            // call, and each reversal then picks its own rows from the result.
            List<Movimento_Produto> produtoKitCombinadoAll = _Movimento_Produto.getMovimentoProdutoKitCombinadoModificador( Estorno.Select( i => i.Mov_Produto ).ToList() );
            foreach( Movimento_Produto_Estorno i in Estorno ) {
                // Only kit- and combo-type rows whose parent is this reversal's product are kept.
                List<Movimento_Produto> listProduto = produtoKitCombinadoAll.Where( j => listKitCombinado.Contains( j.Tipo ) && j.Relacionado__Ide.Equals( i.Mov_Produto.Ide ) ).toList();
                // onlyPrintCancel returns an empty list for a product that is not cancelled, so
                // such reversals print nothing.
                if( onlyPrintCancel( listProduto, i ).Any() ) printItens( i.Movimento_Origem, onlyPrintCancel( listProduto, i ), null, cancelado );
            }
        }

        /// <summary>
        /// The item's kit, combo and modifier rows are reloaded by its Ide. Every non-kit,
        /// non-combo row whose area equals the printer's area is passed to
        /// printCommonMovimento_Produto, which calls back into this method for that row.
        /// </summary>
        public static void setupPrintItensNasAreaImpressao( Movimento mov, Movimento_Produto item, int tipoImpressora, bool? cancelado, Entity.Configs.AreaImpressaoSaidaConfig printer, List<Movimento_Produto> insumos = null )
        {
            List<Movimento_Produto> listProduto = _Movimento_Produto.getMovimentoProdutoKitCombinadoModificador( item.Ide );
            List<string> listKitCombinado = new List<string> { MovimentoProdutoTipo.KIT, MovimentoProdutoTipo.COMBINADO };
            // Kit- and combo-type rows are skipped here. Only the remaining rows are matched
            // against the printer's area.
            foreach( Movimento_Produto componente in listProduto.Where( i => !listKitCombinado.Contains( i.Tipo ) ).toList() ) {
                if( printer.Area == componente.getArea )
                    printCommonMovimento_Produto( mov, componente, tipoImpressora, cancelado, printer );
            }
        }

        /// <summary>
        /// Prints one row for the printer's area as the area tickets print it: the product with its
        /// supplies, kit items, combinations and extras.
        /// </summary>
        private static void printCommonMovimento_Produto( Movimento mov, Movimento_Produto item, int tipoImpressora, bool? cancelado, Entity.Configs.AreaImpressaoSaidaConfig printer )
        {
            // cancelado == true turns null into false. The call then descends into the component's
            // own rows, so this method and setupPrintItensNasAreaImpressao recurse until a row has
            // no matching rows in the printer's area.
            setupPrintItensNasAreaImpressao( mov, item, tipoImpressora, cancelado == true, printer );
        }

        /// <summary>
        /// The rows a reversal's cancellation ticket lists: the reversed item with its kit and combo
        /// rows, while the item stands cancelled; none otherwise.
        /// </summary>
        private static List<Movimento_Produto> onlyPrintCancel( List<Movimento_Produto> listProduto, Movimento_Produto_Estorno estorno )
        {
            // The cancelled state is checked on the reversed movement row itself, not on its kit
            // or combo rows.
            if( !estorno.Mov_Produto.isCancelado() ) return new List<Movimento_Produto>();
            // The reversed row comes first, followed by its kit and combo rows.
            return new List<Movimento_Produto> { estorno.Mov_Produto }.Concat( listProduto ).ToList();
        }

        /// <summary>
        /// Prints value on the left and valueRight right-aligned in the last maxRight characters of
        /// the same line.
        /// </summary>
        private static void printDefaultLeft( string value, string valueRight, int maxRight, int tipoImpressora )
        {
            // With a width of 47 and maxRight of 13, the left text is formatted into 34 characters
            // and the right text into the final 13.
            printDefault( formatStringPrint( value, width - maxRight, true ) + formatStringPrint( valueRight, maxRight ), tipoImpressora );
        }

        #endregion

        #region - Fluxo do Caixa -

        /// <summary>
        /// Prints a cash withdrawal slip with the branch header, the amount and the drawer,
        /// operator and responsible employee. Supplier, plan-account and description lines appear
        /// only when given.
        /// </summary>
        public static void printRetiradaCaixa( decimal dinheiro, Financeiro_Caixa_Mov obj, Funcionario func, Cli_For fornecedor = null, PlanoConta1 planoConta = null, string descricao = "" )
        {
            TicketPrintController printController = new TicketPrintController();
            printController.OnStartPage = delegate ( System.Drawing.Printing.PrintDocument pd, PrintPageEventArgs e ) {
                e.SetGraphics( pd.DefaultPageSettings );
                return System.Drawing.Graphics.FromImage( new System.Drawing.Bitmap( 10, 10 ) );
            };

            // Both fonts are the same bold 8-point Courier and are used for the title and the
            // amount line.
            Font fontBold = new Font( "Courier", 8f, FontStyle.Bold );
            Font fontTitulo = new Font( "Courier", 8f, FontStyle.Bold );

            using( PrintDocument document = new PrintDocument() ) {
                document.PrintController = printController;
                document.PrintPage += delegate ( object sender1, PrintPageEventArgs e ) {
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;
                    height = 10;
                    // The width is set to the ticket default inside the handler because the item
                    // tickets change this shared field.
                    width = Impressoras.widthTicket;

                    // The header is the logo followed by the logged-in branch's legal name and
                    // address lines.
                    printLogoDefault();
                    printDefault( Login.get.Filial.Razao, FontStyle.Bold );
                    printDefault( Login.get.Filial.Endereco + "," + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, FontStyle.Bold );
                    printDefault( Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, FontStyle.Bold );
                    printDefault("\n", FontStyle.Bold);

                    printCenter("*** RETIRADA CAIXA ***", fontBold);
                    printDash( new string( '.', width ) );
                    printDefault("\n", FontStyle.Bold);

                    // The amount passes through toPositiveValue and is formatted with "n", which
                    // adds group separators and two decimals.
                    printCenter( "Valor: R$ " + dinheiro.toPositiveValue().ToString( "n" ), fontTitulo );
                    printDash( new string( '.', width ) );
                    printDefault( "Filial:   " + Login.get.Filial.Codigo + " - " + obj.FilialObj.Nome, FontStyle.Bold );
                    printDefault( "Caixa:    " + obj.CaixaObj.Codigo + " - " + obj.CaixaObj.Nome, FontStyle.Bold );
                    printDefault( "Mov:      " + obj.Mov_Caixa, FontStyle.Bold );
                    printDefault( "Resp.:    " + func.Codigo + " - " + func.Apelido, FontStyle.Bold );
                    printDefault( "Operador: " + obj.Abertura_UsuarioObj.Codigo + " - " + obj.Abertura_UsuarioObj.Nome, FontStyle.Bold );
                    // The supplier line needs a supplier with a non-empty Ide.
                    if( fornecedor != null && fornecedor.Ide.isNotEmpty() )
                        printDefault( "Fornecedor: " + fornecedor.getCodigoNomeFantasia, FontStyle.Bold );
                    printDefault( "Data:     " + DateTime.Now.ToString( "dd/MM/yyyy HH:mm:ss" ), FontStyle.Bold );
                    // The plan-account line needs a plan account with a code above zero.
                    if( planoConta != null && planoConta.Codigo > 0 )
                        printDefault( string.Format( "P. Conta: {0} - {1}", planoConta.Codigo, planoConta.Nome ), FontStyle.Bold );
                    // The description line is skipped when the description is empty.
                    if( descricao.isNotEmpty() )
                        printDefault( "Descri\xE7\xE3o:" + descricao, FontStyle.Bold );

                    printDash( new string( '.', width ) );
                    // Extra height before the promotional footer leaves a gap below the last
                    // dashed line.
                    height += 10;
                    printCenter(footerPromocional, fontPromocional);
                };
                document.Print();
            }
        }

        /// <summary>
        /// Prints a cash deposit slip in the same layout as the withdrawal slip. The amount is
        /// printed as given, and the date comes from the movement's Data_Alteracao instead of the
        /// current clock.
        /// </summary>
        public static void printEntradaCaixa(decimal dinheiro, Financeiro_Caixa_Mov obj, Funcionario func, string descricao = "" ) {
            TicketPrintController printController = new TicketPrintController();
            printController.OnStartPage = delegate ( System.Drawing.Printing.PrintDocument pd, PrintPageEventArgs e ) {
                e.SetGraphics( pd.DefaultPageSettings );
                return System.Drawing.Graphics.FromImage( new System.Drawing.Bitmap( 10, 10 ) );
            };

            Font fontBold = new Font( "Courier", 8f, FontStyle.Bold );
            Font fontTitulo = new Font( "Courier", 8f, FontStyle.Bold );

            using( PrintDocument document = new PrintDocument() ) {
                document.PrintController = printController;
                document.PrintPage += delegate ( object sender1, PrintPageEventArgs e ) {
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;
                    height = 10;
                    width = Impressoras.widthTicket;

                    printLogoDefault();
                    printDefault( Login.get.Filial.Razao, FontStyle.Bold );
                    printDefault( Login.get.Filial.Endereco + "," + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, FontStyle.Bold );
                    printDefault( Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, FontStyle.Bold );
                    printDefault( "\n", FontStyle.Bold );

                    printCenter( "*** ENTRADA DE CAIXA ***", fontBold );
                    printDash( new string( '.', width ) );
                    printDefault( "\n", FontStyle.Bold );
                    // Unlike the withdrawal slip, the amount is not passed through
                    // toPositiveValue.
                    printCenter( "Valor: R$ " + dinheiro.ToString( "n" ), fontTitulo );
                    printDash( new string( '.', width ) );
                    printDefault( string.Format("Filial:      {0} - {1}", Login.get.Filial.Codigo, obj.FilialObj.Nome), FontStyle.Bold );
                    printDefault( string.Format("Caixa:       {0} - {1}", obj.CaixaObj.Codigo, obj.CaixaObj.Nome), FontStyle.Bold );
                    printDefault( "Mov:         " + obj.Mov_Caixa, FontStyle.Bold );
                    printDefault( string.Format("Resp.:       {0} - {1}", func.Codigo, func.Apelido), FontStyle.Bold );
                    printDefault( string.Format("Operador:    {0} - {1}", obj.Abertura_UsuarioObj.Codigo, obj.Abertura_UsuarioObj.Nome), FontStyle.Bold );
                    printDefault( "Data:        " + obj.Data_Alteracao.toStringDateTimeOrEmpty(), FontStyle.Bold );
                    // The description line prints even when the description is empty.
                    printDefault( "Descrição:   " + descricao, FontStyle.Bold );
                    printDash( new string( '.', width ) );
                    height += 10;
                    printCenter(footerPromocional, fontPromocional);
                };
                document.Print();
            }
        }

        /// <summary>
        /// Prints a customer credit slip with the amount, a barcode for that credit and, for a
        /// customer whose code is not 1, the customer and their total credit balance. The drawer
        /// lines appear only for a movement with a non-empty Ide.
        /// </summary>
        public static void printCreditoCliente( Financeiro_Conta conta, DAL.Repositorys.UnitOfWork unitOfWork, Financeiro_Caixa_Mov movCaixa, string descricao = "" ) {
            TicketPrintController printController = new TicketPrintController();
            printController.OnStartPage = delegate ( System.Drawing.Printing.PrintDocument pd, PrintPageEventArgs e ) {
                e.SetGraphics( pd.DefaultPageSettings );
                return System.Drawing.Graphics.FromImage( new System.Drawing.Bitmap( 10, 10 ) );
            };

            Font fontBold = new Font("Courier", 8f, FontStyle.Bold);
            Font fontTitulo = new Font("Courier", 8f, FontStyle.Bold);

            using( PrintDocument document = new PrintDocument() ) {
                document.PrintController = printController;
                document.PrintPage += delegate ( object sender1, PrintPageEventArgs e ) {
                    g = e.Graphics;
                    marginWidth = e.MarginBounds.Width;
                    marginLeft = e.MarginBounds.Left;
                    height = 10;
                    width = Impressoras.widthTicket;

                    printLogoDefault();
                    printDefault( Login.get.Filial.Razao, FontStyle.Bold );
                    printDefault( Login.get.Filial.Endereco + " , " + Login.get.Filial.Num + " - " + Login.get.Filial.Comp, FontStyle.Bold );
                    printDefault( Login.get.Filial.Bairro + " - " + Login.get.Filial.Cidade + " - " + Login.get.Filial.UF, FontStyle.Bold );
                    printDefault( "\n", FontStyle.Bold );

                    printCenter( "*** CREDITO DE CLIENTE ***", fontBold );
                    printDash( new string( '.', width ) );
                    printDefault( "\n", FontStyle.Bold );
                    printCenter( "R$ " + conta.Valor.ToString( "n" ), fontTitulo );
                    printDefault( "\n", FontStyle.Bold );
                    // The barcode text is built from the customer's code and the credit amount and
                    // drawn as Code 128 with a checksum, at a bar height of 30.
                    string barcode = Financeiro_Conta.getCodeBar_CreditoCliente(conta.Cliente.Codigo, conta.Valor);
                    var bcGenerator = BarcodeDrawFactory.Code128WithChecksum;
                    var barcodeImage = bcGenerator.Draw( barcode, 30 );
                    // The image is centred by subtracting half its width from the middle of the
                    // margin bounds, and its top is at the current height.
                    e.Graphics.DrawImage( barcodeImage, e.MarginBounds.Left + (e.MarginBounds.Width / 2 ) - barcodeImage.Width / 2, height );
                    height += 10;
                    printDefault( "\n", FontStyle.Bold );
                    printDash( new string( '.', width ) );
                    // Customer code 1 skips the customer line and the balance query.
                    if( conta.Cliente.Codigo.Equals( 1 ) == false ) {
                        // The balance is read through the caller's unit of work.
                        decimal saldoCredito = Financeiro_ContaBLL.old_getTotalCredito( conta.Cliente, unitOfWork );
                        printDefault( string.Format("Cliente:   {0} - {1}", conta.Cliente.Codigo, conta.Cliente.Nome), FontStyle.Bold );
                        printDefault( "Saldo total: R$ " + saldoCredito.ToString( "n" ), FontStyle.Bold );
                        printDash( new string( '.', width ) );
                    }
                    printDefault( string.Format("Filial:   {0} - {1}", conta.Filial.Codigo, conta.Filial.Nome), FontStyle.Bold );
                    printDefault( string.Format("Resp.:    {0} - {1}", conta.Vendedor.Codigo, conta.Vendedor.Apelido), FontStyle.Bold );
                    // The drawer, movement and operator lines need a cash movement with a
                    // non-empty Ide.
                    if( movCaixa.Ide.isNotEmpty() ) {
                        printDefault( string.Format("Caixa:    {0} - {1}", movCaixa.CaixaObj.Codigo, movCaixa.CaixaObj.Nome), FontStyle.Bold );
                        printDefault( "Mov:      " + movCaixa.getMov_CaixaOrIde, FontStyle.Bold );
                        printDefault( string.Format("Operador: {0} - {1}", movCaixa.Abertura_UsuarioObj.Codigo, movCaixa.Abertura_UsuarioObj.Nome), FontStyle.Bold );
                    }
                    printDefault( "Data:     " + DateTime.Now.ToString( "dd/MM/yyyy HH:mm:ss" ), FontStyle.Bold );
                    printDefault( "Descrição:   " + descricao, FontStyle.Bold );
                    printDash( new string( '.', width ) );
                    height += 10;
                    printCenter(footerPromocional, fontPromocional);
                };
                document.Print();
            }
        }

        #endregion
    }

}
