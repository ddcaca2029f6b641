using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// A new movement may be opened on a table only while no other movement is open on it.
        /// </summary>
        public static void validMesaEmAberto(Mesa mesa, Movimento movimento)
        {
            if (movimento.Ide.isEmpty() && Movimento_MesaBLL.verificaMesaAberta(mesa))
                throw new ExceptionFP(string.Format("A {0} {1} já possui um movimento em aberto.", mesa.getTipoMesa.ToLower(), mesa.Numero));
        }

        /// <summary>
        /// Puts the table of the movement in conference.
        /// </summary>
        public static void setaMesaEmConferencia(Movimento movimento, Funcionario funcionario)
        {
            Movimento_MesaBLL.setaMesaEmConferenciaTansaction(movimento.Movimento_Mesa, funcionario, true, movimento.Movimento_Mesa.Mesa_Associada__Ide.isEmpty());
        }

        /// <summary>
        /// Operations on a table whose current session has tabs associated are refused.
        /// </summary>
        public static void isValidOperacaoMesaComAssociacao(Movimento movimento)
        {
            if (movimento.Movimento_Mesa.Mesa.isMesa() && Movimento_MesaBLL.returnMesaIfAssociada(movimento.Movimento_Mesa.Mesa).HasComandasAssociadas)
                throw new ExceptionFP("Operação inválida para mesas com associação.");
        }
    }
}
