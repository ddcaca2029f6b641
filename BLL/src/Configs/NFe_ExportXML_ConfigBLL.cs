/*
 * Loads and saves the XML export settings, a default folder path and an int report-date type, as
 * ConfiguracaoBLL rows for the screen's TELA. get fills in a folder under the Desktop when the
 * stored path is empty.
 */
using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;
namespace BLL.Configs
{
    public class NFe_ExportXML_ConfigBLL
    {
        public static Entity.Configs.NFe_ExportXML_Config get()
        {
            Entity.Configs.NFe_ExportXML_Config config = new Entity.Configs.NFe_ExportXML_Config();
            List<Entity.Configuracao> rs = ConfiguracaoBLL.listByTela(config.TELA);
            string caminho;
            foreach (Entity.Configuracao row in rs)
                if (row.Config.Equals(Tool.GETNAME((string x) => config.CaminhoPadrao)))
                {
                    // The default applies only when a CaminhoPadrao row exists with an empty or
                    // null value; with no row at all, the constructor's value stays. The default
                    // goes into the loaded row object and the config but is not saved. For
                    // example, a Desktop of C:\Users\a\Desktop gives C:\Users\a\Desktop\xml, then
                    // the year and month as yyyyMM, then a trailing backslash.
                    if (string.IsNullOrEmpty(row.Valor))
                    {
                        caminho = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        row.Valor = caminho + @"\xml" + DateTime.Now.ToString("yyyyMM") + @"\";
                    }
                    config.CaminhoPadrao = row.Valor;
                }
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.TipoRelatorioData)))
                    config.TipoRelatorioData = int.Parse(row.Valor);
            return config;
        }
        public static void save(Entity.Configs.NFe_ExportXML_Config obj)
        {
            Entity.Configuracao config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((string x) => obj.CaminhoPadrao);
            // CaminhoPadrao must be non-null, since ToString is called on it.
            config.Valor = obj.CaminhoPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.TipoRelatorioData);
            config.Valor = obj.TipoRelatorioData.ToString();
            ConfiguracaoBLL.save(config, true);
        }
    }
}
