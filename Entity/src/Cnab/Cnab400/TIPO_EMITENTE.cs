namespace Entity.Cnab.Cnab400 {
    /// <summary>
    /// Identificação da emissão do  bloqueto.
    /// </summary>
    public enum TIPO_EMITENTE {
        /// <summary>
        /// Outros emissor
        /// </summary>
        BANCO = 1,
        /// <summary>
        /// Cedente (sem registro)
        /// </summary>
        CLIENTE = 2,
        Cliente = CLIENTE,
    }
}
