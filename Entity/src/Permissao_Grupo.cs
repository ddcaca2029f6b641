using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;
using System.Linq;

namespace Entity
{
    /// <summary>
    /// Classe de grupo de Permissão
    /// </summary>
    [Serializable]
    public class Permissao_Grupo
    {
        /// <summary>
        /// Exceção para quando o grupo estiver sendo utilizado por um ou mais funcionários durante a tentativa de exclusão
        /// </summary>
        public const string EXCEPTION_GRUPO_EM_USO = "Não é possível excluir o grupo de permissões. Ele está sendo utilizado por um ou mais funcionários.";

        /// <summary>
        /// Exceção quando o código for menor que o permitido
        /// </summary>
        public const string EXCEPTION_GRUPO_CODIGO_LESS = "Código não pode ser menor que 1.";

        /// <summary>
        /// Exceção quando o código for maior que o permitido
        /// </summary>
        public const string EXCEPTION_GRUPO_CODIGO_HIGHER = "Código não pode ser maior que 9999.";

        /// <summary>
        /// Exceção referente ao não preenchimento do nome do grupo de permissão
        /// </summary>
        public const string EXCEPTION_GRUPO_NOME = "Nome é obrigatório.";

        /// <summary>
        /// Exceção referente a um código já cadastrado durante o cadastro de um grupo de permissão
        /// </summary>
        public const string EXCEPTION_GRUPO_CODIGO_JA_CADASTRADO = "Código já cadastrado em outro grupo de permissões.";

        /// <summary>
        /// Exceção quando o grupo for padrão
        /// </summary>
        public const string EXCEPTION_GRUPO_PADRAO = "Grupo padrão do sistema. Não pode ser alterado ou apagado.";

        /// <summary>
        /// Exceção referente a tentativa de alteração das filiais do grupo de permissão enquanto a opção para acessar todas as filiais estiver ativado
        /// </summary>
        public const string EXCEPTION_ACESSA_FILIAIS = "Não é possível selecionar filiais individualmente enquanto a opção Acessa Todas as Filiais estiver ativa.";

        /// <summary>
        /// Identificador
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Identificador
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Código
        /// </summary>
        public Int32 Codigo { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        public String Nome { get; set; }

        /// <summary>
        /// Superusuário
        /// </summary>
        public Boolean Superusuario { get; set; }

        /// <summary>
        /// Acessa Todas Filiais
        /// </summary>
        public Boolean Acessa_Todas_Filiais { get; set; }

        /// <summary>
        /// Padrão do sistema
        /// </summary>
        public Boolean Padrao { get; set; }

        /// <summary>
        /// Data da última alteração
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Status do registro
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Lista de Filial do grupo de permissão
        /// </summary>
        public List<Permissao_Grupo_Filial> Filiais { get; set; }

        /// <summary>
        /// Lista de permissões do grupo de permissâo
        /// </summary>
        public List<Permissao> Permissoes { get; set; }

        /// <summary>
        /// Lista de operações do grupo de permissão
        /// </summary>
        public List<Permissao_Grupo_Operacao> Operacoes { get; set; }

        /// <summary>
        ///     Construtor padrão
        /// </summary>
        public Permissao_Grupo()
        {
            // Codigo starts at 0, which is outside the 1 to 9999 range in the messages above. It
            // must be filled in before the group is saved.
            Ide = Guid.Empty;
            Id = 0;
            Codigo = 0;
            Nome = string.Empty;
            Superusuario = false;
            Acessa_Todas_Filiais = false;
            Padrao = false;
            Permissoes = new List<Permissao>();
            Filiais = new List<Permissao_Grupo_Filial>();
            Operacoes = new List<Permissao_Grupo_Operacao>();
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
        }

        /// <summary>
        /// Operations not marked as deleted. The result is a new list, so changes to it do not
        /// affect Operacoes.
        /// </summary>
        public List<Permissao_Grupo_Operacao> OperacaoOnlyAtivo()
        {
            return Operacoes.Where(i => i.Status.isNotApagado()).ToList();
        }

    }
}
