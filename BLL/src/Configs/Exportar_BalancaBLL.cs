/*
 * Stores and loads the five settings of an Exportar_Balanca object as configuration rows for one
 * branch. get starts from a fresh object, fetches the rows for the logged-in branch and the
 * object's TELA, and copies each row into the property whose Tool.GETNAME result equals the row's
 * Config. save writes the same five properties as separate rows under those names, turning
 * non-string values into text with ToString so get can parse them back.
 */
using Entity;
using Entity.Configs;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    public class Exportar_BalancaBLL
    {
        public static Exportar_Balanca get()
        {
            var obj = new Exportar_Balanca();

            var lsConfg = ConfiguracaoBLL.listByTelaFilialPadrao(Login.get.Filial.Codigo, obj.TELA);

            // Rows with an unmatched Config are ignored, and any property with no row keeps the
            // value set by the Exportar_Balanca constructor.
            foreach (var item in lsConfg)
            {
                if (item.Config.Equals(Tool.GETNAME(x => obj.UltimoCaminhoSalvo)))
                    obj.UltimoCaminhoSalvo = item.Valor;

                if (item.Config.Equals(Tool.GETNAME(x => obj.TipoBalanca)))
                    obj.TipoBalanca = item.Valor;

                if (item.Config.Equals(Tool.GETNAME(x => obj.LayoutFilizola)))
                    obj.LayoutFilizola = item.Valor.toInt();

                if (item.Config.Equals(Tool.GETNAME(x => obj.TabelaPreco__Ide)))
                    obj.TabelaPreco__Ide = System.Guid.Parse(item.Valor);
                
                if (item.Config.Equals(Tool.GETNAME(x => obj.Intervalo)))
                    obj.Intervalo = int.Parse(item.Valor);
            }

            return obj;
        }

        public static void save(Exportar_Balanca obj)
        {
            Configuracao config = new Configuracao();

            // Each row gets the current login's branch and obj.TELA, the same pair get filters on,
            // so the saved values are found again on load.
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME(x => obj.UltimoCaminhoSalvo);
            config.Valor = obj.UltimoCaminhoSalvo;

            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();

            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME(x => obj.TipoBalanca);
            config.Valor = obj.TipoBalanca;

            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();

            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME(x => obj.LayoutFilizola);
            config.Valor = obj.LayoutFilizola.ToString();

            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();

            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME(x => obj.TabelaPreco__Ide);
            config.Valor = obj.TabelaPreco__Ide.ToString();

            ConfiguracaoBLL.save(config, true);
            
            config = new Configuracao();

            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME(x => obj.Intervalo);
            config.Valor = obj.Intervalo.ToString();

            ConfiguracaoBLL.save(config, true);
        }
    }
}
