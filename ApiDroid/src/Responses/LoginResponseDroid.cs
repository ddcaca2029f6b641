/*
 * Login response whose Funcionario starts as a new FuncionarioDroid rather than null.
 */
using EntityDroid;

namespace ApiDroid.Responses
{
    public class LoginResponseDroid : BaseResponseDroid
    {
        public FuncionarioDroid Funcionario { get; set; }

        public LoginResponseDroid()
        {
            Funcionario = new FuncionarioDroid();
        }
    }
}
