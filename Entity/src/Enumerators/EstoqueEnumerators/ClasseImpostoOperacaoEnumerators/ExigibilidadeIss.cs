/*
 * Lists seven ISS requirement cases, numbered 1 to 7.
 */
namespace Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators {
    /// <summary>
    /// ISS requirement codes, starting at 1.
    /// </summary>
    public enum ExigibilidadeIss {
        Exigivel = 1,
        NaoIncidencia = 2,
        Isencao = 3,
        Exportacao = 4,
        Imunidade = 5,
        SuspensoAcaoJudicial = 6,
        SuspensoAcaoAdministrativa = 7,
        /// <summary>
        /// These aliases hold 6 and 7, so they compare equal to the two Suspenso members.
        /// </summary>
        Suspensa_por_Processo_Judicial = SuspensoAcaoJudicial, Suspensa_por_Processo_Administrativo = SuspensoAcaoAdministrativa
    }
}
