/*
 * Describes one field of a print or grid layout. Its Nome is a dotted path such as "Cliente.Nome":
 * the prefix picks a related object and the last segment (Property_Name) names the property that
 * is read by reflection. The getTexto overloads take a Movimento, a Movimento_Produto, a
 * Financeiro_CaixaWrapper or a Financeiro_Conta, format the value found, and fit it to Tamanho and
 * Alinhamento through fixTexto. The remaining methods translate Nome into the column field names,
 * header captions and DevExpress edit, sort and filter flags that each grid view expects. The
 * static strings are prefixes or full names that other code compares against Nome.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// One configured layout field. Nome drives every lookup below, so its prefix and its text
    /// after the last dot must match real property names on the objects the getTexto overloads
    /// receive.
    /// </summary>
    [Serializable]
    public class LayoutImpressaoField
    {
        /// <summary>
        /// Names ending in "." are prefixes for Nome; the Movimento_Produto getTexto resolves
        /// "CEST" to Produto.CESTobj. These statics are public and not readonly, so any code can
        /// reassign them.
        /// </summary>
        public static string CestFieldName = "CEST.";
        /// <summary>
        /// The Movimento_Produto getTexto matches this with its "Unidade" prefix, so such fields
        /// read from Produto.Unidade.
        /// </summary>
        public static string UnidadeVendaFieldName = "Unidade_Venda.";
        /// <summary>
        /// Built with Tool.GETNAME from a member reference rather than written as a literal, unlike
        /// most of the neighbouring names.
        /// </summary>
        public static string EstoqueAtualFieldName = Util.Tool.GETNAME<string>(i => new ProdutoWrapper().getStrEstoque);
        public static string EstoqueAtualComposicaoFieldName = Util.Tool.GETNAME<string>(i => new Produto().getStrEstoqueComposicao);
        /// <summary>
        /// Prefixed with "Produto.", so the Movimento_Produto getTexto reads it from
        /// selObj.Produto.
        /// </summary>
        public static string UnidadeFatorFieldName = $"Produto.{Util.Tool.GETNAME<string>(i => new Produto().getFator_Unidade)}";
        public static string UnidadeVendaOuFatorFieldName = "Produto.getUnidade_Venda_Ou_Fator";
        public static string PrecosFieldName = "Precos.";
        public static string EstoqueTotalFieldName = Util.Tool.GETNAME<string>(i => new Produto().getStrEstoqueTotal);
        public static string VendedorFieldName = "Vendedor.";
        public static string OperadorFieldName = "Operador.";
        public static string OperacaoFieldName = "Operacao.";
        public static string ClienteFieldName = "Cliente.";
        public static string CaixaFieldName = "Caixa.";
        public static string FilialFieldName = "Filial.";
        public static string MesaFieldName = "Movimento_Mesa.";
        public static string TicketImpressaoFieldName = "TicketImpressoPor.";
        public static string ConferidoPorFieldName = "ConferidoPor.";
        public static string ClasseImpostoFieldName = "ClasseImposto.";
        /// <summary>
        /// The trailing dot matters: the Movimento_Produto getTexto tests "Classe." so that
        /// "ClasseImposto" fields are not caught by it and fall through to their own branch.
        /// </summary>
        public static string ClasseFieldName = "Classe.";
        public static string SubClasseFieldName = "Subclasse.";
        public static string GrupoFieldName = "Grupo.";
        public static string FamiliaFieldName = "Familia.";
        public static string MarcaFieldName = "Marca.";

        /// <summary>
        /// Must be non-empty for isValidItem to pass; the constructor leaves it Guid.Empty, so a
        /// caller has to assign it.
        /// </summary>
        public Guid Ide { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Key of the owning layout; the constructor sets it to Guid.Empty.
        /// </summary>
        public Guid LayoutImpressao__Ide { get; set; }
        /// <summary>
        /// Section of the layout. It must be greater than zero for isValidItem, and isItemImpressao
        /// checks it against LayoutImpressao.GRUPO values.
        /// </summary>
        public int Grupo { get; set; }
        /// <summary>
        /// Dotted path such as "Vendedor.Nome", or a CUSTOM_FIELDS name for separators and free
        /// text; it must not be empty for isValidItem.
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Both Linha and Posicao must be greater than zero for isValidItem; the constructor sets
        /// them to 0.
        /// </summary>
        public int Linha { get; set; }
        public int Posicao { get; set; }
        /// <summary>
        /// Output width used by fixTexto, where 0 means no fitting at all. A SEPARADOR field also
        /// takes its number of dots from it.
        /// </summary>
        public int Tamanho { get; set; }
        /// <summary>
        /// Holds an ALINHAMENTO value; fixTexto tests only for DIREITA, so every other value pads
        /// on the right.
        /// </summary>
        public int Alinhamento { get; set; }
        /// <summary>
        /// Literal content printed when Nome is TEXTO_PERSONALIZADO.
        /// </summary>
        public string Texto { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Stores a FONT_FAMILY value as an int; the constructor picks COURIER.
        /// </summary>
        public int FontFamily { get; set; }
        /// <summary>
        /// The constructor seeds it from System.Drawing.FontStyle.Bold, whose numbers match
        /// FONT_STYLE, so either enum can read it back.
        /// </summary>
        public int FontStyle { get; set; }
        public int FontSize { get; set; }
        /// <summary>
        /// Not stored: a field the window puts in the layout itself; the product history adds its
        /// hidden key columns when no field of the layout is one.
        /// </summary>
        public bool Predefinido { get; set; }

        /// <summary>
        /// Text after the last dot: "Cliente.Nome" gives "Nome". With no dot, LastIndexOf returns
        /// -1, the start becomes 0, and the whole Nome is returned, so "Total" stays "Total".
        /// </summary>
        public string Property_Name => Nome.Substring(Nome.LastIndexOf('.') + 1);

        /// <summary>
        /// Whether the field reads the movement's payments (the Recebido_ totals of Movimento), so a
        /// search showing it must load them.
        /// </summary>
        public bool HasMovimentoFinanceiro => Property_Name.StartsWith("Recebido_");

        /// <summary>
        /// Sets defaults: text properties become empty strings rather than null, so the Substring,
        /// StartsWith and Replace calls on Nome do not hit null. The new field is Courier, bold,
        /// size 8 and active. Ide, Linha, Posicao and Grupo stay at zero or empty, so isValidItem
        /// fails until the caller fills them.
        /// </summary>
        public LayoutImpressaoField()
        {
            Ide = Guid.Empty;
            LayoutImpressao__Ide = Guid.Empty;
            Grupo = 0;
            Nome = string.Empty;
            Linha = 0;
            Posicao = 0;
            Tamanho = 0;
            Alinhamento = 0;
            Texto = string.Empty;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = (int) Util.Enumerators.Registro.Status.Ativo;
            FontFamily = (int) FONT_FAMILY.COURIER;
            FontStyle = (int) System.Drawing.FontStyle.Bold;
            FontSize = 8;
        }

        /// <summary>
        /// Returns nothing when the field is valid and throws ExceptionFP at the first rule it
        /// breaks, in this order: Ide, Nome, Linha, Posicao, Grupo. Tamanho and Alinhamento are not
        /// checked.
        /// </summary>
        public void isValidItem()
        {
            if (Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");
            if (Nome.isEmpty())
                throw new ExceptionFP("Campo é obrigatório.");
            if (Linha.isLessThanEqualToZero())
                throw new ExceptionFP("Linha deve ser maior que zero.");
            if (Posicao.isLessThanEqualToZero())
                throw new ExceptionFP("Posição deve ser maior do que zero.");
            if (Grupo.isLessThanEqualToZero())
                throw new ExceptionFP("Grupo não informado.");
        }

        /// <summary>
        /// Fits text to Tamanho. Longer text is cut to its first Tamanho characters; shorter text
        /// is padded with spaces, on the left for DIREITA and on the right otherwise. With Tamanho
        /// 5, "abc" becomes "  abc" when right-aligned and "abc  " when left-aligned or centred;
        /// "abcdefg" becomes "abcde".
        /// </summary>
        private string fixTexto(string texto)
        {
            // Zero width means the text is printed as it is, whatever its length.
            if (Tamanho.isZero())
                return texto;
            if (texto.Length >= Tamanho)
                return texto.Substring(0, Tamanho);
            return Alinhamento.Equals((int) ALINHAMENTO.DIREITA) ? texto.PadLeft(Tamanho, ' ') : texto.PadRight(Tamanho, ' ');
        }

        /// <summary>
        /// Picks the object that owns the value from the start of Nome, then reads Property_Name
        /// from it by reflection; names with no matching prefix read a property of the Movimento
        /// itself. If the property is missing, GetProperty returns null and the call throws; a null
        /// related object or a null value throws as well.
        /// </summary>
        public string getTexto(Movimento selObj)
        {
            dynamic data = null;
            // SEPARADOR gives a row of Tamanho dots: Tamanho 4 gives "....", while Tamanho 0 still
            // leaves a single "." because PadRight never shortens.
            if (Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.SEPARADOR.ToString()))
                data = ".".PadRight(Tamanho, '.');
            else if (Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.TEXTO_PERSONALIZADO.ToString()))
                data = Texto;
            else if (Nome.StartsWith("ClienteComissionado1"))
                data = selObj.ClienteComissionado1.GetType().GetProperty(Property_Name).GetValue(selObj.ClienteComissionado1);
            else if (Nome.StartsWith("ClienteComissionado2"))
                data = selObj.ClienteComissionado2.GetType().GetProperty(Property_Name).GetValue(selObj.ClienteComissionado2);
            else if (Nome.StartsWith("Cliente"))
                data = selObj.Cli_For.GetType().GetProperty(Property_Name).GetValue(selObj.Cli_For);
            else if (Nome.StartsWith("Vendedor"))
                data = selObj.Vendedor.GetType().GetProperty(Property_Name).GetValue(selObj.Vendedor);
            else if (Nome.StartsWith("TicketImpressoPor"))
                data = selObj.TicketImpressoPor.GetType().GetProperty(Property_Name).GetValue(selObj.TicketImpressoPor);
            else if (Nome.StartsWith("Operador"))
                data = selObj.Operador.GetType().GetProperty(Property_Name).GetValue(selObj.Operador);
            else if (Nome.StartsWith("Caixa"))
                data = selObj.Caixa.GetType().GetProperty(Property_Name).GetValue(selObj.Caixa);
            else if (Nome.StartsWith("NFe"))
                data = selObj.NFe.GetType().GetProperty(Property_Name).GetValue(selObj.NFe);
            else if (Nome.StartsWith("NFCe"))
                data = selObj.NFCe.GetType().GetProperty(Property_Name).GetValue(selObj.NFCe);
            else if (Nome.StartsWith("CFe"))
                data = selObj.CFe.GetType().GetProperty(Property_Name).GetValue(selObj.CFe);
            else if (Nome.StartsWith("Movimento_Mesa.Mesa"))
                data = selObj.Movimento_Mesa.Mesa.GetType().GetProperty(Property_Name).GetValue(selObj.Movimento_Mesa.Mesa);
            else if (Nome.StartsWith("Movimento_Mesa"))
                data = selObj.Movimento_Mesa.GetType().GetProperty(Property_Name).GetValue(selObj.Movimento_Mesa);
            else if (Nome.StartsWith("Filial"))
                data = selObj.Filial.GetType().GetProperty(Property_Name).GetValue(selObj.Filial);
            else if (Nome.StartsWith("Operacao"))
                data = selObj.Operacao.GetType().GetProperty(Property_Name).GetValue(selObj.Operacao);
            else if (Nome.StartsWith("Delivery.Entregador.Veiculo"))
                data = selObj.Delivery.Entregador.Veiculo.GetType().GetProperty(Property_Name).GetValue(selObj.Delivery.Entregador.Veiculo);
            else if (Nome.StartsWith("Delivery.Entregador"))
                data = selObj.Delivery.Entregador.GetType().GetProperty(Property_Name).GetValue(selObj.Delivery.Entregador);
            else if (Nome.StartsWith("Movimento_OS.OS_Situacao"))
                data = selObj.Movimento_OS.OS_Situacao.GetType().GetProperty(Property_Name).GetValue(selObj.Movimento_OS.OS_Situacao);
            else if (Nome.StartsWith("Movimento_OS.OS_Tipo"))
                data = selObj.Movimento_OS.OS_Tipo.GetType().GetProperty(Property_Name).GetValue(selObj.Movimento_OS.OS_Tipo);
            else if (Nome.StartsWith("Movimento_OS.Cadastro_Funcionario"))
                data = selObj.Movimento_OS.Cadastro_Funcionario.GetType().GetProperty(Property_Name).GetValue(selObj.Movimento_OS.Cadastro_Funcionario);
            else if (Nome.StartsWith("Movimento_OS.Alteracao_Funcionario"))
                data = selObj.Movimento_OS.Alteracao_Funcionario.GetType().GetProperty(Property_Name).GetValue(selObj.Movimento_OS.Alteracao_Funcionario);
            else if (Nome.StartsWith("Movimento_OS"))
                data = selObj.Movimento_OS.GetType().GetProperty(Property_Name).GetValue(selObj.Movimento_OS);
            else if (Nome.StartsWith(Tool.GETNAME<object>(i => selObj.EnderecoCobranca)))
                data = selObj.EnderecoCobranca.GetType().GetProperty(Property_Name).GetValue(selObj.EnderecoCobranca);
            else if (Nome.StartsWith(Tool.GETNAME<object>(i => selObj.EnderecoEntrega)))
                data = selObj.EnderecoEntrega.GetType().GetProperty(Property_Name).GetValue(selObj.EnderecoEntrega);
            else if (Nome.StartsWith(Tool.GETNAME<object>(i => selObj.getEnderecoPrincipalOrCobranca)))
                data = selObj.getEnderecoPrincipalOrCobranca.GetType().GetProperty(Property_Name).GetValue(selObj.getEnderecoPrincipalOrCobranca);
            else if (Nome.StartsWith(Tool.GETNAME<object>(i => selObj.getEnderecoPrincipalOrEntrega)))
                data = selObj.getEnderecoPrincipalOrEntrega.GetType().GetProperty(Property_Name).GetValue(selObj.getEnderecoPrincipalOrEntrega);
            else
                data = selObj.GetType().GetProperty(Property_Name).GetValue(selObj);

            // Decimals use the "n" format, so grouping and two decimals follow the current
            // culture. Dates go through toStringDateTimeOrEmpty, and everything else through
            // ToString.
            var text = string.Empty;
            if (data is decimal)
                text = ((decimal) data).ToString("n");
            else if (data is DateTime)
                text = ((DateTime) data).toStringDateTimeOrEmpty();
            else
                text = data.ToString();
            // The formatted text is then cut or padded to the field's width.
            return fixTexto(text);
        }

        /// <summary>
        /// Same pattern for a sale item: most prefixes resolve to objects hanging off
        /// selObj.Produto, Cor and Tamanho come from the product's SelectedGrade, and Vendedor
        /// comes from the item itself. Unmatched names read a property of the Movimento_Produto.
        /// </summary>
        public string getTexto(Movimento_Produto selObj)
        {
            dynamic data = null;
            if (Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.SEPARADOR.ToString()))
                data = ".".PadRight(Tamanho, '.');
            else if (Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.TEXTO_PERSONALIZADO.ToString()))
                data = Texto;
            else if (Nome.StartsWith("Produto."))
                data = selObj.Produto.GetType().GetProperty(Property_Name).GetValue(selObj.Produto);
            else if (Nome.StartsWith(Util.Tool.GETNAME<object>(i => selObj.Produto.InformacaoNutricional)))
                data = selObj.Produto.InformacaoNutricional.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.InformacaoNutricional);
            else if (Nome.StartsWith("Classe."))
                data = selObj.Produto.objClasse.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.objClasse);
            else if (Nome.StartsWith("Subclasse"))
                data = selObj.Produto.objSubclasse.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.objSubclasse);
            else if (Nome.StartsWith("Grupo"))
                data = selObj.Produto.objGrupo.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.objGrupo);
            else if (Nome.StartsWith("Familia"))
                data = selObj.Produto.objFamilia.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.objFamilia);
            else if (Nome.StartsWith("Marca"))
                data = selObj.Produto.objMarca.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.objMarca);
            else if (Nome.StartsWith("Cor"))
                data = selObj.Produto.SelectedGrade.Cor.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.SelectedGrade.Cor);
            else if (Nome.StartsWith("Tamanho"))
                data = selObj.Produto.SelectedGrade.Tamanho.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.SelectedGrade.Tamanho);
            else if (Nome.StartsWith("CEST"))
                data = selObj.Produto.CESTobj.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.CESTobj);
            else if (Nome.StartsWith("Unidade"))
                data = selObj.Produto.Unidade.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.Unidade);
            else if (Nome.StartsWith("Vendedor"))
                data = selObj.Vendedor.GetType().GetProperty(Property_Name).GetValue(selObj.Vendedor);
            else if (Nome.StartsWith("ClasseImposto"))
                data = selObj.Produto.ClasseImposto.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.ClasseImposto);
            else if (Nome.StartsWith("ProdutoImendes"))
                data = selObj.Produto.ProdutoImendes.GetType().GetProperty(Property_Name).GetValue(selObj.Produto.ProdutoImendes);
            else
                data = selObj.GetType().GetProperty(Property_Name).GetValue(selObj);
            // Formatting is the same as in the Movimento overload.
            var text = string.Empty;
            if (data is decimal)
                text = ((decimal) data).ToString("n");
            else if (data is DateTime)
                text = ((DateTime) data).toStringDateTimeOrEmpty();
            else
                text = data.ToString();
            return fixTexto(text);
        }

        /// <summary>
        /// For a cash register entry, Filial comes from the session's Login.get.Filial, not from
        /// selObj. The other prefixes read the wrapper's user, customer or register, and unmatched
        /// names read the wrapper itself.
        /// </summary>
        public string getTexto(Financeiro_CaixaWrapper selObj)
        {
            dynamic data = null;
            if (Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.SEPARADOR.ToString()))
                data = ".".PadRight(Tamanho, '.');
            else if (Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.TEXTO_PERSONALIZADO.ToString()))
                data = Texto;
            else if (Nome.StartsWith("Filial"))
                data = Login.get.Filial.GetType().GetProperty(Property_Name).GetValue(Login.get.Filial);
            else if (Nome.StartsWith("UsuarioCaixa"))
                data = selObj.UsuarioCaixa.GetType().GetProperty(Property_Name).GetValue(selObj.UsuarioCaixa);
            else if (Nome.StartsWith("Cliente"))
                data = selObj.Cliente.GetType().GetProperty(Property_Name).GetValue(selObj.Cliente);
            else if (Nome.StartsWith("Financeiro_Caixa.Caixa"))
                data = selObj.Financeiro_Caixa.Caixa.GetType().GetProperty(Property_Name).GetValue(selObj.Financeiro_Caixa.Caixa);
            else
                data = selObj.GetType().GetProperty(Property_Name).GetValue(selObj);
            var text = string.Empty;
            if (data is decimal)
                text = ((decimal) data).ToString("n");
            else if (data is DateTime)
                text = ((DateTime) data).toStringDateTimeOrEmpty();
            else
                text = data.ToString();
            return fixTexto(text);
        }

        /// <summary>
        /// No prefix routing and no SEPARADOR or custom-text handling: every name reads
        /// Property_Name from the Financeiro_Conta itself, so "Cliente.Nome" would read the
        /// account's own Nome. Dates use toStringOrEmpty here instead of toStringDateTimeOrEmpty.
        /// </summary>
        public string getTexto(Financeiro_Conta selObj)
        {
            dynamic data = null;
            data = selObj.GetType().GetProperty(Property_Name).GetValue(selObj);
            var text = string.Empty;
            if (data is decimal)
                text = ((decimal) data).ToString("n");
            else if (data is DateTime)
                text = ((DateTime) data).toStringOrEmpty();
            else
                text = data.ToString();
            return fixTexto(text);
        }

        /// <summary>
        /// String view of Alinhamento for controls that bind text. The setter uses int.Parse, so a
        /// non-numeric value throws FormatException and leaves Alinhamento unchanged.
        /// </summary>
        public string getAlinhamentoStr
        {
            get => Alinhamento.ToString();
            set => Alinhamento = int.Parse(value);
        }

        /// <summary>
        /// Maps Nome to a grid column field name. Estoque., Compra. and Venda. all map to
        /// "Produto.Codigo". Pedido. and Precos. become a 1-based position in the supplied list:
        /// with ["Pedido.A","Pedido.B"], "Pedido.B" gives "Pedido_2", and a name that is not found
        /// gives index -1, so "Pedido_0". Without a list they fall through to the last rule.
        /// </summary>
        public string newGetField_Name(System.Collections.Generic.List<string> listFiliaisPedido = null)
        {
            if (Nome.StartsWith("Estoque.") || Nome.StartsWith("Compra.") || Nome.StartsWith("Venda.")) return "Produto.Codigo";
            if (Nome.StartsWith("Pedido.") && listFiliaisPedido != null) return "Pedido_" + (listFiliaisPedido.FindIndex(i => i.Equals(Nome)) + 1);
            if (Nome.StartsWith("Precos.") && listFiliaisPedido != null) return "Preco_" + (listFiliaisPedido.FindIndex(i => i.Equals(Nome)) + 1);
            // Replace removes every occurrence of "Produto.", not only the leading one;
            // "Produto.Descricao" becomes "Descricao".
            if (Nome.StartsWith("Produto.")) return Nome.Replace("Produto.", "");
            if (Nome.StartsWith("Cliente.")) return Nome.Replace("Cliente.", "");
            // Dots become double underscores: "Vendedor.Nome" becomes "Vendedor__Nome".
            return Nome.Replace(".", "__");
        }

        /// <summary>
        /// Same first three rules as newGetField_Name, but every other name is returned as the
        /// dotted path, without stripping or replacing anything.
        /// </summary>
        public string getField_Name(System.Collections.Generic.List<string> listFiliaisPedido = null)
        {
            if (Nome.StartsWith("Estoque.") || Nome.StartsWith("Compra.") || Nome.StartsWith("Venda.")) return "Produto.Codigo";
            if (Nome.StartsWith("Pedido.") && listFiliaisPedido != null) return "Pedido_" + (listFiliaisPedido.FindIndex(i => i.Equals(Nome)) + 1);
            if (Nome.StartsWith("Precos.") && listFiliaisPedido != null) return "Preco_" + (listFiliaisPedido.FindIndex(i => i.Equals(Nome)) + 1);
            return Nome;
        }

        /// <summary>
        /// Operacao fields in the item view sit under the movement: "Operacao.Nome" becomes
        /// "Movimento.Operacao.Nome".
        /// </summary>
        public string getFieldNameMovimentoProdutoWrapper()
        {
            if (Nome.StartsWith("Operacao"))
                return "Movimento." + Nome;

            return Nome;
        }

        /// <summary>
        /// Builds the column caption for the item view. Tests run in order, so the three specific
        /// item getters are tested before the general "Movimento_Produto." rule.
        /// "Movimento_Produto." does not start with "Movimento." because an underscore follows, so
        /// the first rule does not catch it.
        /// </summary>
        public string getHeaderTextMovimentoProdutoWrapper()
        {
            // Takes the last segment and turns underscores into spaces: "Movimento.Data_Emissao"
            // becomes "Mov - Data Emissao".
            if (Nome.StartsWith("Movimento."))
                return "Mov - " + Nome.Substring(Nome.LastIndexOf('.') + 1).Replace('_', ' ');
            if (Nome.EndsWith(Util.Tool.GETNAME<string>(i => new Movimento_ProdutoWrapper().Movimento_Produto.getQtde_str)))
                return "Item - Qtde";
            if (Nome.EndsWith(Util.Tool.GETNAME<string>(i => new Movimento_ProdutoWrapper().Movimento_Produto.getStrValor_Unit)))
                return "Item - Valor Unit";
            if (Nome.EndsWith(Util.Tool.GETNAME<string>(i => new Movimento_ProdutoWrapper().Movimento_Produto.getStrValorFinal)))
                return "Item - Valor Final";
            if (Nome.StartsWith("Movimento_Produto."))
                return "Item - " + Nome.Substring(Nome.LastIndexOf('.') + 1).Replace('_', ' ');
            // Dots become separators: "Operacao.Nome" becomes "Operacao - Nome".
            if (Nome.StartsWith("Operacao.") || Nome.StartsWith(Util.Tool.GETNAME<object>(i => new Movimento_ProdutoWrapper().Cliente) + ".") || Nome.StartsWith(Util.Tool.GETNAME<object>(i => new Movimento_ProdutoWrapper().Vendedor) + "."))
                return Nome.Replace(".", " - ");
            if (Nome.Equals(Util.Tool.GETNAME<string>(i => new Movimento_ProdutoWrapper().getSaldo_Anterior)) || Nome.Equals(Util.Tool.GETNAME<string>(i => new Movimento_ProdutoWrapper().getSaldo_Final)))
                return Nome.Replace("get", "").Replace('_', ' ');
            return Property_Name;
        }

        /// <summary>
        /// Caption for the movement list. Note-number columns get the document type, some flag and
        /// image columns get short or empty captions, and every other name goes through
        /// formatHeader. Checks on Nome compare the whole path, while checks on Property_Name
        /// compare only the last segment.
        /// </summary>
        public string getHeaderTextMovimento()
        {
            if (Nome.Equals(Util.Tool.GETNAME<object>(i => new Movimento().NFCe) + "." + Util.Tool.GETNAME<int>(i => new Movimento().NFCe.Numero_Nota)))
                return "NFC-e";
            if (Nome.Equals(Util.Tool.GETNAME<object>(i => new Movimento().NFe) + "." + Util.Tool.GETNAME<int>(i => new Movimento().NFe.Numero_Nota)))
                return "NF-e";
            if (Nome.Equals(Util.Tool.GETNAME<object>(i => new Movimento().CFe) + "." + Util.Tool.GETNAME<string>(i => new Movimento().CFe.getCfeNumeroNota)))
                return "CF-e";
            if (Nome.Equals(Util.Tool.GETNAME<object>(i => new Movimento().NFSe) + "." + Util.Tool.GETNAME<int>(i => new Movimento().NFSe.Numero_Nota)))
                return "NFS-e";
            if (Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Movimento().NFSe.NFe_Situacao)))
                return string.Empty;
            if (Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Movimento_NFe().getStringCancelado)))
                return formatHeader(Nome.Replace("getString", ""));
            if (Property_Name.Equals(Util.Tool.GETNAME<bool>(i => new Movimento().Efetivado)))
                return "E";
            if (Property_Name.Equals(Util.Tool.GETNAME<bool>(i => new Movimento().Desefetivado)))
                return "D";
            if (Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Movimento().getImageSituacaoSource)))
                return string.Empty;
            // Movimento_OS fields are shortened to "OS" and drop "getStr" before formatting;
            // because this test comes first, they never reach the ticket checks below.
            if (Nome.StartsWith("Movimento_OS."))
                return formatHeader(Nome.Replace("Movimento_OS", "OS").Replace("getStr", ""));
            if (Property_Name.Equals(Util.Tool.GETNAME<bool>(i => new Movimento().TicketImpresso)))
                return "TI";
            if (Property_Name.Equals(Util.Tool.GETNAME<DateTime>(i => new Movimento().TicketImpressoData)) || Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Movimento().getTicketImpressoDataHora)))
                return "TI - Data";
            if (Property_Name.Equals(Util.Tool.GETNAME<int>(i => new Movimento().TicketImpressoPor.Codigo)))
                return "TI - Código";
            if (Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Movimento().TicketImpressoPor.Nome)))
                return "TI - Nome";
            return formatHeader(Nome);
        }

        /// <summary>
        /// Dots become " - ", then underscores become spaces, then every "get" is removed:
        /// "Cliente.getNome_Fantasia" becomes "Cliente - Nome Fantasia".
        /// </summary>
        private string formatHeader(string textHeader)
        {
            return textHeader.Replace(".", " - ").Replace("_", " ").Replace("get", "");
        }

        /// <summary>
        /// In the sales view the customer is bound through Cli_For, the same property the Movimento
        /// getTexto reads for "Cliente" fields: "Cliente.Nome" becomes "Cli_For.Nome".
        /// </summary>
        public string getFieldNameSaidasView()
        {
            return Nome.Contains("Cliente.") ? Nome.Replace("Cliente.", "Cli_For.") : Nome;
        }

        /// <summary>
        /// Only Pedido. and Precos. columns can be edited; these are the ones newGetField_Name maps
        /// to numbered columns when a list is given.
        /// </summary>
        public DevExpress.Utils.DefaultBoolean getAllow_Edit()
        {
            return Nome.StartsWith("Pedido.") || Nome.StartsWith("Precos.") ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }

        /// <summary>
        /// Sorting is turned off for marca, sparkline and price columns, for computed product
        /// getters ("Produto.get…") and for getCodigo_PadraoFilial; everything else sorts.
        /// </summary>
        public DevExpress.Utils.DefaultBoolean getAllowSort()
        {
            return Nome.StartsWith("Marca.") ||
                   Nome.StartsWith("Sparkline.") ||
                   Nome.StartsWith("Precos.") ||
                   Nome.StartsWith("Produto.get") ||
                   Nome.StartsWith("getCodigo_PadraoFilial")
                ? DevExpress.Utils.DefaultBoolean.False
                : DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>
        /// Two rules. Dotted names sort only if they are on the allow list, compared with full
        /// names built by Tool.GetFullName or by their ending. Names without a dot sort unless they
        /// are on the deny list below.
        /// </summary>
        public DevExpress.Utils.DefaultBoolean getAllowSortSaidasView()
        {
            if (Nome.Contains("."))
                return Nome.Equals("Cliente.Nome") ||
                       Nome.Equals(Util.Tool.GetFullName<string>(i => new Operacao().Nome)) ||
                       Nome.EndsWith("getCfeNumeroNota") ||
                       Nome.EndsWith("Numero_Nota") ||
                       Nome.Equals(Util.Tool.GetFullName<string>(i => new Movimento_OS().getStr_DataCadastro)) ||
                       Nome.Equals(Util.Tool.GetFullName<string>(i => new Movimento_OS().getStr_DataPrevisao)) ||
                       Nome.Equals(Util.Tool.GetFullName<string>(i => new Movimento_OS().getStr_DataConclusao)) ||
                       Nome.Equals(Util.Tool.GetFullName<int>(i => new Movimento_OS().Codigo_OS))
                    ? DevExpress.Utils.DefaultBoolean.True
                    : DevExpress.Utils.DefaultBoolean.False;
            // These are properties of the movement itself; the Recebido_ totals listed here are
            // the ones HasMovimentoFinanceiro flags.
            return Property_Name.Equals("Observacoes_Nota_Print") ||
                   Property_Name.Equals("getQtde_Itens") ||
                   Property_Name.Equals("getQtde_Total") ||
                   Property_Name.Equals("getTroca__Total_Final") ||
                   Property_Name.Equals("getTotalDescontoAndPromocao") ||
                   Property_Name.Equals("getTotalDescontoPerc") ||
                   Property_Name.Equals("getValorOutroNfe") ||
                   Property_Name.Equals("getTotalProdutoMenosComissao") ||
                   Property_Name.Equals("getTotalPromocaoPerc") ||
                   Property_Name.Equals("Recebido_Cartao") ||
                   Property_Name.Equals("Recebido_CartaoCredito") ||
                   Property_Name.Equals("Recebido_CartaoDebito") ||
                   Property_Name.Equals("Recebido_Cheques") ||
                   Property_Name.Equals("Recebido_Dinheiro") ||
                   Property_Name.Equals("Recebido_Parcelamento") ||
                   Property_Name.Equals("Recebido_Troco") ||
                   Property_Name.Equals("getValorFreteNfe") ||
                   Property_Name.Equals("getDataHora")
                ? DevExpress.Utils.DefaultBoolean.False
                : DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>
        /// The auto-filter row is turned off for the same groups that are remapped or numbered
        /// elsewhere (prices, stock, purchases, sales, orders) and for sparkline and branch-code
        /// columns.
        /// </summary>
        public bool getAllow_AutoFilter()
        {
            return !Nome.StartsWith("Precos.") &&
                   !Nome.StartsWith("Estoque.") &&
                   !Nome.StartsWith("Compra.") &&
                   !Nome.StartsWith("Venda.") &&
                   !Nome.StartsWith("Pedido.") &&
                   !Nome.StartsWith("getCodigo_PadraoFilial") &&
                   !Nome.StartsWith("Sparkline.");
        }

        /// <summary>
        /// Caption for the financial grid. tipoPagarReceber defaults to PAGAR, which labels
        /// customer columns "Fornecedor"; any other value labels them "Cliente". Specific account
        /// properties get fixed captions, a few get empty ones, and other names fall back to
        /// formatHeader.
        /// </summary>
        public string getHeaderTextFinanceiro(Financeiro_Conta.PAGAR_RECEBER tipoPagarReceber = Financeiro_Conta.PAGAR_RECEBER.PAGAR)
        {
            if (Property_Name.Equals(Util.Tool.GETNAME<int>(i => new Financeiro_Conta().AdministradoraCartao__Codigo)))
                return "Admin. Cartão - Código";
            if (Property_Name.Equals(Util.Tool.GETNAME<DateTime>(i => new Financeiro_Conta().DataCompetencia)))
                return "Competência";
            if (Property_Name.Equals(Util.Tool.GETNAME<decimal>(i => new Financeiro_Conta().getDesconto_Calculado)))
                return "Desconto";
            if (Property_Name.Equals(Util.Tool.GETNAME<bool>(i => new Financeiro_Conta().ConfirmacaoEntregue)))
                return "Entregue";
            if (Property_Name.Equals(Util.Tool.GETNAME<decimal>(i => new Financeiro_Conta().getJuros_Calculado)))
                return "Juros";
            if (Property_Name.Equals(Util.Tool.GETNAME<decimal>(i => new Financeiro_Conta().ValorLiquido)))
                return "Valor Líquido";
            if (Property_Name.Equals(Util.Tool.GETNAME<decimal>(i => new Financeiro_Conta().getValor_Final_Calculado)))
                return "Valor Final";
            if (Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Financeiro_Conta().Cliente.getFormatCNPJ)))
                return tipoPagarReceber.Equals(Financeiro_Conta.PAGAR_RECEBER.PAGAR) ? "Fornecedor - CNPJ" : "Cliente - CNPJ";
            if (Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Financeiro_Conta().Cliente.Fax)))
                return tipoPagarReceber.Equals(Financeiro_Conta.PAGAR_RECEBER.PAGAR) ? "Fornecedor - Celular" : "Cliente - Celular";
            if (Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Financeiro_Conta().getStatusVencimento)) ||
                Property_Name.Equals(Util.Tool.GETNAME<object>(i => new Financeiro_Conta().Plano_Conta.getBrush)) ||
                Property_Name.Equals(Util.Tool.GETNAME<string>(i => new Financeiro_Conta().getStatusVencimento)))
                return string.Empty;
            // Only the "Cliente." part is replaced and formatHeader is not applied: "Cliente.Nome"
            // becomes "Fornecedor - Nome" for payables and "Cliente - Nome" for receivables.
            if (Nome.Contains("Cliente."))
                return tipoPagarReceber.Equals(Financeiro_Conta.PAGAR_RECEBER.PAGAR) ? Nome.Replace("Cliente.", "Fornecedor - ") : Nome.Replace("Cliente.", "Cliente - ");
            return formatHeader(Nome);
        }

        /// <summary>
        /// Any field whose name contains getBrush is bound to the plain "getBrush" column, whatever
        /// its prefix.
        /// </summary>
        public string getFieldNameFinanceiroView()
        {
            return Nome.Contains("getBrush") ? "getBrush" : Nome;
        }

        /// <summary>
        /// True when Grupo is one of the listed print sections (header, items, footer, exchange,
        /// inputs, add-ons, receivables and their headers or footers). The list is rebuilt on every
        /// call.
        /// </summary>
        public bool isItemImpressao()
        {
            var ListOfGroups = new System.Collections.Generic.List<int>
            {
                (int) LayoutImpressao.GRUPO.CABECALHO,
                (int) LayoutImpressao.GRUPO.ITEMS_CAB,
                (int) LayoutImpressao.GRUPO.ITENS,
                (int) LayoutImpressao.GRUPO.RODAPE,
                (int) LayoutImpressao.GRUPO.TROCA_CAB,
                (int) LayoutImpressao.GRUPO.TROCA,
                (int) LayoutImpressao.GRUPO.INSUMOS_CAB,
                (int) LayoutImpressao.GRUPO.INSUMOS,
                (int) LayoutImpressao.GRUPO.ADICIONAIS_INSUMOS_CAB,
                (int) LayoutImpressao.GRUPO.ADICIONAIS_INSUMOS,
                (int) LayoutImpressao.GRUPO.RECEBIVEIS_CABECALHO,
                (int) LayoutImpressao.GRUPO.ITENS_RECEBIVEIS_CABECALHO,
                (int) LayoutImpressao.GRUPO.RECEBIVEIS,
                (int) LayoutImpressao.GRUPO.RECEBIVEIS_RODAPE,
            };
            return ListOfGroups.Contains(Grupo);
        }

        /// <summary>
        /// Stored in FontFamily as an int; each Description carries the font family name to show.
        /// </summary>
        public enum FONT_FAMILY
        {
            [Description("Courier New")]
            COURIER = 0,
            [Description("Arial")]
            ARIAL = 1,
            [Description("Segoe UI")]
            SEGOE = 2
        }

        /// <summary>
        /// Values are powers of two matching System.Drawing.FontStyle, so a stored FontStyle can
        /// combine them: Bold plus Italic is 3.
        /// </summary>
        public enum FONT_STYLE
        {
            [Description("Regular")]
            Regular = 0,
            [Description("Negrito")]
            Bold = 1,
            [Description("Itálico")]
            Italic = 2,
            [Description("Sublinhado")]
            Underline = 4,
            [Description("Tachado")]
            Strikeout = 8
        }

        /// <summary>
        /// CENTRALIZADO and Centro are aliases of CENTRO (2), and Left is an alias of ESQUERDA (0),
        /// so more than one name maps to the same stored number.
        /// </summary>
        public enum ALINHAMENTO
        {
            ESQUERDA = 0,
            DIREITA = 1,
            CENTRO = 2,
            CENTRALIZADO = CENTRO,
            Centro = CENTRO,
            Left = ESQUERDA
        }
    }
}
