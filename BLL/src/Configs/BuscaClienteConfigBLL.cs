/*
 * Stores and reads the customer search settings as two Configuracao entries, the filial code and
 * the search field list, under the screen name in BuscaClienteConfig.TELA. save takes the filial
 * from the object itself, and get looks entries up by filial and screen, then rebuilds the object
 * from whichever keys it finds.
 */
using System;
using System.Collections.Generic;

using Util.Extensions;
using Util;
using DAL;
using Util.Exceptions;
using DALCore;
using Entity;
using Entity.Configs;

namespace BLL.Configs
{
    public class BuscaClienteConfigBLL
    {
        public static void save(BuscaClienteConfig obj)
        {
            Configuracao config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Filial__Codigo);
            config.Valor = obj.Filial__Codigo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.FieldsForSearch);
            config.Valor = obj.FieldsForSearchString;
            ConfiguracaoBLL.save(config, true);
        }
        /// <summary>
        /// filial defaults to 1. A stored filial value that is not an integer makes int.Parse throw
        /// FormatException, and unmatched keys are skipped.
        /// </summary>
        public static BuscaClienteConfig get(int filial = 1)
        {
            BuscaClienteConfig obj = new BuscaClienteConfig();
            List<Configuracao> obj_configs = ConfiguracaoBLL.listByTelaFilialPadrao(filial, obj.TELA);
            foreach (Configuracao config in obj_configs)
            {
                if (config.Config.Equals(Tool.GETNAME(() => obj.Filial__Codigo)))
                    obj.Filial__Codigo = int.Parse(config.Valor);

                if (config.Config.Equals(Tool.GETNAME(() => obj.FieldsForSearch)))
                    obj.FieldsForSearchString = config.Valor;
            }
            return obj;
        }
    }
}
