/*
 * Checks, stores and loads the two Fuel_Config settings as configuration rows for one branch,
 * keyed by screen and property name. save runs validConfig first, so an invalid object throws
 * ExceptionFP before any row is written. It then writes Porta and Intervalo_Atualizacao for the
 * logged-in branch and obj.Tela, and get reads them back by matching each row's Config against the
 * Tool.GETNAME result for each property.
 */
using Entity;
using Entity.Configs;
using Util;
using Util.Exceptions;

namespace BLL.Configs
{
    public class Fuel_ConfigBLL
    {
        public static void validConfig(Fuel_Config obj)
        {
            // Porta must be non-empty text that int.TryParse accepts, so "9100" passes while "" or
            // "COM1" fail; the parsed number is not range-checked.
            if (string.IsNullOrEmpty(obj.Porta) || !int.TryParse(obj.Porta, out int v))
                throw new ExceptionFP("Porta inválida");

            if (obj.Intervalo_Atualizacao > 1000)
                throw new ExceptionFP("O intervalo de atualização não pode ser maior que 1 segundo!");

            if (obj.Intervalo_Atualizacao < 0)
                throw new ExceptionFP("O intervalo de atualização não pode ser menor que 0 segundo!");
        }

        public static void save(Fuel_Config obj)
        {
            validConfig(obj);
            Configuracao config = new Configuracao();

            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.Tela;
            config.Config = Tool.GETNAME(x => obj.Porta);
            config.Valor = obj.Porta.ToString();

            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();

            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.Tela;
            config.Config = Tool.GETNAME(x => obj.Intervalo_Atualizacao);
            config.Valor = obj.Intervalo_Atualizacao.ToString();

            ConfiguracaoBLL.save(config, true);
        }

        public static Fuel_Config get()
        {
            var obj = new Fuel_Config();

            var lsConfg = ConfiguracaoBLL.listByTelaFilialPadrao(Login.get.Filial.Codigo, obj.Tela);

            foreach (var item in lsConfg)
            {
                if (item.Config.Equals(Tool.GETNAME(x => obj.Porta)))
                    obj.Porta = item.Valor.ToString();

                if (item.Config.Equals(Tool.GETNAME(x => obj.Intervalo_Atualizacao)))
                    obj.Intervalo_Atualizacao = int.Parse(item.Valor);
            }

            return obj;
        }
    }
}
