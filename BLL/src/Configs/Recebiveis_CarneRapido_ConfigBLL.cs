/*
 * Reads and writes the quick-carnê receivables settings as key/value Configuracao rows grouped by
 * the object's TELA. The key is whatever Tool.GETNAME returns for each property. get starts from a
 * new Recebiveis_CarneRapido_Config, lists the rows for its TELA and converts each matching value
 * into the property. save validates first, then writes nine rows one by one, each tagged with the
 * logged-in user's branch code.
 */
using System;
using System.Collections.Generic;
using Entity;
using Entity.Configs;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Configs
{
    /// <summary>
    /// Static helpers only; the settings object itself holds no persistence state.
    /// </summary>
    public class Recebiveis_CarneRapido_ConfigBLL
    {
        /// <summary>
        /// Throws ExceptionFP when PlanoPadrao is zero or negative, so save stops before any row is
        /// written.
        /// </summary>
        private static void isValid(Recebiveis_CarneRapido_Config obj)
        {
            if (obj.PlanoPadrao.isLessThanEqualToZero()) throw new ExceptionFP("Plano de contas é obrigatório.");
        }

        public static Recebiveis_CarneRapido_Config get()
        {
            Recebiveis_CarneRapido_Config obj = new Recebiveis_CarneRapido_Config();

            // TELA is read from a freshly constructed object, so the rows fetched depend only on
            // that class's value.
            List<Configuracao> configs = ConfiguracaoBLL.listByTela(obj.TELA);

            // Keys with no matching branch are ignored, properties with no row keep their
            // constructor values, and a key that appears twice ends with the later row's value.
            foreach (Configuracao config in configs)
            {
                // The PlanoPadrao key is not put back into PlanoPadrao: its number is passed to
                // PlanoConta1BLL.get and the result goes into PlanoConta1Padrao.
                if (config.Config.Equals(Tool.GETNAME<int>(x => obj.CaixaPadrao)))
                    obj.CaixaPadrao = config.Valor.toInt();

                else if (config.Config.Equals(Tool.GETNAME<int>(x => obj.BancoPadrao)))
                    obj.BancoPadrao = config.Valor.toInt();

                else if (config.Config.Equals(Tool.GETNAME<int>(x => obj.CartaoPadrao)))
                    obj.CartaoPadrao = config.Valor.toInt();

                else if (config.Config.Equals(Tool.GETNAME<int>(x => obj.Reparcelar_Dias)))
                    obj.Reparcelar_Dias = config.Valor.toInt();

                else if (config.Config.Equals(Tool.GETNAME<bool>(x => obj.Nao_Permite_Reparcelar)))
                    obj.Nao_Permite_Reparcelar = config.Valor.toBool();

                else if (config.Config.Equals(Tool.GETNAME<int>(x => obj.PlanoPadrao)))
                    obj.PlanoConta1Padrao = PlanoConta1BLL.get(config.Valor.toInt());

                else if(config.Config.Equals(Tool.GETNAME<int>(x=>obj.Numero_Vias_Impressao)))
                    obj.Numero_Vias_Impressao = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME<bool>(x => obj.UtilizarTef)))
                    obj.UtilizarTef = config.Valor.toBool();
                else if (config.Config.Equals(Tool.GETNAME<Guid>(x => obj.LayoutCarne__Ide)))
                {
                    // Read with toGuid, matching the Guid.ToString text that save writes.
                    obj.LayoutCarne__Ide = config.Valor.toGuid();
                }

            }

            return obj;
        }

        public static void save(Recebiveis_CarneRapido_Config obj)
        {
            // Validation runs before the first ConfiguracaoBLL.save, so a rejected object leaves
            // every stored row unchanged.
            isValid(obj);

            // Each row gets its own Configuracao instance instead of changing the one already
            // passed to ConfiguracaoBLL.save.
            Configuracao config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<int>(x => obj.CaixaPadrao);
            config.Valor = obj.CaixaPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<int>(x => obj.BancoPadrao);
            config.Valor = obj.BancoPadrao.ToString();
            ConfiguracaoBLL.save(config, true);


            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<int>(x => obj.CartaoPadrao);
            config.Valor = obj.CartaoPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<int>(x => obj.Reparcelar_Dias);
            config.Valor = obj.Reparcelar_Dias.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<bool>(x => obj.Nao_Permite_Reparcelar);
            // bool.ToString writes "True" or "False", which get reads back through toBool.
            config.Valor = obj.Nao_Permite_Reparcelar.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<int>(x => obj.PlanoPadrao);
            // Stored under the PlanoPadrao key but taken from PlanoConta1Padrao.Codigo, the same
            // pairing get uses when loading.
            config.Valor = obj.PlanoConta1Padrao.Codigo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<int>(x => obj.Numero_Vias_Impressao);
            config.Valor = obj.Numero_Vias_Impressao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<bool>(x => obj.UtilizarTef);
            config.Valor = obj.UtilizarTef.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME<Guid>(x => obj.LayoutCarne__Ide);
            // Guid.ToString uses the hyphenated 32-digit form.
            config.Valor = obj.LayoutCarne__Ide.ToString();
            ConfiguracaoBLL.save(config, true);
        }
        }
}
