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
            Apagado = 2
        }
    }
}
