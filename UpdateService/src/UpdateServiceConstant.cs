namespace UpdateService
{
    /// <summary>
    /// Classe de constantes usadas no UpdateService
    /// </summary>
    public static class UpdateServiceConstant
    {

        /// <summary>
        /// Exceção quando apesar de máquina desta filial estar cadastro para receber atualizações de Patrol, este não existe.
        /// </summary>
        public const string EXCEPTION_PATROL_NAO_ENCONTRADO = "Não foi possível localizar o Patrol. Entre em contato com o suporte";
    }
}
