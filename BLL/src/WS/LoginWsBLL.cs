/*
 * Handles mobile sign-in, version checks and branch listing. loginWS validates the token, resolves
 * the default branch and the employee by Guid, checks that the employee may use Gourmet, starts
 * the session and returns the logged-in user. checkDroidVersion throws unless the client version
 * converts to a non-zero integer no lower than the fixed minimum. listFilialWs returns every
 * branch with no token check.
 */
using System;
using ApiWs.Responses;
using BLL;
using Entity;
using Util.Extensions;

namespace BLL.WS
{
    public class LoginWsBLL
    {
        public static LoginResponseWs loginWS(ParameterWS paramWS, string ide, string senha)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            var response = new LoginResponseWs(paramWS.Token);
            var filial = FilialWsBLL.getAndValidFilialPadraoGourmet();
            // ide arrives as a string and is converted to a Guid before the lookup.
            var funcionario = FuncionarioBLL.getAndValidFuncionario(ide.toGuid());
            FuncionarioBLL.validLoginGourmet(funcionario);
            FuncionarioBLL.startLogin(filial, funcionario, paramWS.MibeVioVersion, senha, false, false, 0, false, false);
            // The user is read from Login.get only after startLogin has run.
            response.Funcionario = Login.get.User;
            return response;
        }

        public static void checkDroidVersion(string droidVersion)
        {
            // A client version that toInt turns into zero is rejected before any comparison. For
            // example, "8" fails the minimum check and "10" passes.
            if (droidVersion.toInt().isNotZero())
            {
                if ("9".toInt().isNotZero())
                {
                    if (droidVersion.toInt() < "9".toInt()) throw new Exception("Verificado que sua versão de aplicativo está desatualizada. Efetue download da última versão.");
                }
                else throw new Exception("Não foi possível definir a versão do MibeVio.");
            }
            else throw new Exception("Não foi possível definir a versão do Gourmet Droid.");

        }

        public static LoginResponseWs listFilialWs()
        {
            return new LoginResponseWs(Guid.Empty) { Filial = FilialBLL.listAll() };
        }
    }
}
