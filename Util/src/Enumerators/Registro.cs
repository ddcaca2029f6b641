namespace Util.Enumerators
{
    /// <summary>
    /// State of a stored record (the Status column): 0 for a live record, 1 for one changed in
    /// bridge mode, 2 for a deleted one that stays in the table.
    /// </summary>
    public class Registro
    {
        public enum Status
        {
            Ativo = 0,
            Alterado = 1,
            Apagado = 2,
            // Used by Financeiro_Conta: an entry already sent to the integration goes back to pending when changed.
            Integrado = 3,
            // Produto_Fornecedores: a suspended supplier link reads as inactive.
            SUSPENSO = 4,
            // LayoutImpressaoField: a field left without its layout.
            ORFAO = 5,
            ATIVO = Ativo, _Ativo = Ativo, NORMAL = Ativo, Novo = Ativo, Pendente = Ativo, Incluido = Ativo, INSERIDO = Ativo, NEW = Ativo, OPERACIONAL = Ativo,
            Modificado = Alterado,
            APAGADO = Apagado, apagado = Apagado, Excluido = Apagado, EXCLUIDO = Apagado, Deletado = Apagado, DELETADO = Apagado,
            Removido = Apagado, Registro_Removido = Apagado, Apagar = Apagado, APagar = Apagado, Inativo = Apagado,
            // Spellings the BLL delete paths write and filter out.
            Deleted = Apagado, DELETED = Apagado, DELETE = Apagado, Dellete = Apagado, Desativado = Apagado, DESATIVADO = Apagado,
            Desativo = Apagado, INATIVO = Apagado, OFF = Apagado, Bridge_Apagado = Apagado, CopiaVB = Apagado, NaoInformado = Apagado,
            ExclusaoPedente = Apagado, _removed = Apagado, Excluded = Apagado,
            REMOVIDO = Apagado, RegistroExcluido = Apagado, CANCELADO = Apagado, AUTORIZADO = Apagado,
            // Report filters written as "Status <> X" with X a state no row holds: every row is kept.
            Any = TODOS, NONE = TODOS, Nenhum = TODOS, NENHUM = TODOS, NENHUM_HABILITADO = TODOS, NAO_SELECIONADO = TODOS,
            INDEFINIDO = TODOS, _INDEFINIDO = TODOS, NULL = TODOS, DESCONHECIDO = TODOS, Desconhecido = TODOS, INVALIDO = TODOS,
            LIBERADO_INTEGRACAO = Integrado,
            Normal = Ativo, NOVO = Ativo, CREATE = Ativo,
            ALL = TODOS, All = TODOS, all = TODOS, Todos = TODOS, NAO_DEFINIDO = TODOS,
            // Bridge: an entry the server has handed over to another station.
            Transferido = 6,
            // No row holds it: a "Status <> TODOS" filter keeps every row.
            TODOS = -1,
            Excluído = Excluido,
            excluido = Excluido,
            x = Apagado,
            NoAny = Apagado,
            trash = Apagado,
            Nulo = Apagado,
            ExcluidoPeloBridge = Apagado,
            UtilizadoSistema = Apagado,
            Remover = Apagado,
            Ignorado = Apagado,
            CADASTRADO = Ativo,
            ativo = Ativo,
            automaticoDelete = Apagado,
            // The stock windows' names: a new record's default, a cancelled and a deleted one.
            DEFAULT = Ativo, Cancelado = Apagado, DELETAR = Apagado
        }
    }
}
