/*
 * Reads and writes the budget settings as key-value Configuracao entries under the screen name
 * BUDGET_CONFIG, with each key taken from Tool.GETNAME on a BudgetConfig property so get and the
 * save methods agree on names. get rebuilds the object, turns the two stored account codes into
 * PlanoConta3 objects and seeds defaults when neither is set. Every save method runs the same
 * account validation first.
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
    public class BudgetConfigBLL
    {
        /// <summary>
        /// Each stored entry is matched against the property names. Keys that match nothing are
        /// ignored, and properties with no entry keep their initial values. Entries are listed by
        /// screen only, with no filial argument.
        /// </summary>
        public static BudgetConfig get()
        {
            BudgetConfig obj = new BudgetConfig();
            List<Configuracao> obj_configs = ConfiguracaoBLL.listByTela("BUDGET_CONFIG");
            foreach (Configuracao config in obj_configs)
            {
                if (config.Config.Equals(Tool.GETNAME(() => obj.PlanoConta3Pagar__Codigo)))
                    obj.PlanoConta3Pagar = PlanoConta3BLL.get(config.Valor.toInt());
                else if (config.Config.Equals(Tool.GETNAME(() => obj.PlanoConta3Recebiveis__Codigo)))
                    obj.PlanoConta3Recebiveis = PlanoConta3BLL.get(config.Valor.toInt());
                else if (config.Config.Equals(Tool.GETNAME(() => obj.NumeroMeses)))
                    obj.NumeroMeses = config.Valor.toInt();
                else if (config.Config.Equals(Tool.GETNAME(() => obj.VerReceita)))
                    obj.VerReceita = config.Valor.toBool();

            }
            // Defaults apply only when neither account is set: code 1 is then loaded as the
            // payable account and code 2 as the receivable one. If just one of the two is set,
            // nothing is defaulted.
            if (obj.PlanoConta3Pagar.Codigo.isZero() && obj.PlanoConta3Recebiveis.Codigo.isZero())
            {
                if (obj.PlanoConta3Pagar.Codigo.isZero()) 
                    obj.PlanoConta3Pagar = PlanoConta3BLL.get(1);
                if (obj.PlanoConta3Recebiveis.Codigo.isZero()) 
                    obj.PlanoConta3Recebiveis = PlanoConta3BLL.get(2);
                // The defaults are persisted only when both lookups return a nonzero code. An
                // ExceptionFP from the validation in save propagates out of get.
                if (obj.PlanoConta3Pagar.Codigo.isNotZero() && obj.PlanoConta3Recebiveis.Codigo.isNotZero())
                    save(obj);
            }
            return obj;
        }
        /// <summary>
        /// A payable account needs a nonzero code and a type other than Receita. A receivable
        /// account needs a nonzero code and a type other than Despesa.
        /// </summary>
        private static void isValidForSave(BudgetConfig budgetConfig)
        {
            if (budgetConfig.PlanoConta3Pagar.Codigo.isZero() || budgetConfig.PlanoConta3Pagar.Tipo.Equals(Entity.PlanoConta3.TIPO.Receita.toStringDescription()))
                throw new ExceptionFP("Plano de conta Pagar é inválido");
            if (budgetConfig.PlanoConta3Recebiveis.Codigo.isZero() || budgetConfig.PlanoConta3Recebiveis.Tipo.Equals(Entity.PlanoConta3.TIPO.Despesa.toStringDescription()))
                throw new ExceptionFP("Plano de conta Recebível é inválido");
        }
        /// <summary>
        /// Only the two account codes are written, as text, under the logged-in user's filial. The
        /// month count and the revenue flag are not touched.
        /// </summary>
        public static void save(BudgetConfig obj)
        {
            isValidForSave(obj);
            Configuracao config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = "BUDGET_CONFIG";
            config.Config = Util.Tool.GETNAME(() => obj.PlanoConta3Pagar__Codigo);
            config.Valor = obj.PlanoConta3Pagar.Codigo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = "BUDGET_CONFIG";
            config.Config = Util.Tool.GETNAME(() => obj.PlanoConta3Recebiveis__Codigo);
            config.Valor = obj.PlanoConta3Recebiveis.Codigo.ToString();
            ConfiguracaoBLL.save(config, true);
        }
       /// <summary>
       /// The account pair is validated before the single NumeroMeses entry is written, so this
       /// throws on invalid accounts even though they are not saved here.
       /// </summary>
       public static void saveNumeroMesesExibir(BudgetConfig budgetConfig)
        {
            isValidForSave(budgetConfig);
            Configuracao config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = "BUDGET_CONFIG";
            config.Config = Util.Tool.GETNAME(() => budgetConfig.NumeroMeses);
            config.Valor = budgetConfig.NumeroMeses.ToString();
            ConfiguracaoBLL.save(config, true);
        }
        
        /// <summary>
        /// The flag is written with bool.ToString ("True" or "False"), and get reads it back with
        /// toBool.
        /// </summary>
        public static void saveVerReceita(BudgetConfig budgetConfig)
        {
            isValidForSave(budgetConfig);
            Configuracao config = new Configuracao();
            config.Filial = Login.get.Filial.Codigo;
            config.Tela = "BUDGET_CONFIG";
            config.Config = Util.Tool.GETNAME(() => budgetConfig.VerReceita);
            config.Valor = budgetConfig.VerReceita.ToString();
            ConfiguracaoBLL.save(config, true);
        }


    }
}
