/*
 * Persists the six Tabela Guids of ReajustePrecoConfig as Configuracao rows keyed by TELA and
 * property, and restores them as Guids. save writes each value with Guid.ToString under the key
 * Util.Tool.GETNAME derives from the property expression. get reads every row for the TELA and
 * parses back the ones whose key matches, so both sides must keep using the same property
 * expressions.
 */
using System;

namespace BLL.Configs
{
    public class ReajustePrecoConfigBLL
    {
        public static Entity.Configs.ReajustePrecoConfig get()
        {
            var obj = new Entity.Configs.ReajustePrecoConfig();
            // Rows are selected through listByTela, and this call takes no Filial argument.
            var lstConfig = ConfiguracaoBLL.listByTela(obj.TELA);
            foreach (var c in lstConfig)
            {
                // Guid.Parse throws FormatException on a Valor that is not a Guid string, ending
                // the load. Unmatched rows are skipped, tables without a row keep the new object's
                // value, and for a repeated key the last row wins.
                if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.Tabela1))) obj.Tabela1 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.Tabela2))) obj.Tabela2 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.Tabela3))) obj.Tabela3 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.Tabela4))) obj.Tabela4 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.Tabela5))) obj.Tabela5 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.Tabela6))) obj.Tabela6 = Guid.Parse(c.Valor);
            }
            return obj;
        }

        /// <summary>
        /// Six separate ConfiguracaoBLL.save calls, each stamped with the Filial code from
        /// Entity.Login.get; this method opens no transaction.
        /// </summary>
        public static void save(Entity.Configs.ReajustePrecoConfig obj)
        {
            var c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Tabela1);
            c.Valor = obj.Tabela1.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Tabela2);
            c.Valor = obj.Tabela2.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Tabela3);
            c.Valor = obj.Tabela3.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Tabela4);
            c.Valor = obj.Tabela4.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Tabela5);
            c.Valor = obj.Tabela5.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Tabela6);
            c.Valor = obj.Tabela6.ToString();
            ConfiguracaoBLL.save(c, true);
        }
    }
}
