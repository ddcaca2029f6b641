/*
 * Request model that selects a mesa either by number or by Ide. Each factory sets one key and
 * leaves the other at 0 or Guid.Empty.
 */
using System;

namespace ApiDroid.Requests
{
    public class MesaRequest : BaseEntity
    {
        #region Public Properties
        public int NumeroMesa { get; set; }
        public Guid IdeMesaAssociada { get; set; }
        #endregion Public Properties

        #region Factories

        public static MesaRequest fillForGetByNumero(int numeroMesa)
        {
            return new MesaRequest
            {
                NumeroMesa = numeroMesa
            };
        }

        /// <summary>
        /// NumeroMesa stays 0 here, while fillForGetByNumero leaves IdeMesaAssociada as Guid.Empty.
        /// </summary>
        public static MesaRequest fillForGetByIde(Guid ideMesaAssociada)
        {
            return new MesaRequest
            {
                IdeMesaAssociada = ideMesaAssociada
            };
        }
        #endregion

        #region Lifecycle
        public MesaRequest()
        {
        }
        #endregion
    }
}
