/*
 * Request model pairing an Ide Guid with Senha text; fillForStartLogin copies both unchanged,
 * without any checks.
 */
using System;

namespace ApiDroid.Requests
{
    public class LoginRequest : BaseEntity
    {
        public Guid Ide { get; set; }
        public string Senha { get; set; }

        #region Factories

        public static LoginRequest fillForStartLogin(Guid ide, string senha)
        {
            return new LoginRequest
            {
                Ide = ide,
                Senha = senha
            };
        }
        #endregion
    }
}
