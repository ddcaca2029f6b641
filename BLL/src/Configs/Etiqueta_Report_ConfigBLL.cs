/*
 * Persists Etiqueta_Report_Config, a DefaultReport Guid and six TabelaPreco Guids, as one
 * Configuracao row per property, and rebuilds the object from those rows. The TELA used here is
 * the static member on Etiqueta_Report_Config, not an instance member. get selects rows by the
 * current Filial code and that TELA through listByTelaFilialPadrao. Keys on both sides come from
 * Util.Tool.GETNAME over the same property expressions, and each value travels as the Guid's
 * string form.
 */
using System;

namespace BLL.Configs
{
    public class Etiqueta_Report_ConfigBLL
    {
        /// <summary>
        /// Every row gets the Filial code from Entity.Login.get and is saved in a separate
        /// ConfiguracaoBLL.save call. No transaction is opened here, so this method does not undo
        /// the earlier writes if a later one throws.
        /// </summary>
        public static void save(Entity.Configs.Etiqueta_Report_Config obj)
        {
            var c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = Entity.Configs.Etiqueta_Report_Config.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(i => obj.DefaultReport);
            c.Valor = obj.DefaultReport.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = Entity.Configs.Etiqueta_Report_Config.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(i => obj.TabelaPreco1);
            c.Valor = obj.TabelaPreco1.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = Entity.Configs.Etiqueta_Report_Config.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(i => obj.TabelaPreco2);
            c.Valor = obj.TabelaPreco2.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = Entity.Configs.Etiqueta_Report_Config.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(i => obj.TabelaPreco3);
            c.Valor = obj.TabelaPreco3.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = Entity.Configs.Etiqueta_Report_Config.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(i => obj.TabelaPreco4);
            c.Valor = obj.TabelaPreco4.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = Entity.Configs.Etiqueta_Report_Config.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(i => obj.TabelaPreco5);
            c.Valor = obj.TabelaPreco5.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = Entity.Configs.Etiqueta_Report_Config.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(i => obj.TabelaPreco6);
            c.Valor = obj.TabelaPreco6.ToString();
            ConfiguracaoBLL.save(c, true);
        }

        public static Entity.Configs.Etiqueta_Report_Config get()
        {
            var obj = new Entity.Configs.Etiqueta_Report_Config();
            var lstConfig = ConfiguracaoBLL.listByTelaFilialPadrao(Entity.Login.get.Filial.Codigo,Entity.Configs.Etiqueta_Report_Config.TELA);
            foreach (var c in lstConfig)
            {
                // Guid.Parse reads back the string that Guid.ToString wrote; a Valor that is not a
                // valid Guid throws FormatException and stops the load. Because of the else-if
                // chain each row sets at most one property. Rows with unknown keys are skipped,
                // and settings without a row keep the value of the new object.
                if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.DefaultReport))) obj.DefaultReport = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPreco1))) obj.TabelaPreco1 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPreco2))) obj.TabelaPreco2 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPreco3))) obj.TabelaPreco3 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPreco4))) obj.TabelaPreco4 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPreco5))) obj.TabelaPreco5 = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.TabelaPreco6))) obj.TabelaPreco6 = Guid.Parse(c.Valor);
            }
            // The returned properties hold ids only; nothing here loads the records they point to.
            return obj;
        }
    }
}
