/*
 * Stores and reloads the delivery monitor settings as four key/value Configuracao rows under the
 * object's TELA and the logged-in branch. save writes one row per property, and get rebuilds a
 * fresh MonitorDeliveryConfig from the rows the branch lookup returns.
 */
using Entity;
using Entity.Configs;
using System.Collections.Generic;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    public class MonitorDeliveryConfigBLL
    {
        /// <summary>
        /// Values are written without range checks, so an interval of zero or below is stored as
        /// given. The four saves run one after another in the order shown.
        /// </summary>
        public static void save(MonitorDeliveryConfig obj)
        {
            Configuracao c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((int x) => obj.IntervaloSegundos);
            c.Valor = obj.IntervaloSegundos.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.OcultarRecebiveis);
            c.Valor = obj.OcultarRecebiveis.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.DesabilitarAvisoSonoro);
            c.Valor = obj.DesabilitarAvisoSonoro.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ConfirmarIntegracaoAutomatico);
            c.Valor = obj.ConfirmarIntegracaoAutomatico.ToString();
            ConfiguracaoBLL.save(c, true);
        }
        public static MonitorDeliveryConfig get()
        {
            MonitorDeliveryConfig db = new MonitorDeliveryConfig();

            List<Configuracao> Config = ConfiguracaoBLL.listByTelaFilialPadrao(Login.get.Filial.Codigo, db.TELA);

            // Each row is tested against all four keys with independent if statements. Keys
            // missing from the list leave the constructor defaults, and the text converts through
            // the toInt and toBool extensions.
            foreach (Configuracao c in Config)
            {
                if (c.Config.Equals(Tool.GETNAME((int x) => db.IntervaloSegundos))) db.IntervaloSegundos = c.Valor.toInt();
                if (c.Config.Equals(Tool.GETNAME((bool x) => db.OcultarRecebiveis))) db.OcultarRecebiveis = c.Valor.toBool();
                if (c.Config.Equals(Tool.GETNAME((bool x) => db.DesabilitarAvisoSonoro))) db.DesabilitarAvisoSonoro = c.Valor.toBool();
                if (c.Config.Equals(Tool.GETNAME((bool x) => db.ConfirmarIntegracaoAutomatico))) db.ConfirmarIntegracaoAutomatico = c.Valor.toBool();
            }

            return db;
        }
    }
}
