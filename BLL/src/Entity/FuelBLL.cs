/*
 * Wraps static pump controller calls for opening and closing a serial or socket link, reading
 * channel status and ongoing fuelings, and pushing each nozzle's product price to the device.
 * closeConnection should get the same string as initConection so its '.' test picks the close that
 * matches the open.
 */
using System;
using System.Linq;

namespace Entity
{
    /// <summary>
    /// Regras da Classe referente a FuelBLL
    /// </summary>
    public class FuelBLL
    {

        public static bool initConection (string conexao)
        {
            int returnCode = 0;
            // A string without '.' is parsed as a serial port number, so "3" opens serial port 3,
            // and a non-numeric one makes int.Parse throw; a string containing '.' goes to the
            // socket call.
            if (!string.IsNullOrEmpty(conexao))
                if (!conexao.Contains("."))
                    returnCode = BLL.Companytec.Companytec.C_OpenSerial(int.Parse(conexao));
                else
                    returnCode = BLL.Companytec.Companytec.C_OpenSocket(conexao);
            else
                throw new Util.Exceptions.ExceptionFP("Porta/IP para comunicação não definido. Verifique as configurações do módulo");
            // Only a return code of 1 counts as success.
            return returnCode == 1;
        }

        public static bool closeConnection(string conexao)
        {
            int returnCode = 0;
            if (!conexao.Contains("."))
                returnCode = BLL.Companytec.Companytec.C_CloseSerial();
            else
                returnCode = BLL.Companytec.Companytec.C_CloseSocket();
            return returnCode == 1;
        }

        public static string getFullStatus()
        {
            return BLL.Companytec.Companytec.getStatusCanais();
        }

        public static string getAbastecimentosOcorrendo()
        {
            return BLL.Companytec.Companytec.getAbastecimentosVisualize();
        }

        public static void setPrecosNosBicos()
        {
            var lCAB = BLL.Canal_Abastecimento_BicoBLL.listAll();
            lCAB.ForEach(i =>
            {
                // Nozzles whose product price is 0 are skipped, so no zero price is sent to the
                // device.
                if (i.Produto__Preco != 0)
                    BLL.Companytec.Companytec.setPriceOnBico(i.Codigo, i.Produto__Preco);
            });
        }
    }
}
