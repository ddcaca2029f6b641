namespace ConstantManager.Exceptions
{
    /// <summary>
    /// Message for when a selected group cannot be found.
    /// </summary>
    public class GrupoExceptionConstant
    {
        /// <summary>
        /// Não foi possível identificar o grupo selecionado
        /// </summary>
        public const string GRUPO_NAO_ENCONTRADO = "Não foi possível identificar o grupo selecionado";
    }
}
