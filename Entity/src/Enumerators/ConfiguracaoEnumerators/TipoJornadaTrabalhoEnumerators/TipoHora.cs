/*
 * Hour kinds numbered from 1; a default zero matches no member.
 */
namespace Entity.Enumerators.ConfiguracaoEnumerators.TipoJornadaTrabalhoEnumerators {
    public enum TipoHora {
        HoraTrabalhada = 1,
        HoraAbonada = 2,
        HoraCompensada = 3,
        HoraQuitada = 4
    }
}
