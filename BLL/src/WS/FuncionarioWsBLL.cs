/*
 * Returns the waiter list to a mobile client after an open-session check; ToList materializes the
 * sequence into the response before it is returned.
 */
using System.Linq;
using Entity;
using ApiWs.Responses;
using BLL;

namespace BLL.WS
{
    public class FuncionarioWsBLL
    {

        public static FuncionarioResponseWs listGarcomWS(ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validOpenDroid(paramWS);
            return new FuncionarioResponseWs(paramWS.Token)
            {
                Funcionarios = FuncionarioBLL.listGarcons().ToList()
            };
        }
    }
}
