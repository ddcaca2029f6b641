namespace Entity
{
    public partial class Movimento
    {
        /// <summary>
        /// Filters of the movement searches. Todos is the record state no row holds, so a
        /// "Status &lt;&gt; Todos" filter keeps every row.
        /// </summary>
        public static class _Filtro
        {
            public enum _FiltrarPorStatus
            {
                Todos = Util.Enumerators.Registro.Status.TODOS
            }
        }
    }
}
