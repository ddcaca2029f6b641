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
            ATIVO = Ativo, _Ativo = Ativo, NORMAL = Ativo, Novo = Ativo, Pendente = Ativo, Incluido = Ativo, OPERACIONAL = Ativo,
            Modificado = Alterado,
            APAGADO = Apagado, apagado = Apagado, Excluido = Apagado, EXCLUIDO = Apagado, Deletado = Apagado, DELETADO = Apagado,
            Removido = Apagado, Registro_Removido = Apagado, Apagar = Apagado, APagar = Apagado, Inativo = Apagado,
            // No row holds it: a "Status <> TODOS" filter keeps every row.
            TODOS = -1
        }
    }
}
