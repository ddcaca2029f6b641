namespace BLL
{
    using System;
    using System.Collections.Generic;
    using Util.Exceptions;

    using Entity;

    #region MovimentoBLL

    public partial class MovimentoBLL
    {
        /// <summary>
        /// Shared static list for the whole process, not per instance; callers on any thread see
        /// and change the same contents.
        /// </summary>
        public static List<Int32> movimentosImportados = new List<Int32>();
        #region Methods

        #region Methods:Gerais

        /// <summary>
        /// Recupera o movimento do banco de dados.
        /// Não possui regra de negócio para ajustar valores correspondentes ao desconto, valores finais, valor do produto, entre outros.
        /// Apenas carrega o movimento do banco de dados.
        /// </summary>
        public static void isValidCarregarMovimentoTipoEntrada(Movimento movimento)
        {
            // General load checks run first, so a movement failing them is rejected before the
            // entry type is tested.
            MovimentoBLL.isValidCarregarMovimento(movimento);

            // Any movement that is not an entry is rejected with ExceptionFP.
            if (movimento.isNotEntrada())
                throw new ExceptionFP("Movimento não corresponde a uma Entrada.");
        }
        #endregion
        #endregion

        /// <summary>
        /// True when the ticket of this sale may not be printed for the first time: the user lacks
        /// the ticket printing permission.
        /// </summary>
        public static bool validPermitePrimeiraImpressaoTicket(Movimento movimento)
        {
            return !movimento.TicketImpresso && !CommonBLL.valPermissaoBool(Tela.ImpressaoTicket, Tipo.Acessar);
        }

        /// <summary>
        /// True when the sale is not effected yet and the user's group must effect a sale before
        /// printing its ticket.
        /// </summary>
        public static bool validPermiteImprimirTicketDeVendaNaoEfetivado(Movimento movimento)
        {
            return !movimento.Efetivado && CommonBLL.valPermissaoObrigatoriedadeBool(Tela.ExigirEfetivacaoImpressaoTicketVenda, Tipo.Permitir);
        }

        /// <summary>
        /// True when the ticket was already printed and the user's group may not print it again.
        /// </summary>
        public static bool validPermiteReimpressaoTicket(Movimento movimento)
        {
            return movimento.TicketImpresso && CommonBLL.valPermissaoObrigatoriedadeBool(Tela.NaoPermiteReimpressaoTicket, Tipo.Permitir);
        }
    }
    #endregion
}
