/*
 * Reads and writes the romaneio screen's ExibirPrecoReport flag as a Configuracao row. save stores
 * the bool as text for the logged-in branch, and get scans the screen's rows and converts the
 * matching one back with toBool.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    public class RomaneioConfigBLL
    {
        public static RomaneioConfig get()
        {
            RomaneioConfig retorno = new RomaneioConfig();
            var itens = ConfiguracaoBLL.listByTela(retorno.TELA);
            // Rows with other keys are ignored. A later matching row overwrites an earlier one,
            // and with no match the RomaneioConfig default stays.
            foreach (var item in itens)
            {
                if (item.Config.Equals(Tool.GETNAME<RomaneioConfig>(x => retorno.ExibirPrecoReport)))
                    retorno.ExibirPrecoReport = item.Valor.toBool();
            }
            return retorno;
        }

        public static void save(RomaneioConfig obj)
        {
            Configuracao conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<RomaneioConfig>(x => obj.ExibirPrecoReport);
            conf.Valor = obj.ExibirPrecoReport.ToString();
            ConfiguracaoBLL.save(conf, true);
        }
    }
}
