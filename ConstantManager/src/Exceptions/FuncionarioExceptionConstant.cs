/*
 * Employee and user messages: login failures, module and branch permissions, discount and
 * commission limits, inactive or linked records, password setup, and deletes blocked by assigned
 * roles or sectors. They are compile-time constants, so callers embed the text and must be rebuilt
 * to pick up edits.
 */
namespace ConstantManager.Exceptions
{
    public class FuncionarioExceptionConstant
    {
        public const string FUNCIONARIO_NAO_LIBERADO = "Funcionário não liberado para uso do sistema";
        public const string FUNCIONARIO_SEM_ACESSO_GOURMET = "Este usuário não possui acesso ao módulo Gourmet";
        public const string VENDEDOR_NAO_ENCONTRADO = "Não foi possível identificar o vendedor selecionado.";
        public const string FUNCIONARIO_SEM_PERMISSAO_ENTRAR_FILIAL = "Funcionário não tem permissão para entrar nessa filial";
        public const string FUNCIONARIO_SEM_PERMISSAO_RELATORIO_FILIAL = "Funcionário não tem permissão para relatórios desta filial";
        /// <summary>
        /// A greeting rather than an error. The trailing comma and space leave room to append the
        /// user's name.
        /// </summary>
        public const string SEJA_BEM_VINDO = "Seja bem-vindo, ";
        public const string FUNCIONARIO_NAO_ENCONTRADO = "Não foi possível identificar o funcionário selecionado.";
        public const string USUARIO_LOGADO_NAO_ENCONTRADO = "Não foi possível identificar usuário logado";
        public const string DESCONTO_SUPERIOR_AO_PERMITIDO = "Desconto superior ao permitido pelo cadastro do funcionário.";
        public const string FUNCIONARIO_INATIVO = "Funcionário informado está inativo";
        public const string FUNCIONARIO_MOV_CAIXA_EXISTE = "Existem Movimentações de Caixa relacionadas ao funcionário";
        public const string USUARIO_LOGADO_NAO_PERMITE_OPERACAO = "O usuário logado não possui acesso à operação selecionada";
        public const string AGENDA_INICIAL_DESABILITADA = "A agenda inicial está desabilitada no cadastro do funcionário";
        public const string FUNCIONARIO_SEM_PERMISSAO = "Este usuário não pode executar essa função.";
        /// <summary>
        /// Covers user and password together in one text, unlike the two messages below that name
        /// the user or the password alone.
        /// </summary>
        public const string INFORMACOES_USUARIO_INCORRETAS = "Usuário ou senha incorretos";
        public const string FUNCIONARIO_INVALIDO = "Usuário inválido";
        public const string FUNCIONARIO_SENHA_INVALIDO = "Senha inválida";
        public const string USER_MERCOS_EXISTENTE = "Já existe um funcionário com esse user no Mercos";
        public const string COMISSAO_VENDA_INCORRETO = "Comissão de venda incorreto";
        public const string COMISSAO_SERVICO_INCORRETO = "Comissão de serviço incorreto";
        public const string DESCONTO_MAXIM0_INCORRETO = "Desconto máximo incorreto";
        /// <summary>
        /// Blocks deleting an employee who is still linked to tables of the delivery-person type.
        /// </summary>
        public const string ENTREGADOR_RELACIONADO = "Existem mesas do tipo Entregador relacionadas ao funcionário.";
        public const string CnpjInvalido = "CNPJ não é valido.";
        public const string TemFuncaoAtribuida = "Não é possível excluir a função! Ela está sendo utilizada por um ou mais funcionários/sócios.";
        /// <summary>
        /// Together with the next three, covers password setup: the name for user 1, the password,
        /// its confirmation, and a mismatch between the two.
        /// </summary>
        public const string UsuarioUmNomeObrigatorio = "Usuário 1 nome obrigatório.";
        public const string SenhaObrigatorio = "Senha é obgrigatório.";
        public const string ConfirmacaoSenhaObrigatorio = "Confirmação de senha obrigatório.";
        public const string ConfirmacaoSenhaDiferenteSenha = "As senhas não conferem, verifique.";
        /// <summary>
        /// Mirrors TemFuncaoAtribuida above, for a sector instead of a role.
        /// </summary>
        public const string TemSetorAtribuido = "Não é possível excluir o setor! Ele está sendo utilizado por um ou mais funcionários.";
    }
}
