/*
 * Names the four permission kinds as values 0 to 3 and gives each one many alias spellings that
 * are only other names for the same value, so any alias compares equal to its base member and can
 * be passed wherever a Tipo is expected. Because aliases share values, a Tipo keeps no trace of
 * which spelling was used. Enum.ToString on such a value may return any of the names bound to it,
 * so text produced from a Tipo need not match the spelling written in the source.
 */
namespace BLL
{
    /// <summary>
    /// Kind of permission that CommonBLL.valPermissao* checks on a Tela (access, write, delete, allow),
    /// and the kind that LogBLL.save writes to the log.
    /// </summary>
    public enum Tipo
    {
        /// <summary>
        /// Value 0, because it is the first member and has no initializer; it is therefore also
        /// default(Tipo), so an unassigned Tipo field reads as Acessar.
        /// </summary>
        Acessar,
        /// <summary>
        /// Value 1; Apagar follows as 2, each taking the previous value plus one.
        /// </summary>
        Gravar,
        Apagar,
        /// <summary>
        /// Value 3, the last distinct value; Enum.GetValues still lists every alias, so iterating
        /// it yields each of the four values many times.
        /// </summary>
        Permitir,
        // Spelled by callers for Acessar:
        ABERTURA = Acessar, Abrir = Acessar, ABRIR = Acessar, Abriu = Acessar, ACC = Acessar, Access = Acessar,
        /// <summary>
        /// Aliases are ordinary constants, so a switch over Tipo can hold only one case label per
        /// value; adding a label for an alias of a value already handled fails to compile.
        /// </summary>
        ACCESS = Acessar, ACESSAR = Acessar, ACESSO = Acessar, Acesso = Acessar, ACESSO_TELA = Acessar,
        Acessos = Acessar, ACESSOU = Acessar, Acessou = Acessar, ACESSOU_MODULO = Acessar, Adicionar = Acessar,
        Append = Acessar, AUDIT = Acessar, Browse = Acessar, Busca = Acessar, Cadastrar = Acessar, Cadastrou = Acessar,
        Carregar = Acessar, Consulta = Acessar, Consultar = Acessar, Criar = Acessar, Editar = Acessar,
        Entrar = Acessar, EXIBIR = Acessar, FORMULARIO = Acessar, Historico = Acessar, Imprimir = Acessar,
        imprimir = Acessar, Incluir = Acessar, incluir = Acessar, Inclusão = Acessar, INFO = Acessar, Insc = Acessar,
        INSERIR = Acessar, Insert = Acessar, Janela = Acessar, Liberar = Acessar, LIST = Acessar, Log = Acessar,
        MATRIZ = Acessar, Modulo = Acessar, NAV = Acessar, PERMISSAO = Acessar, Read = Acessar, READ = Acessar,
        SAIDA = Acessar, SALVAR = Acessar, Schema_New_DB = Acessar, Selecao = Acessar, Selecionar = Acessar,
        Select = Acessar, SELECT = Acessar, Sistema = Acessar, SOFT = Acessar, Task_DM1 = Acessar, Uso = Acessar,
        USUARIO = Acessar, UTILIZAR = Acessar, Utilizar = Acessar, View = Acessar, Visualizar = Acessar,
        // Spelled by callers for Gravar:
        Alteracao = Gravar, Alteração = Gravar, Edicao = Gravar, EDITAR = Gravar, Edição = Gravar, GRAVAR = Gravar,
        GRAVAR_EXCLUIR = Gravar, Gravou = Gravar, Incl = Gravar, INSERT = Gravar, POST = Gravar, Save = Gravar,
        WRITE = Gravar,
        // Spelled by callers for Apagar:
        ApagaCadastro = Apagar, APAGAR = Apagar, APAGOU = Apagar, Apagou = Apagar, DEL = Apagar, Deletar = Apagar,
        /// <summary>
        /// Matching is by exact spelling: Excluir here equals Apagar (2), while EXCLUIR in the
        /// Permitir group equals 3, so the two compare unequal.
        /// </summary>
        deletar = Apagar, DELETAR = Apagar, Delete = Apagar, DELETE = Apagar, Desativar = Apagar, Excluir = Apagar,
        Exclusao = Apagar, Exclusão = Apagar, exclusão = Apagar, Remocao = Apagar, Remove = Apagar, REMOVE = Apagar,
        Remover = Apagar,
        // Spelled by callers for Permitir:
        _EXECUCAO = Permitir, _Obrigatorio = Permitir, ABRIR_TELA = Permitir, Admin = Permitir, ALTERACAO = Permitir,
        /// <summary>
        /// Case and accents also split groups: Alterar and ALTERAR are Permitir, while Alteracao
        /// and Alteração are Gravar.
        /// </summary>
        ALTERAR = Permitir, Alterar = Permitir, AUTORIZACAO = Permitir, Autorizar = Permitir, B = Permitir,
        BLOQUEADO = Permitir, BO = Permitir, Buscou = Permitir, CANCELAMENTO = Permitir, Cancelamento = Permitir,
        CLIENTE = Permitir, Comercial = Permitir, CONSULTA = Permitir, consulta = Permitir, CONSULTAR = Permitir,
        ConsultaSem = Permitir, CORPORATIVO = Permitir, DADOS = Permitir, Delecao = Permitir,
        DENECIONATO_POR_FUNCIONARIO = Permitir, Emissão = Permitir, Empresa = Permitir, ESCRITA = Permitir,
        ESPECIAL = Permitir, Especial = Permitir, Estoque = Permitir, EXCLUIR = Permitir, Executar = Permitir,
        Exibir = Permitir, Existe = Permitir, Extra = Permitir, FORM = Permitir, Form = Permitir, Gerencial = Permitir,
        GET = Permitir, Gourmet = Permitir, IMPORT = Permitir, Importar = Permitir, Impr = Permitir,
        INCLUIR = Permitir, Inserir = Permitir, ITEM = Permitir, Ler = Permitir, LIBERAR = Permitir, LISTAR = Permitir,
        Lists = Permitir, Modificar = Permitir, MOVIMENTO = Permitir, MOVIMENTO_SAIDA = Permitir, NENHUM = Permitir,
        New = Permitir, Normal = Permitir, Novo = Permitir, Obrigatorio = Permitir, Outros = Permitir,
        PARCIAL = Permitir, Pdv = Permitir, PDV = Permitir, PDVGourmet = Permitir, PERMITE = Permitir,
        Permitido = Permitir, Pesquisar = Permitir, PessoaACESSAR = Permitir, Principal = Permitir, PRODUTO = Permitir,
        Produto = Permitir, ProdutoComposicao = Permitir, Query = Permitir, Report = Permitir, Saida = Permitir,
        Script = Permitir, SELECIONAR = Permitir, SELECIONOU = Permitir, Server = Permitir, SISTEMA = Permitir,
        SLAVE = Permitir, TelaPermissao = Permitir, Ui = Permitir, UI = Permitir, Update = Permitir, UPDATE = Permitir,
        USO_BLOQUEADO = Permitir, Usuario = Permitir, Venda = Permitir, VENDAPREFERENCIAL = Permitir, VIEW = Permitir,
        Visualizacao = Permitir, VISUALIZAR = Permitir, VISUALIZE = Permitir, WINDOWS = Permitir
    }
}
