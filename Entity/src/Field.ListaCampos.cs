/*
 * Builds a list of Field descriptors, one per value that can be picked by its label, each pairing
 * a display label with a path string, a TypeObjetos category, two boolean flags and a final "E"
 * argument. A path is either a literal prefix joined to what Tool.GETNAME returns for the member
 * named inside a lambda, or the ToString() text of a LayoutImpressao.CUSTOM_FIELDS constant when
 * no single member stands behind the value. The lambdas close over fresh sample objects created at
 * the top of the getter. Nothing is cached, so every read of listFields rebuilds the whole list.
 */
using System;
using System.Linq.Expressions;
using Util;
using System.Collections.Generic;

namespace Entity
{
    public partial class Field : Util.CustomClasses.ItemCombobox
    {
        /// <summary>
        /// Static getter-only property with no backing field in this part of the class, so each
        /// access runs the whole body below. Each read allocates five sample objects and a new
        /// List&lt;Field&gt;, then appends every entry again. Two reads therefore return two
        /// distinct lists holding distinct Field objects. A caller may add to, remove from or
        /// reorder a returned list without affecting later reads. A caller that reads the property
        /// inside a loop pays the full construction cost on every pass, so keeping the returned
        /// reference is cheaper than reading it again.
        /// </summary>
        public static List<Field> listFields
        {
            get
            {
                // Sample sale object that every Movimento-side lambda below closes over. Its
                // navigation members (Filial, Cli_For, NFe, NFCe, CFe, Movimento_Mesa,
                // Movimento_OS, Delivery and others) appear only inside lambda bodies passed to
                // Tool.GETNAME; this getter never reads them itself. Because the member chains are
                // written against this instance, the compiler checks each one against the real
                // Movimento type. Renaming or removing a Movimento member therefore stops this
                // file from compiling until the matching entry is updated.
                Movimento selObj = new Movimento();
                // Sample item object for the Movimento Produto, Produto, classification,
                // nutrition, unit and item-vendor entries. Its chains run several levels deep,
                // such as Produto.SelectedGrade.Cor and Produto.InformacaoNutricional. Like the
                // chains on the sale sample, they appear only inside lambda bodies.
                Movimento_Produto selObjMP = new Movimento_Produto();
                // Sample wrapper used only by the two Histórico entries near the end, which name
                // its getSaldo_Anterior and getSaldo_Final members. Neither of those entries adds
                // a literal prefix to its path.
                Movimento_ProdutoWrapper selObjMPWrapper = new Movimento_ProdutoWrapper();
                // Sample receivable wrapper behind the Recebível section: its Filial,
                // UsuarioCaixa, Financeiro_Caixa.Caixa and Cliente chains, plus the SomaValor,
                // SomaDesconto, SomaJuros and SomaValorFinal totals. Entries built from it reuse
                // the literal prefixes of the sale entries ("Filial.", "Cliente."). The category
                // passed with each entry is therefore what tells the two groups apart.
                Financeiro_CaixaWrapper selObjRecebivel = new Financeiro_CaixaWrapper();
                // Sample account object for the Financeiro entries, including its Plano_Conta and
                // Cliente sub-objects. Several members named below end in a double underscore plus
                // Codigo (Plano_Conta__Codigo, Filial__Codigo, Vendedor__Codigo, Caixa__Codigo).
                // Those entries take the code straight from the account object without going
                // through a sub-object.
                Financeiro_Conta selObjFinanceiroConta = new Financeiro_Conta();

                // Entries are appended in a fixed order. Labels are not unique across the whole
                // list: "Filial - Codigo", "Cliente - Codigo", "Vendedor - Nome", "Cliente - Saldo
                // devedor" and "MelleTia - Logo" each appear twice, separated only by their
                // TypeObjetos category. Any lookup by label alone can match more than one entry.
                List<Field> list = new List<Field>();
                // Every entry takes the same shape: label, path, category, two flags and "E". The
                // lambda's parameter i is never used; only the member touched by the body matters.
                // Its declared type (int here; string, long, DateTime, decimal, bool, Guid or
                // object elsewhere) does not have to match that member's type. In C#, an
                // explicitly typed lambda parameter places no constraint on what the body
                // evaluates to, and some entries below pair object with a text-valued getter.
                list.Add(new Field("Filial - Codigo", "Filial." + Tool.GETNAME((int i) => selObj.Filial.Codigo), TypeObjetos.FILIAL, true, true, "E"));
                // The "Filial." text is a hand-typed literal and is not tied to the lambda. If the
                // Filial navigation member were renamed, the lambda would need updating to
                // compile, but the prefix string would stay as written. The same holds for every
                // literal prefix in the list.
                list.Add(new Field("Filial - Nome", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Nome), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Razão", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Razao), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Fantasia", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Fantasia), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Endereço", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Endereco), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Número", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Num), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Complemento", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Comp), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Bairro", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Bairro), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Cidade", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Cidade), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - UF", "Filial." + Tool.GETNAME((string i) => selObj.Filial.UF), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - CNPJ", "Filial." + Tool.GETNAME((string i) => selObj.Filial.CNPJ), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Inscricao_Estadual", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Inscricao_Estadual), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Inscricao Municipal", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Inscricao_Municipal), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Telefone", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Telefone), TypeObjetos.FILIAL, true, true, "E"));
                // The logo sits inside the Filial block, but its path is the FILIAL_LOGO
                // constant's text and its category is CUSTOM_FIELD, not FILIAL. Any filter on the
                // FILIAL category leaves it out even though its label starts with "Filial -". Both
                // flags are false here, as they are for every custom-field entry except
                // CREDITO_CLIENTE, SEPARADOR and TEXTO_PERSONALIZADO.
                list.Add(new Field("Filial - Logo", LayoutImpressao.CUSTOM_FIELDS.FILIAL_LOGO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                // CEP is appended after the logo rather than beside the other address parts. Any
                // display that keeps list order without sorting shows it in that position.
                list.Add(new Field("Filial - CEP", "Filial." + Tool.GETNAME((string i) => selObj.Filial.CEP), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Telefone 2", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Telefone2), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Email Comercial", "Filial." + Tool.GETNAME((string i) => selObj.Filial.EmailComercial), TypeObjetos.FILIAL, true, true, "E"));
                list.Add(new Field("Filial - Site", "Filial." + Tool.GETNAME((string i) => selObj.Filial.Site), TypeObjetos.FILIAL, true, true, "E"));
                // Customer entries use the "Cliente." literal while the lambda reaches the
                // customer through Cli_For. The prefix and the navigation member are therefore
                // different words. Changing one does not change the other, so a maintainer
                // renaming Cli_For must still leave the literal as it is, or change it on purpose.
                // The code here is typed long in the lambda, while the Filial code uses int.
                list.Add(new Field("Cliente - Codigo", "Cliente." + Tool.GETNAME((long i) => selObj.Cli_For.Codigo), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Nome", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Nome), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Fantasia", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Fantasia), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Endereço", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Endereco), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Número", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Numero), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Complemento", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Complemento), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Referência", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.PontoReferencia), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Bairro", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Bairro), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Cidade", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Cidade), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - UF", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.UF), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - CEP", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.CEP), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - CNPJ", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.CNPJ), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Inscricao Estadual", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Inscricao), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Fone 1", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Fone1), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Fone 2", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Fone2), TypeObjetos.CLIENTE, true, true, "E"));
                // The label says Celular, but the member named is Fax. Whatever that member holds
                // is what this entry points at; the label text alone does not show that. The
                // receivable customer block and the account customer block repeat this same
                // pairing.
                list.Add(new Field("Cliente - Celular", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Fax), TypeObjetos.CLIENTE, true, true, "E"));
                // Date-valued customer members (Nascimento, DataLembrete, DataCadastro,
                // DataAlteracao and the credit-check dates further down) are declared with a
                // DateTime lambda parameter. The path is built the same way as for text members,
                // and the category is still CLIENTE.
                list.Add(new Field("Cliente - Nascimento", "Cliente." + Tool.GETNAME((DateTime i) => selObj.Cli_For.Nascimento), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Contato", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Contato), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Data Lembrete", "Cliente." + Tool.GETNAME((DateTime i) => selObj.Cli_For.DataLembrete), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Data Cadastro", "Cliente." + Tool.GETNAME((DateTime i) => selObj.Cli_For.DataCadastro), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Data Alteração", "Cliente." + Tool.GETNAME((DateTime i) => selObj.Cli_For.DataAlteracao), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Email", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Email), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Email NFe", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.EmailNFe), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Salário", "Cliente." + Tool.GETNAME((decimal i) => selObj.Cli_For.Salario), TypeObjetos.CLIENTE, true, true, "E"));
                // Two credit entries sit side by side. The first names the stored Limite_Credito
                // member. The next takes its path from the CREDITO_CLIENTE constant, not from a
                // member.
                list.Add(new Field("Cliente - Limite credito", "Cliente." + Tool.GETNAME((decimal i) => selObj.Cli_For.Limite_Credito), TypeObjetos.CLIENTE, true, true, "E"));
                // This is the one custom-field constant filed under the CLIENTE category with both
                // flags true. Code that selects custom fields by the CUSTOM_FIELD category does
                // not see it, while code that selects CLIENTE entries does, even though its path
                // is a constant's text rather than a member name.
                list.Add(new Field("Cliente - Crédito disponível", LayoutImpressao.CUSTOM_FIELDS.CREDITO_CLIENTE.ToString(), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Desconto %", "Cliente." + Tool.GETNAME((decimal i) => selObj.Cli_For.Desc_Percentual), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Dia base", "Cliente." + Tool.GETNAME((int i) => selObj.Cli_For.Dia_Base), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Contador nome", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.NomeContador), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Contador e-mail", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.EmailContador), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Passaporte", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Passaporte), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Frete conta", "Cliente." + Tool.GETNAME((int i) => selObj.Cli_For.Frete_Conta), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Frete valor", "Cliente." + Tool.GETNAME((decimal i) => selObj.Cli_For.Frete_Valor), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Frete percentual", "Cliente." + Tool.GETNAME((decimal i) => selObj.Cli_For.Frete_Perc), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Situação SPC", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Situacao_Spc), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Cód. Consulta SPC", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.CodigoConsultaSpc), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Data Consulta SPC", "Cliente." + Tool.GETNAME((DateTime i) => selObj.Cli_For.DataConsultaSpc), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Validade Consulta SPC", "Cliente." + Tool.GETNAME((DateTime i) => selObj.Cli_For.DataValidadeConsultaSpc), TypeObjetos.CLIENTE, true, true, "E"));
                // getObsTicket, getSexo and the other get-prefixed names used as lambda bodies are
                // referenced without parentheses. For the body to compile they must be properties
                // or fields, so their names enter the path exactly like stored members do.
                list.Add(new Field("Cliente - Observação", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.getObsTicket), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Observação Financeiro", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.ObsFinanceiro), TypeObjetos.CLIENTE, true, true, "E"));
                // Receituário and Saldo devedor sit inside the customer block but use the
                // CUSTOM_FIELD category with both flags false. Like the Filial logo, they drop out
                // of any filter on CLIENTE.
                list.Add(new Field("Cliente - Receituário", LayoutImpressao.CUSTOM_FIELDS.RECEITUARIO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("Cliente - Saldo devedor", LayoutImpressao.CUSTOM_FIELDS.SALDO_DEVEDOR.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("Cliente - Sexo", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.getSexo), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Profissão", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Profissao), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Empresa", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.EmpresaTrabalho), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Cargo", "Cliente." + Tool.GETNAME((string i) => selObj.Cli_For.Cargo), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente - Admissão", "Cliente." + Tool.GETNAME((DateTime i) => selObj.Cli_For.Admissao), TypeObjetos.CLIENTE, true, true, "E"));
                // The two commissioned-customer slots are appended in 1, 2, 1, 2 order: both
                // codes, then both names. All four use the CLIENTE category, so only the
                // ClienteComissionado1 and ClienteComissionado2 prefixes keep them apart from each
                // other and from the main customer entries.
                list.Add(new Field("Cliente comissionado 1 - Codigo", "ClienteComissionado1." + Tool.GETNAME((long i) => selObj.ClienteComissionado1.Codigo), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente comissionado 2 - Codigo", "ClienteComissionado2." + Tool.GETNAME((long i) => selObj.ClienteComissionado2.Codigo), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente comissionado 1 - Nome", "ClienteComissionado1." + Tool.GETNAME((string i) => selObj.ClienteComissionado1.Nome), TypeObjetos.CLIENTE, true, true, "E"));
                list.Add(new Field("Cliente comissionado 2 - Nome", "ClienteComissionado2." + Tool.GETNAME((string i) => selObj.ClienteComissionado2.Nome), TypeObjetos.CLIENTE, true, true, "E"));
                // Operação, Operador, Vendedor and Caixa follow the same pattern: a code and a
                // name read from the matching sub-object of the sale, each group under its own
                // category and its own literal prefix. Operação adds two observation texts,
                // ObsFiscais and ObsNFCe.
                list.Add(new Field("Operação - Codigo", "Operacao." + Tool.GETNAME((int i) => selObj.Operacao.Codigo), TypeObjetos.OPERACAO, true, true, "E"));
                list.Add(new Field("Operação - Nome", "Operacao." + Tool.GETNAME((string i) => selObj.Operacao.Nome), TypeObjetos.OPERACAO, true, true, "E"));
                list.Add(new Field("Operação - Observações", "Operacao." + Tool.GETNAME((string i) => selObj.Operacao.ObsFiscais), TypeObjetos.OPERACAO, true, true, "E"));
                list.Add(new Field("Operação - Observações NFCe", "Operacao." + Tool.GETNAME((string i) => selObj.Operacao.ObsNFCe), TypeObjetos.OPERACAO, true, true, "E"));
                list.Add(new Field("Operador - Codigo", "Operador." + Tool.GETNAME((int i) => selObj.Operador.Codigo), TypeObjetos.OPERADOR, true, true, "E"));
                list.Add(new Field("Operador - Nome", "Operador." + Tool.GETNAME((string i) => selObj.Operador.Nome), TypeObjetos.OPERADOR, true, true, "E"));
                list.Add(new Field("Vendedor - Codigo", "Vendedor." + Tool.GETNAME((int i) => selObj.Vendedor.Codigo), TypeObjetos.VENDEDOR, true, true, "E"));
                list.Add(new Field("Vendedor - Nome", "Vendedor." + Tool.GETNAME((string i) => selObj.Vendedor.Nome), TypeObjetos.VENDEDOR, true, true, "E"));
                list.Add(new Field("Caixa - Codigo", "Caixa." + Tool.GETNAME((int i) => selObj.Caixa.Codigo), TypeObjetos.CAIXA, true, true, "E"));
                list.Add(new Field("Caixa - Nome", "Caixa." + Tool.GETNAME((string i) => selObj.Caixa.Nome), TypeObjetos.CAIXA, true, true, "E"));
                // The TicketImpressao category spans two path styles. The first two entries go
                // through the TicketImpressoPor sub-object with that literal prefix. The next
                // three name members of the sale itself with no prefix. The category therefore
                // does not imply which kind of path an entry carries.
                list.Add(new Field("Ticket impresso - Funcionário código", "TicketImpressoPor." + Tool.GETNAME((int i) => selObj.TicketImpressoPor.Codigo), TypeObjetos.TicketImpressao, true, true, "E"));
                list.Add(new Field("Ticket impresso - Funcionário nome", "TicketImpressoPor." + Tool.GETNAME((string i) => selObj.TicketImpressoPor.Nome), TypeObjetos.TicketImpressao, true, true, "E"));
                // From here the sale's own members are named directly, with no literal prefix in
                // front of GETNAME's result. Paths in this part of the list are only what GETNAME
                // returns.
                list.Add(new Field("Ticket impresso - Impressão", Tool.GETNAME((bool i) => selObj.TicketImpresso), TypeObjetos.TicketImpressao, true, true, "E"));
                list.Add(new Field("Ticket impresso - Data da impressão", Tool.GETNAME((DateTime i) => selObj.TicketImpressoData), TypeObjetos.TicketImpressao, true, true, "E"));
                list.Add(new Field("Ticket impresso - Data hora da impressão", Tool.GETNAME((string i) => selObj.getTicketImpressoDataHora), TypeObjetos.TicketImpressao, true, true, "E"));
                // Ide and the other Guid-typed entries below (Efetivado_Por__Ide,
                // Desefetivado_Por__Ide) are the only ones in this block declared with a Guid
                // lambda parameter. Nothing else about how they are built differs.
                list.Add(new Field("Movimento - Ide", Tool.GETNAME((Guid i) => selObj.Ide), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Data", Tool.GETNAME((DateTime i) => selObj.Data), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Data e Hora", Tool.GETNAME((string i) => selObj.getDataHora), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Sequencia", Tool.GETNAME((int i) => selObj.Sequencia), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Observacao", Tool.GETNAME((string i) => selObj.Observacao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Ref Interna", Tool.GETNAME((string i) => selObj.Ref_Interna), TypeObjetos.MOVIMENTO, true, true, "E"));
                // The labels and the member names run the opposite way round here. Labels that say
                // "com comissão" point at Total_Produtos, getTotalProdutosMenosServico and
                // getTotalServicos. Labels without that phrase point at the members whose names
                // end in MenosComissao. A maintainer matching a printed figure to a member must
                // follow the member named, not the label's wording.
                list.Add(new Field("Movimento - Total geral com comissão", Tool.GETNAME((decimal i) => selObj.Total_Produtos), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total geral", Tool.GETNAME((decimal i) => selObj.getTotalProdutoMenosComissao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total produtos com comissão", Tool.GETNAME((decimal i) => selObj.getTotalProdutosMenosServico), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total produtos", Tool.GETNAME((decimal i) => selObj.getTotalProdutosMenosServicoMenosComissao), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Each "menos desconto" label points at its own getTotalProdutoMenos member: one
                // for the total discount, one for the plain discount, one for the promotion and
                // one for the payment-method discount. These are four separate entries, and none
                // is derived from another inside this getter.
                list.Add(new Field("Movimento - Total produtos menos desconto total", Tool.GETNAME((decimal i) => selObj.getTotalProdutoMenosDescontoTotal), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total produtos menos desconto", Tool.GETNAME((decimal i) => selObj.getTotalProdutoMenosDesconto), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total produtos menos desconto promoção", Tool.GETNAME((decimal i) => selObj.getTotalProdutoMenosDescontoPromocao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total produtos menos desconto forma pagamento", Tool.GETNAME((decimal i) => selObj.getTotalProdutoMenosDescontoFormaPagamento), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total serviços com comissão", Tool.GETNAME((decimal i) => selObj.getTotalServicos), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total serviços", Tool.GETNAME((decimal i) => selObj.getTotalServicosMenosComissao), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Payment-method interest and discount totals come from the FormaPagamentoTotal
                // members. The "desconto geral" entry further down instead names
                // getTotalDescontoAndPromocao, so there is one entry per stored or computed total,
                // not one formula.
                list.Add(new Field("Movimento - Total Forma pagamento Juros", Tool.GETNAME((decimal i) => selObj.FormaPagamentoTotalJuros), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total descontos", Tool.GETNAME((decimal i) => selObj.Total_Desconto), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total desconto promoção", Tool.GETNAME((decimal i) => selObj.Total_Promocao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total desconto forma pagamento", Tool.GETNAME((decimal i) => selObj.FormaPagamentoTotalDesconto), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total desconto geral", Tool.GETNAME((decimal i) => selObj.getTotalDescontoAndPromocao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total Final", Tool.GETNAME((decimal i) => selObj.Total_Final), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Tax bases and values for ICMS, ICMS ST, PIS and COFINS are named member by
                // member. Each tax's base and value are separate entries, and the IPI, PIS and
                // COFINS bases appear again further down in a different order.
                list.Add(new Field("Movimento - Base ICMS", Tool.GETNAME((decimal i) => selObj.Base_ICMS), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor ICMS", Tool.GETNAME((decimal i) => selObj.Valor_ICMS), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Base ICMS ST", Tool.GETNAME((decimal i) => selObj.Base_ICMS_ST), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor ICMS ST", Tool.GETNAME((decimal i) => selObj.Valor_ICMS_ST), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor PIS", Tool.GETNAME((decimal i) => selObj.Valor_PIS), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor COFINS", Tool.GETNAME((decimal i) => selObj.Valor_COFINS), TypeObjetos.MOVIMENTO, true, true, "E"));
                // The approximate-tax figures are split into three entries. The federal one names
                // Valor_Aprox_Trib, while the state and municipal ones name
                // ValorAproximadoTributos members, so the three member names do not follow one
                // pattern.
                list.Add(new Field("Movimento - Valor aproximado tributos federal", Tool.GETNAME((decimal i) => selObj.Valor_Aprox_Trib), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor aproximado tributos estadual", Tool.GETNAME((decimal i) => selObj.ValorAproximadoTributosEstadual), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor aproximado tributos municipal", Tool.GETNAME((decimal i) => selObj.ValorAproximadoTributosMunicipal), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Frete_Tipo is declared with an int lambda parameter and sits among text and
                // decimal entries. The list keeps no ordering by type.
                list.Add(new Field("Movimento - Frete Tipo", Tool.GETNAME((int i) => selObj.Frete_Tipo), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Confirmation and reversal are each described by four entries: a bool flag, a
                // date, a numeric user code and a Guid user Ide. The two groups are built in
                // parallel and appear in the same order.
                list.Add(new Field("Movimento - Efetivado", Tool.GETNAME((bool i) => selObj.Efetivado), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Efetivado Data", Tool.GETNAME((DateTime i) => selObj.Efetivado_Data), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Efetivado Por", Tool.GETNAME((int i) => selObj.Efetivado_Por), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Efetivado Por Ide", Tool.GETNAME((Guid i) => selObj.Efetivado_Por__Ide), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Desefetivado", Tool.GETNAME((bool i) => selObj.Desefetivado), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Desefetivado Data", Tool.GETNAME((DateTime i) => selObj.Desefetivado_Data), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Desefetivado Por", Tool.GETNAME((int i) => selObj.Desefetivado_Por), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Desefetivado Por Ide", Tool.GETNAME((Guid i) => selObj.Desefetivado_Por__Ide), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Freight and "outro" each appear twice: once as the stored member (Valor_Frete,
                // Valor_Outro) and once as a computed NFe-named getter (getValorFreteNfe,
                // getValorOutroNfe). These are two separate paths for the same label topic.
                list.Add(new Field("Movimento - Valor Frete", Tool.GETNAME((decimal i) => selObj.Valor_Frete), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor Frete NFe", Tool.GETNAME((decimal i) => selObj.getValorFreteNfe), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Carrier details are stored as flat Transp_ members on the sale, not on a carrier
                // sub-object. They therefore carry no prefix and share the MOVIMENTO category with
                // the totals. Quantity, species, brand and numbering are all declared with string
                // lambda parameters.
                list.Add(new Field("Movimento - Transportadora Nome", Tool.GETNAME((string i) => selObj.Transp_Nome), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Inscrição Estadual", Tool.GETNAME((string i) => selObj.Transp_IE), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora CNPJ", Tool.GETNAME((string i) => selObj.Transp_CNPJ), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Endereco", Tool.GETNAME((string i) => selObj.Transp_Endereco), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Numero", Tool.GETNAME((string i) => selObj.Transp_Numero), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Complemento", Tool.GETNAME((string i) => selObj.Transp_Complemento), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Bairro", Tool.GETNAME((string i) => selObj.Transp_Bairro), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Cidade", Tool.GETNAME((string i) => selObj.Transp_Cidade), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora UF", Tool.GETNAME((string i) => selObj.Transp_UF), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Placa", Tool.GETNAME((string i) => selObj.Transp_Placa), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Placa UF", Tool.GETNAME((string i) => selObj.Transp_Placa_UF), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora RNTC", Tool.GETNAME((string i) => selObj.Transp_RNTC), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Qtde", Tool.GETNAME((string i) => selObj.Transp_Qtde), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Especie", Tool.GETNAME((string i) => selObj.Transp_Especie), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Marca", Tool.GETNAME((string i) => selObj.Transp_Marca), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Transportadora Numeracao", Tool.GETNAME((string i) => selObj.Transp_Numeracao), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Weights, insurance, other values, IPI, PIS and COFINS bases, and the FCP values
                // follow. The FCP members keep their short names (vFCP, vFCPST, vFCPSTRet).
                // Tabela_Preco is appended between two of them, so the block is not grouped
                // strictly by subject.
                list.Add(new Field("Movimento - Peso Liquido", Tool.GETNAME((decimal i) => selObj.Peso_Liquido), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Peso Bruto", Tool.GETNAME((decimal i) => selObj.Peso_Bruto), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total Seguro", Tool.GETNAME((decimal i) => selObj.Valor_Seguro), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total Outro", Tool.GETNAME((decimal i) => selObj.Valor_Outro), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total Outro NFe", Tool.GETNAME((decimal i) => selObj.getValorOutroNfe), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Base IPI", Tool.GETNAME((decimal i) => selObj.Base_IPI), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor IPI", Tool.GETNAME((decimal i) => selObj.Valor_IPI), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Base PIS", Tool.GETNAME((decimal i) => selObj.Base_PIS), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Base COFINS", Tool.GETNAME((decimal i) => selObj.Base_COFINS), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor FCP", Tool.GETNAME((decimal i) => selObj.vFCP), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor FCP ST", Tool.GETNAME((decimal i) => selObj.vFCPST), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Tabela Preço", Tool.GETNAME((string i) => selObj.Tabela_Preco), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Valor FCP ST Retido", Tool.GETNAME((decimal i) => selObj.vFCPSTRet), TypeObjetos.MOVIMENTO, true, true, "E"));
                // The exchange-return total names getTroca__Total_Final. It is distinct from the
                // later "Total Final - Troca" entry, which names getTotalFinalWithDescontoAndTroca
                // under a different category.
                list.Add(new Field("Movimento - Total de Devolução (Troca)", Tool.GETNAME((decimal i) => selObj.getTroca__Total_Final), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Obs. Nota", Tool.GETNAME((string i) => selObj.Observacoes_Nota_Print), TypeObjetos.MOVIMENTO, true, true, "E"));
                // The two percentage entries name computed getters and are declared with a decimal
                // parameter, like the money totals. Their path gives no sign that the value is a
                // percentage; only the label does.
                list.Add(new Field("Movimento - Total Descontos (Percentual)", Tool.GETNAME((decimal i) => selObj.getTotalDescontoPerc), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total Promoção (Percentual)", Tool.GETNAME((decimal i) => selObj.getTotalPromocaoPerc), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Senha Pedido", Tool.GETNAME((int i) => selObj.SenhaPedido), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Dates from incoming notes, loan settlement and the last change to the sale, each
                // read from a member of the sale itself with no prefix.
                list.Add(new Field("Movimento - Data Original (Nota Entrada)", Tool.GETNAME((DateTime i) => selObj.Nota_Entrada_Emissao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Data Recebimento (Nota Entrada)", Tool.GETNAME((DateTime i) => selObj.NotaEntradaRecebimento), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Data Acerto Empréstimo", Tool.GETNAME((DateTime i) => selObj.DataAcerto), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Data de alteração", Tool.GETNAME((DateTime i) => selObj.Data_Alteracao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Tipo Operação", Tool.GETNAME((string i) => selObj.Tipo_Operacao), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Received amounts are split by means of payment into separate Recebido_ members,
                // with card split again into credit and debit. Each has its own entry, and nothing
                // here sums them.
                list.Add(new Field("Movimento - Total recebimento em Dinheiro", Tool.GETNAME((decimal i) => selObj.Recebido_Dinheiro), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total recebimento em cartão", Tool.GETNAME((decimal i) => selObj.Recebido_Cartao), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total recebimento em cartão - Crédito", Tool.GETNAME((decimal i) => selObj.Recebido_CartaoCredito), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total recebimento em cartão - Débito", Tool.GETNAME((decimal i) => selObj.Recebido_CartaoDebito), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total recebimento em cheque", Tool.GETNAME((decimal i) => selObj.Recebido_Cheques), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total recebimento em parcelamento", Tool.GETNAME((decimal i) => selObj.Recebido_Parcelamento), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total recebimento em troco", Tool.GETNAME((decimal i) => selObj.Recebido_Troco), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Total recebimento em outro", Tool.GETNAME((decimal i) => selObj.Recebido_Outro), TypeObjetos.MOVIMENTO, true, true, "E"));
                // getDataHoraAtual is a member of the sample sale like any other. Its path is
                // built the same way as the stored dates.
                list.Add(new Field("Movimento - Data hora atual", Tool.GETNAME((DateTime i) => selObj.getDataHoraAtual), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Situação", Tool.GETNAME((string i) => selObj.getSituacaoMovimento), TypeObjetos.MOVIMENTO, true, true, "E"));
                // The status icon gets the SITUACAO_MOVIMENTO category, while the text status just
                // above stays under MOVIMENTO. A filter on MOVIMENTO therefore returns the text
                // but not the icon.
                list.Add(new Field("Movimento - Situação (ícone)", Tool.GETNAME((string i) => selObj.getImageSituacaoSource), TypeObjetos.SITUACAO_MOVIMENTO, true, true, "E"));
                // Checked-by code and name use the ConferidoPor prefix, yet the check date names
                // DataConferencia on the sale itself with no prefix. All three share the MOVIMENTO
                // category.
                list.Add(new Field("Movimento - Conferido - Codigo", "ConferidoPor." + Tool.GETNAME((int i) => selObj.ConferidoPor.Codigo), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Conferido - Nome", "ConferidoPor." + Tool.GETNAME((string i) => selObj.ConferidoPor.Nome), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Conferido - Data", Tool.GETNAME((DateTime i) => selObj.DataConferencia), TypeObjetos.MOVIMENTO, true, true, "E"));
                // This total alone uses the MovimentoImpressao category. Filtering on MOVIMENTO
                // does not include it.
                list.Add(new Field("Movimento - Total Final - Troca", Tool.GETNAME((decimal i) => selObj.getTotalFinalWithDescontoAndTroca), TypeObjetos.MovimentoImpressao, true, true, "E"));
                // The NFe block reads members of the sale's NFe sub-object under the "NFe." prefix
                // and the NFE category. The NFCe block and most of the NFSe block repeat the same
                // member names, so their entries differ only in label, prefix and category.
                list.Add(new Field("NFe - Chave Acesso", "NFe." + Tool.GETNAME((string i) => selObj.NFe.Chave_Acesso), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Tipo Documento", "NFe." + Tool.GETNAME((int i) => selObj.NFe.Tipo_Documento), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Tipo Emissão", "NFe." + Tool.GETNAME((int i) => selObj.NFe.Tipo_Emissao), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Modelo", "NFe." + Tool.GETNAME((int i) => selObj.NFe.Modelo), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Serie", "NFe." + Tool.GETNAME((int i) => selObj.NFe.Serie), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Numero Nota", "NFe." + Tool.GETNAME((int i) => selObj.NFe.Numero_Nota), TypeObjetos.NFE, true, true, "E"));
                // Besides the numeric Numero_Nota, the status text is named through NFe_Situacao.
                // The NFCe and CFe blocks name that same member for their own status entries.
                list.Add(new Field("NFe - Numero Nota - Status", "NFe." + Tool.GETNAME((string i) => selObj.NFe.NFe_Situacao), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Data Emissão", "NFe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Emissao), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Numero Recibo", "NFe." + Tool.GETNAME((string i) => selObj.NFe.Numero_Recibo), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Tipo Ambiente", "NFe." + Tool.GETNAME((int i) => selObj.NFe.Tipo_Ambiente), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Protocolo autorização", "NFe." + Tool.GETNAME((string i) => selObj.NFe.Protocolo_Autorizacao), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Data Autorização", "NFe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Autorizacao), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Data Saída", "NFe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Saida), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Cancelado", "NFe." + Tool.GETNAME((bool i) => selObj.NFe.Cancelado), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Cancelado Data", "NFe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Cancelamento), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Cancelado Protocolo", "NFe." + Tool.GETNAME((string i) => selObj.NFe.Protocolo_Cancelamento), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Inutilizado", "NFe." + Tool.GETNAME((bool i) => selObj.NFe.Inutilizada), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Inutilizado Data", "NFe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Inutilizada), TypeObjetos.NFE, true, true, "E"));
                list.Add(new Field("NFe - Inutilizado Protocolo", "NFe." + Tool.GETNAME((string i) => selObj.NFe.Protocolo_Inutilizada), TypeObjetos.NFE, true, true, "E"));
                // The two logo entries here sit between the NFe and NFCe blocks. They are custom
                // fields with the CUSTOM_FIELD category and both flags false, not NFe data.
                list.Add(new Field("Partner - Logo", LayoutImpressao.CUSTOM_FIELDS.PARTNER_LOGO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("MelleTia - Logo", LayoutImpressao.CUSTOM_FIELDS.VR_SYSTEM_LOGO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                // The NFCe entries mirror the NFe ones member for member but walk selObj.NFCe and
                // use the "NFCe." prefix and NFCE category.
                list.Add(new Field("NFCe - Chave Acesso", "NFCe." + Tool.GETNAME((string i) => selObj.NFCe.Chave_Acesso), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Tipo Documento", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.Tipo_Documento), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Tipo Emissão", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.Tipo_Emissao), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Modelo", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.Modelo), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Serie", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.Serie), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Numero nota", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.Numero_Nota), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Numero nota - Status", "NFCe." + Tool.GETNAME((string i) => selObj.NFCe.NFe_Situacao), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Data Emissão", "NFCe." + Tool.GETNAME((DateTime i) => selObj.NFCe.Data_Emissao), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Numero Recibo", "NFCe." + Tool.GETNAME((string i) => selObj.NFCe.Numero_Recibo), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Tipo Ambiente", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.Tipo_Ambiente), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Protocolo autorização", "NFCe." + Tool.GETNAME((string i) => selObj.NFCe.Protocolo_Autorizacao), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Data Autorização", "NFCe." + Tool.GETNAME((DateTime i) => selObj.NFCe.Data_Autorizacao), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Data Saída", "NFCe." + Tool.GETNAME((DateTime i) => selObj.NFCe.Data_Saida), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Cancelado", "NFCe." + Tool.GETNAME((bool i) => selObj.NFCe.Cancelado), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Cancelado Data", "NFCe." + Tool.GETNAME((DateTime i) => selObj.NFCe.Data_Cancelamento), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Cancelado Protocolo", "NFCe." + Tool.GETNAME((string i) => selObj.NFCe.Protocolo_Cancelamento), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Inutilizado", "NFCe." + Tool.GETNAME((bool i) => selObj.NFCe.Inutilizada), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Inutilizado Data", "NFCe." + Tool.GETNAME((DateTime i) => selObj.NFCe.Data_Inutilizada), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Inutilizado Protocolo", "NFCe." + Tool.GETNAME((string i) => selObj.NFCe.Protocolo_Inutilizada), TypeObjetos.NFCE, true, true, "E"));
                // The formatted access key, query URL, normal-or-contingency text and the two QR
                // code variants have no single member behind them. Each is a CUSTOM_FIELDS
                // constant under the CUSTOM_FIELD category, not NFCE.
                list.Add(new Field("NFCe - Chave Acesso Formatada", LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_NFCE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("NFCe - Url consulta web service", LayoutImpressao.CUSTOM_FIELDS.URL_CONSULTA_NFCE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("NFCe - Emissão normal ou contingência", LayoutImpressao.CUSTOM_FIELDS.EMISSAO_NORMAL_CONTINGENCIA_NFCE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("NFCe - QR Code", LayoutImpressao.CUSTOM_FIELDS.QR_CODE_NFCE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("NFCe - QR Code + infos", LayoutImpressao.CUSTOM_FIELDS.QR_CODE_MAIS_INFOS.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                // Status code, status message and cMsg are real members of the NFCe sub-object,
                // while the tax-authority message right after them is a custom-field constant. The
                // two neighbouring message entries are therefore built and categorised
                // differently.
                list.Add(new Field("NFCe - Código do status", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.Codigo_Status), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Mensagem de status", "NFCe." + Tool.GETNAME((string i) => selObj.NFCe.Descricao_Status), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Código da mensagem do Fisco", "NFCe." + Tool.GETNAME((int i) => selObj.NFCe.cMsg), TypeObjetos.NFCE, true, true, "E"));
                list.Add(new Field("NFCe - Mensagem do Fisco", LayoutImpressao.CUSTOM_FIELDS.MENSAGEM_FISCO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("CFe - Chave Acesso", "CFe." + Tool.GETNAME((string i) => selObj.CFe.Chave_Acesso), TypeObjetos.NFCE, true, true, "E"));
                // From here the CFe entries use the "CFe." prefix and the CFE category. The note
                // number is named through getCfeNumeroNota, and cancellation is offered as text
                // through getStringCancelado, not as a bool.
                list.Add(new Field("CFe - Numero Nota", "CFe." + Tool.GETNAME((string i) => selObj.CFe.getCfeNumeroNota), TypeObjetos.CFE, true, true, "E"));
                list.Add(new Field("CFe - Numero Nota - Status", "CFe." + Tool.GETNAME((string i) => selObj.CFe.NFe_Situacao), TypeObjetos.CFE, true, true, "E"));
                list.Add(new Field("CFe - Cancelado (texto)", "CFe." + Tool.GETNAME((string i) => selObj.CFe.getStringCancelado), TypeObjetos.CFE, true, true, "E"));
                list.Add(new Field("CFe - Numero SAT", "CFe." + Tool.GETNAME((int i) => selObj.CFe.NumeroSerieSatEmissao), TypeObjetos.CFE, true, true, "E"));
                list.Add(new Field("CFe - Data emissão", "CFe." + Tool.GETNAME((DateTime i) => selObj.CFe.Data_Emissao), TypeObjetos.CFE, true, true, "E"));
                // CFe barcode, formatted key and QR code each come in a normal and a cancellation
                // variant, every one a separate CUSTOM_FIELDS constant. A layout wanting both must
                // pick both entries.
                list.Add(new Field("CFe - Chave acesso em Codebar", LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR_CFE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("CFe - Chave acesso em Codebar (cancelamento)", LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR_CFE_CANCELAMENTO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("CFe - Chave acesso formatada", LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_CFE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("CFe - Chave acesso formatada (cancelamento)", LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_FORMATADA_CFE_CANCELAMENTO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("CFe - Informações completas de cancelamento", LayoutImpressao.CUSTOM_FIELDS.INFO_CANCELAMENTO_CFE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("CFe - QR Code", LayoutImpressao.CUSTOM_FIELDS.QR_CODE_CFE.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("CFe - QR Code (cancelamento)", LayoutImpressao.CUSTOM_FIELDS.QR_CODE_CFE_CANCELAMENTO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));

                #region NFSe
                // The lambdas in the NFSe region walk selObj.NFe, not selObj.NFSe, while the
                // literal prefix is "NFSe." and the category NFSE. The member named after the
                // prefix therefore comes from the NFe sub-object's type, and these entries follow
                // that type's members.
                list.Add(new Field("NFSe - Chave Acesso", "NFSe." + Tool.GETNAME((string i) => selObj.NFe.Chave_Acesso), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Tipo Documento", "NFSe." + Tool.GETNAME((int i) => selObj.NFe.Tipo_Documento), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Tipo Emissão", "NFSe." + Tool.GETNAME((int i) => selObj.NFe.Tipo_Emissao), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Modelo", "NFSe." + Tool.GETNAME((int i) => selObj.NFe.Modelo), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Serie", "NFSe." + Tool.GETNAME((int i) => selObj.NFe.Serie), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Numero Nota", "NFSe." + Tool.GETNAME((int i) => selObj.NFe.Numero_Nota), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Numero Nota - Status", "NFSe." + Tool.GETNAME((string i) => selObj.NFe.NFe_Situacao), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Data Emissão", "NFSe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Emissao), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Numero Recibo", "NFSe." + Tool.GETNAME((string i) => selObj.NFe.Numero_Recibo), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Tipo Ambiente", "NFSe." + Tool.GETNAME((int i) => selObj.NFe.Tipo_Ambiente), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Protocolo autorização", "NFSe." + Tool.GETNAME((string i) => selObj.NFe.Protocolo_Autorizacao), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Data Autorização", "NFSe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Autorizacao), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Data Saída", "NFSe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Saida), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Cancelado", "NFSe." + Tool.GETNAME((bool i) => selObj.NFe.Cancelado), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Cancelado Data", "NFSe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Cancelamento), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Cancelado Protocolo", "NFSe." + Tool.GETNAME((string i) => selObj.NFe.Protocolo_Cancelamento), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Inutilizado", "NFSe." + Tool.GETNAME((bool i) => selObj.NFe.Inutilizada), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Inutilizado Data", "NFSe." + Tool.GETNAME((DateTime i) => selObj.NFe.Data_Inutilizada), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Inutilizado Protocolo", "NFSe." + Tool.GETNAME((string i) => selObj.NFe.Protocolo_Inutilizada), TypeObjetos.NFSE, true, true, "E"));
                // The last NFSe entries walk selObj.NFSe itself and name its own members: a Guid
                // protocol, an Id and the RPS type, series, batch and number.
                list.Add(new Field("NFSe - Protocolo", "NFSe." + Tool.GETNAME((Guid i) => selObj.NFSe.NfseProtocolo), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - Id", "NFSe." + Tool.GETNAME((string i) => selObj.NFSe.NfseId), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - RPS - Tipo", "NFSe." + Tool.GETNAME((string i) => selObj.NFSe.RpsTipo), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - RPS - Série", "NFSe." + Tool.GETNAME((string i) => selObj.NFSe.RpsSerie), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - RPS - Lote", "NFSe." + Tool.GETNAME((int i) => selObj.NFSe.RpsLote), TypeObjetos.NFSE, true, true, "E"));
                list.Add(new Field("NFSe - RPS - Número", "NFSe." + Tool.GETNAME((int i) => selObj.NFSe.RpsNumero), TypeObjetos.NFSE, true, true, "E"));
                #endregion

                #region Endereço cobrança
                // Address paths are built from two GETNAME calls joined with ".": one for the
                // EnderecoCobranca member and one for the member inside it. No part of the path is
                // a hand-typed literal, unlike the blocks above. The outer lambda is declared with
                // an object parameter.
                list.Add(new Field("Endereço cobrança - Descrição", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Descricao), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - CEP", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Cep), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - Logradouro", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Logradouro), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - Número", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Numero), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - Complemento", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Complemento), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - Bairro", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Bairro), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - Referência", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.PontoReferencia), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - Cidade", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Cidade), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança - UF", Tool.GETNAME((object i) => selObj.EnderecoCobranca) + "." + Tool.GETNAME((string i) => selObj.EnderecoCobranca.Uf), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                // The "ou princpal" entries go through getEnderecoPrincipalOrCobranca instead of
                // EnderecoCobranca but keep the ENDERECO_COBRANCA category. Labels are plain
                // strings, so any exact-text lookup has to use them as spelled here.
                list.Add(new Field("Endereço cobrança ou princpal - Descrição", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Descricao), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - CEP", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Cep), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - Logradouro", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Logradouro), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - Número", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Numero), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - Complemento", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Complemento), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - Bairro", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Bairro), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - Referência", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.PontoReferencia), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - Cidade", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Cidade), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                list.Add(new Field("Endereço cobrança ou princpal - UF", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrCobranca) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrCobranca.Uf), TypeObjetos.ENDERECO_COBRANCA, true, true, "E"));
                #endregion

                #region Endereço entrega
                // Delivery-address entries repeat the billing pattern with EnderecoEntrega and the
                // ENDERECO_ENTREGA category.
                list.Add(new Field("Endereço entrega - Descrição", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Descricao), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - CEP", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Cep), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - Logradouro", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Logradouro), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - Número", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Numero), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - Complemento", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Complemento), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - Bairro", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Bairro), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - Referência", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.PontoReferencia), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - Cidade", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Cidade), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega - UF", Tool.GETNAME((object i) => selObj.EnderecoEntrega) + "." + Tool.GETNAME((string i) => selObj.EnderecoEntrega.Uf), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                // These labels have no space before the dash, unlike the other labels. An
                // exact-text lookup must match them as written.
                list.Add(new Field("Endereço entrega ou principal- Descrição", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Descricao), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- CEP", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Cep), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- Logradouro", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Logradouro), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- Número", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Numero), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- Complemento", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Complemento), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- Bairro", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Bairro), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- Referência", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.PontoReferencia), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- Cidade", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Cidade), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                list.Add(new Field("Endereço entrega ou principal- UF", Tool.GETNAME((object i) => selObj.getEnderecoPrincipalOrEntrega) + "." + Tool.GETNAME((string i) => selObj.getEnderecoPrincipalOrEntrega.Uf), TypeObjetos.ENDERECO_ENTREGA, true, true, "E"));
                #endregion

                #region Mesa
                // Only the table number uses a two-level literal, "Movimento_Mesa.Mesa."; the
                // other table entries use "Movimento_Mesa." alone. Each literal has to agree with
                // the chain in its own lambda, because nothing here ties the two together.
                list.Add(new Field("Mesa - Numero", "Movimento_Mesa.Mesa." + Tool.GETNAME((int i) => selObj.Movimento_Mesa.Mesa.Numero), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                list.Add(new Field("Mesa - Data Abertura", "Movimento_Mesa." + Tool.GETNAME((DateTime i) => selObj.Movimento_Mesa.Data_Abertura), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                list.Add(new Field("Mesa - Data Fechamento", "Movimento_Mesa." + Tool.GETNAME((DateTime i) => selObj.Movimento_Mesa.Data_Fechamento), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                list.Add(new Field("Mesa - Status", "Movimento_Mesa." + Tool.GETNAME((int i) => selObj.Movimento_Mesa.StatusMesa), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                list.Add(new Field("Mesa - Qtde pessoas", "Movimento_Mesa." + Tool.GETNAME((int i) => selObj.Movimento_Mesa.Qtde_Pessoas), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                list.Add(new Field("Mesa - Garçom Abertura", "Movimento_Mesa." + Tool.GETNAME((int i) => selObj.Movimento_Mesa.Garcom_Abertura), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                // The Mesa region also holds barcode, payment and NFe-key custom fields and
                // several sale totals. Regions only fold the source; the category argument is what
                // groups entries for any code that filters them.
                list.Add(new Field("Movimento - Sequencia em Codebar", LayoutImpressao.CUSTOM_FIELDS.SEQUENCIA_CODEBAR.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("Movimento - Id em Codebar", LayoutImpressao.CUSTOM_FIELDS.ID_CODEBAR.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                // Payment summary, payment methods marked for printing, instalments as barcodes
                // and the detailed payments view are custom fields, not members of the sale. They
                // share the CUSTOM_FIELD category with the logos and QR codes.
                list.Add(new Field("Financeiro - Forma de pagamento", LayoutImpressao.CUSTOM_FIELDS.RESUMO_PAGAMENTO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("Financeiro - Forma de pagamento marcadas para impressão", LayoutImpressao.CUSTOM_FIELDS.FORMA_PAGAMENTO_MARCADA_IMPRESSAO.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("Financeiro - Parcelas via Codebar", LayoutImpressao.CUSTOM_FIELDS.PARCELAS_CODEBAR.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("Financeiro - Detalhar pagamentos", LayoutImpressao.CUSTOM_FIELDS.DETALHAR_PAGAMENTOS.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                list.Add(new Field("NFe - Chave acesso em Codebar", LayoutImpressao.CUSTOM_FIELDS.CHAVE_ACESSO_CODEBAR.ToString(), TypeObjetos.CUSTOM_FIELD, false, false, "E"));
                // Time at the table names getTempoPermanencia on the Movimento_Mesa sub-object.
                // The quantity entries that follow go back to members of the sale itself, with no
                // prefix.
                list.Add(new Field("Mesa - Tempo permanência", "Movimento_Mesa." + Tool.GETNAME((string i) => selObj.Movimento_Mesa.getTempoPermanencia), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                list.Add(new Field("Movimento - Qtde Itens", Tool.GETNAME((int i) => selObj.getQtde_Itens), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Qtde Total", Tool.GETNAME((string i) => selObj.getQtde_Total), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Qtde serviços", Tool.GETNAME((decimal i) => selObj.getQuantidadeServico), TypeObjetos.MOVIMENTO, true, true, "E"));
                list.Add(new Field("Movimento - Qtde produtos", Tool.GETNAME((decimal i) => selObj.getQuantidadeProdutos), TypeObjetos.MOVIMENTO, true, true, "E"));

                list.Add(new Field("Movimento - Total Comissão", Tool.GETNAME((decimal i) => selObj.Total_Comissao), TypeObjetos.MOVIMENTO, true, true, "E"));
                // Value per person uses the MOVIMENTO_MESA category but names getValor_Por_Pessoa
                // on the sale itself with no prefix. It is the one table entry whose path carries
                // no "Movimento_Mesa." text.
                list.Add(new Field("Mesa - Valor por Pessoa", Tool.GETNAME((decimal i) => selObj.getValor_Por_Pessoa), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));
                #endregion

                #region custom fields
                // Separator is under GERAL with flags true then false. Custom text, next, has them
                // the other way round. These two are the only entries with mixed flag values;
                // every other entry passes either both true or both false.
                list.Add(new Field("Geral - Separador", LayoutImpressao.CUSTOM_FIELDS.SEPARADOR.ToString(), TypeObjetos.GERAL, true, false, "E"));
                list.Add(new Field("Geral - Texto Personalizado", LayoutImpressao.CUSTOM_FIELDS.TEXTO_PERSONALIZADO.ToString(), TypeObjetos.GERAL, false, true, "E"));
                #endregion

                #region Movimento Produto
                // Item entries name members of the sample item with no prefix under the
                // MOVIMENTO_PRODUTO category. This mirrors how the sale's own members are named
                // above.
                list.Add(new Field("Movimento Produto - Data lançamento", Tool.GETNAME((DateTime i) => selObjMP.Data_Lancamento), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Data efetivado estoque", Tool.GETNAME((DateTime i) => selObjMP.Efetivado_Estoque_Data), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Data cancelado", Tool.GETNAME((DateTime i) => selObjMP.Cancelado_Data), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Data impressão", Tool.GETNAME((DateTime i) => selObjMP.Impressao_Data), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Data acerto", Tool.GETNAME((DateTime i) => selObjMP.DataAcerto), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Linha", Tool.GETNAME((int i) => selObjMP.Linha), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Qtde", Tool.GETNAME((decimal i) => selObjMP.Qtde), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Unit", Tool.GETNAME((decimal i) => selObjMP.Valor_Unit), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Desconto Valor", Tool.GETNAME((decimal i) => selObjMP.Desc_Valor), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // Unit discounts come as four separate entries: plain, promotion, payment method,
                // and a combined figure named getDescontoTotalUnitario. No entry here is computed
                // from the others.
                list.Add(new Field("Movimento Produto - Desconto unitário", Tool.GETNAME((decimal i) => selObjMP.getDescontoUnitario), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Desconto unitário promoção", Tool.GETNAME((decimal i) => selObjMP.getDescontoPromocaoUnitario), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Desconto unitário forma pagamento", Tool.GETNAME((decimal i) => selObjMP.getDescontoFormaPagamentoUnitario), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Desconto unitário total (desc, promoção e forma pagto)", Tool.GETNAME((decimal i) => selObjMP.getDescontoTotalUnitario), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Promoção", Tool.GETNAME((decimal i) => selObjMP.Valor_Promocao), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Promoção e Desconto", Tool.GETNAME((decimal i) => selObjMP.getValorDescontoTotal), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // The line total is offered raw and then minus each kind of discount, each through
                // its own getValorTotalMenos member. Valor_Final follows as a separate stored
                // member.
                list.Add(new Field("Movimento Produto - Valor total", Tool.GETNAME((decimal i) => selObjMP.Valor_Total), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor total menos desconto", Tool.GETNAME((decimal i) => selObjMP.getValorTotalMenosDesconto), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor total menos promoção", Tool.GETNAME((decimal i) => selObjMP.getValorTotalMenosDescontoPromocao), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor total menos desconto forma pagamento", Tool.GETNAME((decimal i) => selObjMP.getValorTotalMenosDescontoFormaPagamento), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor total menos desconto total", Tool.GETNAME((decimal i) => selObjMP.getValorTotalMenosDescontoTotal), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Final", Tool.GETNAME((decimal i) => selObjMP.Valor_Final), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // Item tax entries repeat the sale-level tax names (Base_ICMS, Valor_ICMS,
                // Valor_PIS and so on) on the item sample. Only the MOVIMENTO_PRODUTO category and
                // the label prefix keep them apart from the sale's figures with the same member
                // names.
                list.Add(new Field("Movimento Produto - Base ICMS", Tool.GETNAME((decimal i) => selObjMP.Base_ICMS), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor ICMS", Tool.GETNAME((decimal i) => selObjMP.Valor_ICMS), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Base ICMS ST", Tool.GETNAME((decimal i) => selObjMP.Base_ICMS_ST), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor ICMS ST", Tool.GETNAME((decimal i) => selObjMP.Valor_ICMS_ST), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor PIS", Tool.GETNAME((decimal i) => selObjMP.Valor_PIS), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor COFINS", Tool.GETNAME((decimal i) => selObjMP.Valor_COFINS), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor aproximado tributos", Tool.GETNAME((decimal i) => selObjMP.Valor_Aprox_Trib), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - CFOP", Tool.GETNAME((int i) => selObjMP.CFOP), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Total Custo", Tool.GETNAME((decimal i) => selObjMP.Total_Custo), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Frete", Tool.GETNAME((decimal i) => selObjMP.Valor_Frete), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // One entry adds freight and other values into a single computed member,
                // getValorFreteAndValorOutrosNfe, while freight, insurance and other values are
                // also offered separately.
                list.Add(new Field("Movimento Produto - Valor Frete + Valor Outros", Tool.GETNAME((decimal i) => selObjMP.getValorFreteAndValorOutrosNfe), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Seguro", Tool.GETNAME((decimal i) => selObjMP.Valor_Seguro), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Outro", Tool.GETNAME((decimal i) => selObjMP.Valor_Outro), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Forma pagamento Juros", Tool.GETNAME((decimal i) => selObjMP.FormaPagamentoJuros), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Forma pagamento Desconto", Tool.GETNAME((decimal i) => selObjMP.FormaPagamentoDesconto), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Base IPI", Tool.GETNAME((decimal i) => selObjMP.Base_IPI), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor IPI", Tool.GETNAME((decimal i) => selObjMP.Valor_IPI), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Cod enquadramento IPI", Tool.GETNAME((int i) => selObjMP.CodEnqIPI), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Comissão", Tool.GETNAME((decimal i) => selObjMP.Comissao), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Complemento", Tool.GETNAME((string i) => selObjMP.Complemento), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Lucro", Tool.GETNAME((decimal i) => selObjMP.Lucro_valor), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // FCP bases, percentages and values for the destination state, plain, ST and ST
                // retained follow one another. The member names (vBCFCPUFDest, pFCPST and so on)
                // are used as they stand.
                list.Add(new Field("Movimento Produto - Base FCP UF Dest", Tool.GETNAME((decimal i) => selObjMP.vBCFCPUFDest), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Base FCP", Tool.GETNAME((decimal i) => selObjMP.vBCFCP), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Perc FCP", Tool.GETNAME((decimal i) => selObjMP.pFCP), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor FCP", Tool.GETNAME((decimal i) => selObjMP.vFCP), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Base FCP ST", Tool.GETNAME((decimal i) => selObjMP.vBCFCPST), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Perc FCP ST", Tool.GETNAME((decimal i) => selObjMP.pFCPST), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor FCP ST", Tool.GETNAME((decimal i) => selObjMP.vFCPST), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Base FCP ST Retido", Tool.GETNAME((decimal i) => selObjMP.vBCFCPSTRet), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Perc FCP ST Retido", Tool.GETNAME((decimal i) => selObjMP.pFCPSTRet), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor FCP ST Retido", Tool.GETNAME((decimal i) => selObjMP.vFCPSTRet), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // The add-on type appears twice, once through getTipoAdicional and once as
                // descriptive text through getStringTipoAdicional.
                list.Add(new Field("Movimento Produto - Adicional - Tipo", Tool.GETNAME((string i) => selObjMP.getTipoAdicional), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Adicional - Descrição do Tipo", Tool.GETNAME((string i) => selObjMP.getStringTipoAdicional), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Tabela Preço", Tool.GETNAME((string i) => selObjMP.Tabela_Preco__Nome), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // Unit values after each discount kind are named through ValorUnitarioComDesconto
                // members that carry no get prefix. They sit alongside the get-prefixed
                // unit-discount amounts above.
                list.Add(new Field("Movimento Produto - Valor unitário com desconto", Tool.GETNAME((decimal i) => selObjMP.ValorUnitarioComDesconto), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor unitário com desconto promoção", Tool.GETNAME((decimal i) => selObjMP.ValorUnitarioComDescontoPromocao), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor unitário com desconto forma pagamento", Tool.GETNAME((decimal i) => selObjMP.ValorUnitarioComDescontoFormaPagamento), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor unitário com desconto total", Tool.GETNAME((decimal i) => selObjMP.ValorUnitarioComDescontoTotal), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor aproximado tributos estadual", Tool.GETNAME((decimal i) => selObjMP.ValorAproximadoTributosEstadual), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor aproximado tributos municipal", Tool.GETNAME((decimal i) => selObjMP.ValorAproximadoTributosMunicipal), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // Dimension entries expose the name combined with dimensions and then width,
                // height, depth and quantity separately, each through its own getter.
                list.Add(new Field("Movimento Produto - Dimensão com nome", Tool.GETNAME((string i) => selObjMP.getNomeWithDimensao), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Dimensão largura", Tool.GETNAME((string i) => selObjMP.getDimensaoLargura), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Dimensão altura", Tool.GETNAME((string i) => selObjMP.getDimensaoAltura), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Dimensão profundidade", Tool.GETNAME((string i) => selObjMP.getDimensaoProfundidade), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Dimensão quantidade", Tool.GETNAME((string i) => selObjMP.getDimensaoQuantidade), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                #endregion

                #region Produto
                #region Classe
                // Classification entries use short literal prefixes ("Classe.", "Subclasse.",
                // "Grupo.", "Familia.", "Marca.") while the lambdas reach the product's objClasse,
                // objSubclasse, objGrupo, objFamilia and objMarca members. The prefix and the
                // walked member never share a spelling here.
                list.Add(new Field("Classe - Codigo", "Classe." + Tool.GETNAME((int i) => selObjMP.Produto.objClasse.Codigo), TypeObjetos.CLASSE, true, true, "E"));
                list.Add(new Field("Classe - Nome", "Classe." + Tool.GETNAME((string i) => selObjMP.Produto.objClasse.Nome), TypeObjetos.CLASSE, true, true, "E"));
                #endregion

                #region Subclasse
                list.Add(new Field("Subclasse - Codigo", "Subclasse." + Tool.GETNAME((int i) => selObjMP.Produto.objSubclasse.Codigo), TypeObjetos.SUBCLASSE, true, true, "E"));
                list.Add(new Field("Subclasse - Nome", "Subclasse." + Tool.GETNAME((string i) => selObjMP.Produto.objSubclasse.Nome), TypeObjetos.SUBCLASSE, true, true, "E"));
                #endregion

                #region Grupo
                list.Add(new Field("Grupo - Codigo", "Grupo." + Tool.GETNAME((int i) => selObjMP.Produto.objGrupo.Codigo), TypeObjetos.GRUPO, true, true, "E"));
                list.Add(new Field("Grupo - Nome", "Grupo." + Tool.GETNAME((string i) => selObjMP.Produto.objGrupo.Nome), TypeObjetos.GRUPO, true, true, "E"));
                #endregion

                #region Familia
                list.Add(new Field("Familia - Codigo", "Familia." + Tool.GETNAME((int i) => selObjMP.Produto.objFamilia.Codigo), TypeObjetos.FAMILIA, true, true, "E"));
                list.Add(new Field("Familia - Nome", "Familia." + Tool.GETNAME((string i) => selObjMP.Produto.objFamilia.Nome), TypeObjetos.FAMILIA, true, true, "E"));
                #endregion

                #region Marca
                list.Add(new Field("Marca - Codigo", "Marca." + Tool.GETNAME((int i) => selObjMP.Produto.objMarca.Codigo), TypeObjetos.MARCA, true, true, "E"));
                list.Add(new Field("Marca - Nome", "Marca." + Tool.GETNAME((string i) => selObjMP.Produto.objMarca.Nome), TypeObjetos.MARCA, true, true, "E"));
                #endregion

                #region Cest
                // The prefix here is the LayoutImpressaoField.CestFieldName constant, and no "."
                // is added in this line. Unlike the literal prefixes, any separator the path needs
                // has to be part of that constant's value. The unit-of-sale entries below follow
                // the same rule with UnidadeVendaFieldName.
                list.Add(new Field("CEST - Codigo", LayoutImpressaoField.CestFieldName + Tool.GETNAME((string i) => selObjMP.Produto.CESTobj.Codigo), TypeObjetos.CEST, true, true, "E"));
                list.Add(new Field("CEST - Nome", LayoutImpressaoField.CestFieldName + Tool.GETNAME((string i) => selObjMP.Produto.CESTobj.Nome), TypeObjetos.CEST, true, true, "E"));
                #endregion

                #region Unidade venda
                list.Add(new Field("Unidade venda - Unidade", LayoutImpressaoField.UnidadeVendaFieldName + Tool.GETNAME((string i) => selObjMP.Produto.Unidade.Unidade), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                list.Add(new Field("Unidade venda - Descrição", LayoutImpressaoField.UnidadeVendaFieldName + Tool.GETNAME((string i) => selObjMP.Produto.Unidade.Descricao), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                #endregion

                #region Cor
                // Colour and size go through Produto.SelectedGrade, so they describe the grade
                // selected on the product, while the paths carry only "Cor." or "Tamanho." as
                // prefix.
                list.Add(new Field("Cor - Codigo", "Cor." + Tool.GETNAME((int i) => selObjMP.Produto.SelectedGrade.Cor.Codigo), TypeObjetos.COR, true, true, "E"));
                list.Add(new Field("Cor - Nome", "Cor." + Tool.GETNAME((string i) => selObjMP.Produto.SelectedGrade.Cor.Nome), TypeObjetos.COR, true, true, "E"));
                #endregion

                #region Tamanho
                list.Add(new Field("Tamanho - Codigo", "Tamanho." + Tool.GETNAME((int i) => selObjMP.Produto.SelectedGrade.Tamanho.Codigo), TypeObjetos.TAMANHO, true, true, "E"));
                list.Add(new Field("Tamanho - Nome", "Tamanho." + Tool.GETNAME((string i) => selObjMP.Produto.SelectedGrade.Tamanho.Nome), TypeObjetos.TAMANHO, true, true, "E"));
                #endregion

                #region Produto
                // The product code is declared with a string lambda parameter, where the
                // classification codes above use int. A second code entry names
                // getCodigo_PadraoFilial.
                list.Add(new Field("Produto - Codigo", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.Codigo), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Codigo padrão filial", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getCodigo_PadraoFilial), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Nome", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.Nome), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Obs", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getObs), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - NCM", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.NCM), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Codigo Fabricante 1", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.Codigo_Fabricante1), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Codigo Fabricante 2", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.Codigo_Fabricante2), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Localizacao", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.Localizacao), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Codigo EAN", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.Codigo_EAN), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Peso Líquido", "Produto." + Tool.GETNAME((decimal i) => selObjMP.Produto.Peso_Liquido), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Peso Bruto", "Produto." + Tool.GETNAME((decimal i) => selObjMP.Produto.Peso_Bruto), TypeObjetos.PRODUTO, true, true, "E"));
                // Nickname-or-name and note-name-or-name are single computed members, getApelido
                // and getNomeNota. Whatever fallback the labels describe happens inside those
                // members, not in this list.
                list.Add(new Field("Produto - Apelido do produto ou nome do produto", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getApelido), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Nome utilizado para nota ou nome do produto", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getNomeNota), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Código Anvisa", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.MedCodigoAnvisa), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Preço máximo ao consumidor", "Produto." + Tool.GETNAME((decimal i) => selObjMP.Produto.MedPrecoMaximoConsumidor), TypeObjetos.PRODUTO, true, true, "E"));
                // Blocked and inactive flags are declared with bool parameters; validity in days
                // uses int. Product type and last-change date follow under the same PRODUTO
                // category.
                list.Add(new Field("Produto - Bloqueado para movimento", "Produto." + Tool.GETNAME((bool i) => selObjMP.Produto.Bloqueado), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Inativo", "Produto." + Tool.GETNAME((bool i) => selObjMP.Produto.Inativo), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Validade em dias", "Produto." + Tool.GETNAME((int i) => selObjMP.Produto.Validade_Dias), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Tipo", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.Tipo), TypeObjetos.PRODUTO, true, true, "E"));
                list.Add(new Field("Produto - Data de alteração", "Produto." + Tool.GETNAME((DateTime i) => selObjMP.Produto.Ultima_Alteracao), TypeObjetos.PRODUTO, true, true, "E"));

                #region ProdutoImendes
                // Two date entries read one level below the product and get their own category.
                // The parenthetical note in each label is part of the label text itself.
                list.Add(new Field("Imendes - Data envio (não funciona na estação Bridge)", "ProdutoImendes." + Tool.GETNAME((DateTime i) => selObjMP.Produto.ProdutoImendes.DataEnvio), TypeObjetos.ProdutoImendes, true, true, "E"));
                list.Add(new Field("Imendes - Data devolução (não funciona na estação Bridge)", "ProdutoImendes." + Tool.GETNAME((DateTime i) => selObjMP.Produto.ProdutoImendes.DataDevolucao), TypeObjetos.ProdutoImendes, true, true, "E"));
                #endregion

                #region Classe de imposto
                // Tax-class code and name come from Produto.ClasseImposto under the
                // "ClasseImposto." prefix and their own category.
                list.Add(new Field("Classe de imposto - Código", "ClasseImposto." + Tool.GETNAME((int i) => selObjMP.Produto.ClasseImposto.Codigo), TypeObjetos.CLASSE_IMPOSTO, true, true, "E"));
                list.Add(new Field("Classe de imposto - Nome", "ClasseImposto." + Tool.GETNAME((string i) => selObjMP.Produto.ClasseImposto.Nome), TypeObjetos.CLASSE_IMPOSTO, true, true, "E"));
                #endregion

                #region Informação nutricional
                // Nutrition paths use the same two-GETNAME pattern as the addresses, with the
                // outer lambda declared as object. The parameter types of the inner lambdas vary
                // between int, string and decimal from entry to entry.
                list.Add(new Field("Informação nutricional - Porção", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((int i) => selObjMP.Produto.InformacaoNutricional.Porcao), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Porção (unid.)", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((string i) => selObjMP.Produto.InformacaoNutricional.getUnidadePorcao), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                // Household measure is offered three ways: a whole-number member, a decimal form
                // through getMedidaCaseiraDecimal, and the unit through getMedidaCaseira.
                list.Add(new Field("Informação nutricional - Medida caseira", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((int i) => selObjMP.Produto.InformacaoNutricional.MedidaCaseiraInteira), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Medida caseira (decimal)", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((string i) => selObjMP.Produto.InformacaoNutricional.getMedidaCaseiraDecimal), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Medida caseira (unid.)", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((string i) => selObjMP.Produto.InformacaoNutricional.getMedidaCaseira), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Valor calórico", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((int i) => selObjMP.Produto.InformacaoNutricional.ValorCalorico), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                // Each nutrient is followed by its Vd member, labelled with "%". Value and
                // percentage are separate entries, and neither is derived from the other in this
                // getter.
                list.Add(new Field("Informação nutricional - Valor calórico %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.ValorCaloricoVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Carboidratos", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.Carboidrato), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Carboidratos %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.CarboidratoVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Proteínas", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.Proteina), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Proteínas %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.ProteinaVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Gorduras totais", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.GorduraTotal), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Gorduras totais %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.GorduraTotalVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Gorduras saturadas", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.GorduraSaturada), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Gorduras saturadas %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.GorduraSaturadaVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Gorduras trans", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.GorduraTrans), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Gorduras trans %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.GorduraTransVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Colesterol", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((int i) => selObjMP.Produto.InformacaoNutricional.Colesterol), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Colesterol %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.ColesterolVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Fibra", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.Fibra), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Fibra %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.FibraVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Cálcio", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.Calcio), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Cálcio %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.CalcioVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Ferro", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.Ferro), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Ferro %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.FerroVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Sódio", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.Sodio), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                list.Add(new Field("Informação nutricional - Sódio %", Tool.GETNAME((object i) => selObjMP.Produto.InformacaoNutricional) + "." + Tool.GETNAME((decimal i) => selObjMP.Produto.InformacaoNutricional.SodioVd), TypeObjetos.INFORMACAO_NUTRICIONAL, true, true, "E"));
                #endregion
                #endregion
                #endregion

                // These item entries are appended after the Produto regions close. In list order
                // they come after the nutrition entries, far from the other Movimento Produto
                // entries.
                list.Add(new Field("Movimento Produto - Desconto %", Tool.GETNAME((decimal i) => selObjMP.Desc_Perc), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // The formatted variants name string getters (getStrValor_Unit, getStrValorFinal,
                // getQtde_str, getQtdeFormatInteiro), each a separate entry next to its decimal
                // counterpart.
                list.Add(new Field("Movimento Produto - Valor Unit (formatado decimal)", Tool.GETNAME((string i) => selObjMP.getStrValor_Unit), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Valor Final (formatado decimal)", Tool.GETNAME((string i) => selObjMP.getStrValorFinal), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Qtde (formatado decimal)", Tool.GETNAME((string i) => selObjMP.getQtde_str), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Qtde (inteiro - sem decimal)", Tool.GETNAME((string i) => selObjMP.getQtdeFormatInteiro), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // These vendor entries use the same "Vendedor." prefix and the same Codigo and
                // Nome members as the sale-level vendor entries, but walk the item sample and use
                // MOVIMENTO_PRODUTO_VENDEDOR. The category is the only field that distinguishes
                // them.
                list.Add(new Field("Vendedor - Código", "Vendedor." + Tool.GETNAME((int i) => selObjMP.Vendedor.Codigo), TypeObjetos.MOVIMENTO_PRODUTO_VENDEDOR, true, true, "E"));
                list.Add(new Field("Vendedor - Nome", "Vendedor." + Tool.GETNAME((string i) => selObjMP.Vendedor.Nome), TypeObjetos.MOVIMENTO_PRODUTO_VENDEDOR, true, true, "E"));
                // Quantity via conversion factor, and quantity-or-factor, are separate computed
                // members. Whatever choice the second makes happens inside it.
                list.Add(new Field("Movimento Produto - Qtde via fator conversão", Tool.GETNAME((decimal i) => selObjMP.getQtdeViaFator), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Qtde ou Qtde via fator de conversão", Tool.GETNAME((decimal i) => selObjMP.getQtdeOuQtdeViaFator), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // These unit entries carry the "Produto." prefix but the UNIDADE_VENDA category,
                // unlike the earlier unit entries, which use the UnidadeVendaFieldName constant as
                // prefix. Two different path styles therefore share one category.
                list.Add(new Field("Unidade do fator - Unidade", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getFator_Unidade), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                list.Add(new Field("Unidade do fator - Descrição", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getFator_Descricao), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                list.Add(new Field("Unidade de venda ou Unidade do fator - Unidade", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getUnidade_Venda_Ou_Fator_Unidade), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                list.Add(new Field("Unidade de venda ou Unidade do fator - Descrição", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getUnidade_Venda_Ou_Fator_Descricao), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                // Taxable quantity and commercial-or-taxable quantity follow the same pattern as
                // the factor quantities, each naming its own getter on the item.
                list.Add(new Field("Movimento Produto - Qtde para tributação", Tool.GETNAME((decimal i) => selObjMP.getQtdeTributavel), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                list.Add(new Field("Movimento Produto - Qtde comercial ou para tributação", Tool.GETNAME((decimal i) => selObjMP.getQtdeOuQtdeTributavel), TypeObjetos.MOVIMENTO_PRODUTO, true, true, "E"));
                // Taxable unit and unit-of-sale-or-taxable entries name get-prefixed members on
                // the product with double-underscore suffixes (__Unidade, __Descricao), used as
                // they stand.
                list.Add(new Field("Unidade de tributação - Unidade", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getUnidadeTributavel__Unidade), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                list.Add(new Field("Unidade de tributação - Descrição", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getUnidadeTributavel__Descricao), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                list.Add(new Field("Unidade de venda ou Unidade de tributação - Unidade", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getUnidadeVendaOuTributavel__Unidade), TypeObjetos.UNIDADE_VENDA, true, true, "E"));
                list.Add(new Field("Unidade de venda ou Unidade de tributação - Descrição", "Produto." + Tool.GETNAME((string i) => selObjMP.Produto.getUnidadeVendaOuTributavel__Descricao), TypeObjetos.UNIDADE_VENDA, true, true, "E"));

                // Delivery entries use literals up to three levels deep, "Delivery.Entregador."
                // and "Delivery.Entregador.Veiculo.", matching the chain written in each lambda.
                list.Add(new Field("Entregador - Apelido", "Delivery.Entregador." + Tool.GETNAME((string i) => selObj.Delivery.Entregador.Apelido), TypeObjetos.DELIVERY, true, true, "E"));
                list.Add(new Field("Veículo - Modelo", "Delivery.Entregador.Veiculo." + Tool.GETNAME((string i) => selObj.Delivery.Entregador.Veiculo.Modelo), TypeObjetos.DELIVERY, true, true, "E"));
                list.Add(new Field("Veículo - Placa", "Delivery.Entregador.Veiculo." + Tool.GETNAME((string i) => selObj.Delivery.Entregador.Veiculo.Placa), TypeObjetos.DELIVERY, true, true, "E"));
                // The associated-table entry returns to the sale's table sub-object under
                // MOVIMENTO_MESA, appended here rather than with the other table entries.
                list.Add(new Field("Mesa Associada - Número", "Movimento_Mesa." + Tool.GETNAME((string i) => selObj.Movimento_Mesa.getMesaAssociada), TypeObjetos.MOVIMENTO_MESA, true, true, "E"));

                #region Ordem de serviço
                // Service-order entries read the sale's Movimento_OS sub-object. Situation and
                // type use two-level literals, "Movimento_OS.OS_Situacao." and
                // "Movimento_OS.OS_Tipo.".
                list.Add(new Field("Ordem de serviço - Código", "Movimento_OS." + Tool.GETNAME((int i) => selObj.Movimento_OS.Codigo_OS), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Situação - Nome", "Movimento_OS.OS_Situacao." + Tool.GETNAME((string i) => selObj.Movimento_OS.OS_Situacao.Nome), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Situação - Sigla", "Movimento_OS.OS_Situacao." + Tool.GETNAME((string i) => selObj.Movimento_OS.OS_Situacao.Sigla), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Tipo", "Movimento_OS.OS_Tipo." + Tool.GETNAME((string i) => selObj.Movimento_OS.OS_Tipo.Nome), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                // This lambda is declared with an object parameter even though it names a getStr_
                // member. The parameter type makes no difference to the path.
                list.Add(new Field("Ordem de serviço - Prioridade", "Movimento_OS." + Tool.GETNAME((object i) => selObj.Movimento_OS.getStr_Prioridade), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                // Service-order dates are offered only as getStr_ text members (forecast,
                // conclusion, registration, pickup), with no DateTime entries for them in this
                // list.
                list.Add(new Field("Ordem de serviço - Data Prevista de Conclusão", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.getStr_DataPrevisao), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Data de Conclusão", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.getStr_DataConclusao), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Data de Cadastro", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.getStr_DataCadastro), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Data de Retirada", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.getStr_DataRetirada), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                // Registering and changing employees are named by Apelido under two-level literals
                // that include Cadastro_Funcionario and Alteracao_Funcionario.
                list.Add(new Field("Ordem de serviço - Funcionário de Cadastro", "Movimento_OS.Cadastro_Funcionario." + Tool.GETNAME((string i) => selObj.Movimento_OS.Cadastro_Funcionario.Apelido), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Funcionário de Alteração", "Movimento_OS.Alteracao_Funcionario." + Tool.GETNAME((string i) => selObj.Movimento_OS.Alteracao_Funcionario.Apelido), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Problema Relatado", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Problema_Relatado), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Problema Encontrado", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Problema_Encontrado), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                // Custom field 2 is appended before field 1, and fields 3 to 10 come later. List
                // order is append order, so these entries are not numbered in sequence.
                list.Add(new Field("Ordem de serviço - Campo personalizado 2", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo2), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Descrição do equipamento", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Descricao_Equip), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 1", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo1), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Responsável", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Responsavel), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Fechada", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.getStrFechada), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Retirado Por", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Retirado_Por), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 3", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo3), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 4", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo4), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 5", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo5), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 6", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo6), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 7", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo7), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 8", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo8), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 9", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo9), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                list.Add(new Field("Ordem de serviço - Campo personalizado 10", "Movimento_OS." + Tool.GETNAME((string i) => selObj.Movimento_OS.Campo10), TypeObjetos.MOVIMENTO_OS, true, true, "E"));
                #endregion

                #region Histórico Produto
                // Stock-history entries read the wrapper sample and carry no prefix. The second
                // label has two spaces before its dash, and an exact-text lookup must match that.
                list.Add(new Field("Histórico - Saldo anterior", Tool.GETNAME((string i) => selObjMPWrapper.getSaldo_Anterior), TypeObjetos.HISTORICO_PRODUTO, true, true, "E"));
                list.Add(new Field("Histórico  - Saldo final", Tool.GETNAME((string i) => selObjMPWrapper.getSaldo_Final), TypeObjetos.HISTORICO_PRODUTO, true, true, "E"));
                #endregion

                #region Recebível
                // The receivable section begins with its own logo and print-date constants under
                // CUSTOM_FIELD_RECEBIVEIS. The logo repeats a constant and label used on the sale
                // side.
                list.Add(new Field("MelleTia - Logo", LayoutImpressao.CUSTOM_FIELDS.VR_SYSTEM_LOGO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS, false, false, "E"));
                list.Add(new Field("Data da impressão", LayoutImpressao.CUSTOM_FIELDS.DATA_IMPRESSAO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS, false, false, "E"));

                #region Filial
                // Every label in this receivable Filial block also appears in the sale Filial
                // block. Only the FILIAL_RECEBIVEIS category and the receivable sample behind the
                // lambdas distinguish them.
                list.Add(new Field("Filial - Codigo", "Filial." + Tool.GETNAME((int i) => selObjRecebivel.Filial.Codigo), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Nome", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Nome), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Razão", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Razao), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Fantasia", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Fantasia), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Endereço", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Endereco), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Número", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Num), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Complemento", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Comp), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Bairro", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Bairro), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Cidade", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Cidade), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - UF", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.UF), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - CNPJ", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.CNPJ), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Inscricao_Estadual", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Inscricao_Estadual), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Inscricao Municipal", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Inscricao_Municipal), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Telefone", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Telefone), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Telefone 2", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Telefone2), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Email Comercial", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.EmailComercial), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Filial - Site", "Filial." + Tool.GETNAME((string i) => selObjRecebivel.Filial.Site), TypeObjetos.FILIAL_RECEBIVEIS, true, true, "E"));
                #endregion

                #region Usuário Caixa
                // Cashier user code and name come from UsuarioCaixa on the receivable wrapper,
                // with their own category.
                list.Add(new Field("Usuario do Caixa - Código", "UsuarioCaixa." + Tool.GETNAME((int i) => selObjRecebivel.UsuarioCaixa.Codigo), TypeObjetos.USUARIO_CAIXA, true, true, "E"));
                list.Add(new Field("Usuario do Caixa - Nome", "UsuarioCaixa." + Tool.GETNAME((string i) => selObjRecebivel.UsuarioCaixa.Nome), TypeObjetos.USUARIO_CAIXA, true, true, "E"));
                #endregion

                #region Caixa
                // The cash code uses the two-level literal "Financeiro_Caixa.Caixa." and the label
                // spelling "Código", while the sale-side entry spells its label "Codigo". The
                // cash-movement Ide that follows is a custom-field constant.
                list.Add(new Field("Caixa - Código", "Financeiro_Caixa.Caixa." + Tool.GETNAME((int i) => selObjRecebivel.Financeiro_Caixa.Caixa.Codigo), TypeObjetos.CAIXA_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Caixa - Caixa Mov. Ide", LayoutImpressao.CUSTOM_FIELDS.CAIXA_MOV_IDE.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS, false, false, "E"));
                #endregion

                #region Cliente
                // Most labels here also appear in the sale customer block. This block omits
                // several of those entries (commission, SPC observation, profession and similar),
                // so not every sale customer field has a receivable counterpart.
                list.Add(new Field("Cliente - Codigo", "Cliente." + Tool.GETNAME((long i) => selObjRecebivel.Cliente.Codigo), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Nome", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Nome), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Fantasia", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Fantasia), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Endereço", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Endereco), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Número", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Numero), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Complemento", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Complemento), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Referência", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.PontoReferencia), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Bairro", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Bairro), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Cidade", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Cidade), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - UF", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.UF), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - CEP", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.CEP), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - CNPJ", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.CNPJ), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Inscricao Estadual", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Inscricao), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Fone 1", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Fone1), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Fone 2", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Fone2), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Celular", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Fax), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Nascimento", "Cliente." + Tool.GETNAME((DateTime i) => selObjRecebivel.Cliente.Nascimento), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Contato", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Contato), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Data Lembrete", "Cliente." + Tool.GETNAME((DateTime i) => selObjRecebivel.Cliente.DataLembrete), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Data Cadastro", "Cliente." + Tool.GETNAME((DateTime i) => selObjRecebivel.Cliente.DataCadastro), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Data Alteração", "Cliente." + Tool.GETNAME((DateTime i) => selObjRecebivel.Cliente.DataAlteracao), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Email", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Email), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Email NFe", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.EmailNFe), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Salário", "Cliente." + Tool.GETNAME((decimal i) => selObjRecebivel.Cliente.Salario), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                // Available credit on the receivable side is a single LIMITE_CREDITO_DISPONIVEL
                // constant under CUSTOM_FIELD_RECEBIVEIS with both flags false. The sale side uses
                // a stored member plus a CREDITO_CLIENTE entry with different flags.
                list.Add(new Field("Cliente - Limite credito disponível", LayoutImpressao.CUSTOM_FIELDS.LIMITE_CREDITO_DISPONIVEL.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS, false, false, "E"));
                list.Add(new Field("Cliente - Desconto %", "Cliente." + Tool.GETNAME((decimal i) => selObjRecebivel.Cliente.Desc_Percentual), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Dia base", "Cliente." + Tool.GETNAME((int i) => selObjRecebivel.Cliente.Dia_Base), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Contador nome", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.NomeContador), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Contador e-mail", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.EmailContador), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Passaporte", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Passaporte), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Frete conta", "Cliente." + Tool.GETNAME((int i) => selObjRecebivel.Cliente.Frete_Conta), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Frete valor", "Cliente." + Tool.GETNAME((decimal i) => selObjRecebivel.Cliente.Frete_Valor), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Frete percentual", "Cliente." + Tool.GETNAME((decimal i) => selObjRecebivel.Cliente.Frete_Perc), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Situação SPC", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.Situacao_Spc), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Cód. Consulta SPC", "Cliente." + Tool.GETNAME((string i) => selObjRecebivel.Cliente.CodigoConsultaSpc), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Data Consulta SPC", "Cliente." + Tool.GETNAME((DateTime i) => selObjRecebivel.Cliente.DataConsultaSpc), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Cliente - Validade Consulta SPC", "Cliente." + Tool.GETNAME((DateTime i) => selObjRecebivel.Cliente.DataValidadeConsultaSpc), TypeObjetos.CLIENTE_RECEBIVEIS, true, true, "E"));
                // The outstanding balance reuses the SALDO_DEVEDOR constant from the sale side but
                // under CUSTOM_FIELD_RECEBIVEIS.
                list.Add(new Field("Cliente - Saldo devedor", LayoutImpressao.CUSTOM_FIELDS.SALDO_DEVEDOR.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS, false, false, "E"));
                #endregion

                #region Financeiro conta
                // Account entries name members of the sample account directly, with no prefix,
                // under FINANCEIRO_CONTA.
                list.Add(new Field("Financeiro - Vencimento", Tool.GETNAME((DateTime i) => selObjFinanceiroConta.Vencimento), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Valor", Tool.GETNAME((decimal i) => selObjFinanceiroConta.Valor), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                // Each money figure with a "por extenso" label has a matching getter
                // (getValorPorExtenso, getValorFinalPorExtenso, getValorQuitadoPorExtenso,
                // getValorLiquidoPorExtenso), next to the numeric entry it spells out.
                list.Add(new Field("Financeiro - Valor (por extenso)", Tool.GETNAME((string i) => selObjFinanceiroConta.getValorPorExtenso), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                // Discount, interest and final value name the getX_Calculado getters, not stored
                // fields. The stored fine, Multa, appears later as a plain member.
                list.Add(new Field("Financeiro - Desconto", Tool.GETNAME((decimal i) => selObjFinanceiroConta.getDesconto_Calculado), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Juros", Tool.GETNAME((decimal i) => selObjFinanceiroConta.getJuros_Calculado), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Valor final", Tool.GETNAME((decimal i) => selObjFinanceiroConta.getValor_Final_Calculado), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Valor final (por extenso)", Tool.GETNAME((string i) => selObjFinanceiroConta.getValorFinalPorExtenso), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Descrição", Tool.GETNAME((string i) => selObjFinanceiroConta.Descricao), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Emissão", Tool.GETNAME((DateTime i) => selObjFinanceiroConta.Emissao), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Sequencia", Tool.GETNAME((int i) => selObjFinanceiroConta.Sequencia), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Situação", Tool.GETNAME((string i) => selObjFinanceiroConta.getSituacao), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Quitação", Tool.GETNAME((DateTime i) => selObjFinanceiroConta.Quitacao), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Valor quitado", Tool.GETNAME((decimal i) => selObjFinanceiroConta.Valor_Quitado), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Valor quitado (por extenso)", Tool.GETNAME((string i) => selObjFinanceiroConta.getValorQuitadoPorExtenso), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Valor líquido", Tool.GETNAME((decimal i) => selObjFinanceiroConta.ValorLiquido), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Valor líquido (por extenso)", Tool.GETNAME((string i) => selObjFinanceiroConta.getValorLiquidoPorExtenso), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Competência", Tool.GETNAME((DateTime i) => selObjFinanceiroConta.DataCompetencia), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Controle", Tool.GETNAME((int i) => selObjFinanceiroConta.Controle), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Multa", Tool.GETNAME((decimal i) => selObjFinanceiroConta.Multa), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Tipo", Tool.GETNAME((string i) => selObjFinanceiroConta.getTipo), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                // The label "Tipo Conta" points at getTipo_Parcelamento, and "Num. Nota" further
                // down points at Fatura, so label and member wording differ here.
                list.Add(new Field("Financeiro - Tipo Conta", Tool.GETNAME((string i) => selObjFinanceiroConta.getTipo_Parcelamento), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Parcela descrição", Tool.GETNAME((string i) => selObjFinanceiroConta.Parcela_Descricao), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Administradora - Código", Tool.GETNAME((int i) => selObjFinanceiroConta.AdministradoraCartao__Codigo), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Num. Nota", Tool.GETNAME((string i) => selObjFinanceiroConta.Fatura), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Nota Entrada", Tool.GETNAME((int i) => selObjFinanceiroConta.NotaEntrada), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Boleto nosso número", Tool.GETNAME((string i) => selObjFinanceiroConta.Boleto_Nosso_Numero), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Nosso número", Tool.GETNAME((string i) => selObjFinanceiroConta.Nosso_Numero), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Cartão número", Tool.GETNAME((string i) => selObjFinanceiroConta.Cartao_Numero), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Cheque agencia", Tool.GETNAME((string i) => selObjFinanceiroConta.Cheque_Agencia), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Cheque banco código", Tool.GETNAME((int i) => selObjFinanceiroConta.Cheque_Banco__Codigo), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Cheque conta", Tool.GETNAME((string i) => selObjFinanceiroConta.Cheque_Conta), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Cheque número", Tool.GETNAME((string i) => selObjFinanceiroConta.Cheque_Numero), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Cheque terceiro", Tool.GETNAME((string i) => selObjFinanceiroConta.Cheque_Terceiro), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Status vencimento", Tool.GETNAME((string i) => selObjFinanceiroConta.getStatusVencimento), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                // NFCe and NFe here are int members of the account, declared with int parameters.
                // They are separate from the sale's NFe and NFCe sub-objects used earlier.
                list.Add(new Field("Financeiro - NFC-e", Tool.GETNAME((int i) => selObjFinanceiroConta.NFCe), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - NF-e", Tool.GETNAME((int i) => selObjFinanceiroConta.NFe), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Confirmação entregue", Tool.GETNAME((bool i) => selObjFinanceiroConta.ConfirmacaoEntregue), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                #endregion

                #region Financeiro conta plano de conta
                // The chart-of-accounts code is read from the account's own Plano_Conta__Codigo
                // with no prefix, while name and colour go through the Plano_Conta sub-object with
                // a "Plano_Conta." literal. Colour names getBrush and uses an object parameter.
                list.Add(new Field("Financeiro - Plano de Conta - Código", Tool.GETNAME((int i) => selObjFinanceiroConta.Plano_Conta__Codigo), TypeObjetos.FinanceiroContaPlanoConta, true, true, "E"));
                list.Add(new Field("Financeiro - Plano de Conta - Nome", "Plano_Conta." + Tool.GETNAME((string i) => selObjFinanceiroConta.Plano_Conta.Nome), TypeObjetos.FinanceiroContaPlanoConta, true, true, "E"));
                list.Add(new Field("Financeiro - Plano de Conta - Cor", "Plano_Conta." + Tool.GETNAME((object i) => selObjFinanceiroConta.Plano_Conta.getBrush), TypeObjetos.FinanceiroContaPlanoConta, true, true, "E"));
                #endregion

                #region Financeiro conta cliente fornecedor
                // Account customer entries use the "Cliente." prefix like both other customer
                // blocks, but with the FinanceiroContaCliFor category. CNPJ here names
                // getFormatCNPJ where the other blocks name CNPJ.
                list.Add(new Field("Financeiro - Cliente - Código", "Cliente." + Tool.GETNAME((long i) => selObjFinanceiroConta.Cliente.Codigo), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                list.Add(new Field("Financeiro - Cliente - Nome", "Cliente." + Tool.GETNAME((string i) => selObjFinanceiroConta.Cliente.Nome), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                list.Add(new Field("Financeiro - Cliente - CNPJ", "Cliente." + Tool.GETNAME((string i) => selObjFinanceiroConta.Cliente.getFormatCNPJ), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                list.Add(new Field("Financeiro - Cliente - Fantasia", "Cliente." + Tool.GETNAME((string i) => selObjFinanceiroConta.Cliente.Fantasia), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                list.Add(new Field("Financeiro - Cliente - Fone1", "Cliente." + Tool.GETNAME((string i) => selObjFinanceiroConta.Cliente.Fone1), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                list.Add(new Field("Financeiro - Cliente - Fone2", "Cliente." + Tool.GETNAME((string i) => selObjFinanceiroConta.Cliente.Fone2), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                list.Add(new Field("Financeiro - Cliente - Celular", "Cliente." + Tool.GETNAME((string i) => selObjFinanceiroConta.Cliente.Fax), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                list.Add(new Field("Financeiro - Cliente - Email", "Cliente." + Tool.GETNAME((string i) => selObjFinanceiroConta.Cliente.Email), TypeObjetos.FinanceiroContaCliFor, true, true, "E"));
                #endregion

                // Branch, vendor and cash codes are read from double-underscore members on the
                // account itself, under FINANCEIRO_CONTA, not from sub-objects.
                list.Add(new Field("Financeiro - Filial - Código", Tool.GETNAME((int i) => selObjFinanceiroConta.Filial__Codigo), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Vendedor - Código", Tool.GETNAME((int i) => selObjFinanceiroConta.Vendedor__Codigo), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                list.Add(new Field("Financeiro - Caixa - Código", Tool.GETNAME((int i) => selObjFinanceiroConta.Caixa__Codigo), TypeObjetos.FINANCEIRO_CONTA, true, true, "E"));
                #endregion

                #region Totais 
                // Receivable totals name the Soma members on the receivable wrapper with no
                // prefix, under TOTAIS_RECEBIVEIS.
                list.Add(new Field("Totais - Valor", Tool.GETNAME((decimal i) => selObjRecebivel.SomaValor), TypeObjetos.TOTAIS_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Totais - Desconto", Tool.GETNAME((decimal i) => selObjRecebivel.SomaDesconto), TypeObjetos.TOTAIS_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Totais - Juros", Tool.GETNAME((decimal i) => selObjRecebivel.SomaJuros), TypeObjetos.TOTAIS_RECEBIVEIS, true, true, "E"));
                list.Add(new Field("Totais - Valor Final", Tool.GETNAME((decimal i) => selObjRecebivel.SomaValorFinal), TypeObjetos.TOTAIS_RECEBIVEIS, true, true, "E"));

                #region Custom field caixa rodapé
                // The footer breakdown by payment means is made entirely of CUSTOM_FIELDS
                // constants under CUSTOM_FIELD_RECEBIVEIS_RODAPE, with both flags false. Card and
                // instalments are split into credit, debit, boleto, carnê and carteira variants.
                list.Add(new Field("Financeiro Caixa - Dinheiro", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_DINHEIRO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Cheque", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CHEQUE.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Cartão", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Cartão de crédito", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO_CREDITO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Cartão de débito", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTAO_DEBITO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Parcelamento (boleto)", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_BOLETO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Parcelamento (carnê)", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARNE.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Parcelamento (carteira)", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_CARTEIRA.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Outros", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_OUTROS.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                list.Add(new Field("Financeiro Caixa - Troco", LayoutImpressao.CUSTOM_FIELDS.RECEBIVEL_TROCO.ToString(), TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE, false, false, "E"));
                #endregion
                #endregion

                // The list is returned exactly as appended. The getter does not sort it, remove
                // repeated labels or check paths, so callers see the append order and every repeat
                // shown above.
                return list;
            }
        }
    }
}
