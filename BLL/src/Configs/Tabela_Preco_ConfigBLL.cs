/*
 * Keeps two Guid settings, the default cost price table and the default average-cost table, as
 * rows of the generic Configuracao store under this entity's TELA. Each row's key is the name
 * Tool.GETNAME gives for the property. get rebuilds the object from stored rows, save writes both
 * rows for the logged-in branch, and the validators throw ExceptionFP when a value is unset.
 */
using System;
using System.Collections.Generic;
using Entity;
using DAL;
using Util;
using Util.Extensions;
using System.Linq.Expressions;
using Util.Exceptions;
using System.Data.Common;
using Entity.Configs;

namespace BLL.Configs
{
    public class Tabela_Preco_ConfigBLL
    {
        /// <summary>
        /// Starts from a new object and overwrites only properties whose name matches a stored row.
        /// Unmatched rows are ignored, and a missing row leaves the property at its initial value.
        /// </summary>
        public static Tabela_Preco_Config get()
        {
            Tabela_Preco_Config er = new Tabela_Preco_Config();
            List<Configuracao> erc = ConfiguracaoBLL.listByTela(er.TELA);
            foreach (Configuracao erc_item in erc)
            {
                if (erc_item.Config.Equals(Tool.GETNAME<Guid>(x => er.Tabela_Padrao_Custo)))
                    er.Tabela_Padrao_Custo = erc_item.Valor.toGuid();
                else if (erc_item.Config.Equals(Tool.GETNAME<Guid>(x => er.TabelaPadraoCustoMedio)))
                    er.TabelaPadraoCustoMedio = erc_item.Valor.toGuid();
            }
            return er;
        }

        /// <summary>
        /// Writes one row per property, each tagged with the current login's branch code, the Guid
        /// stored as text.
        /// </summary>
        public static void save(Tabela_Preco_Config obj)
        {
            Configuracao ec = new Configuracao();
            ec.Filial = Login.get.Filial.Codigo;
            ec.Tela = obj.TELA;
            ec.Config = Tool.GETNAME<Guid>(x => obj.Tabela_Padrao_Custo);
            ec.Valor = obj.Tabela_Padrao_Custo.ToString();
            ConfiguracaoBLL.save(ec, true);

            ec = new Configuracao();
            ec.Filial = Login.get.Filial.Codigo;
            ec.Tela = obj.TELA;
            ec.Config = Tool.GETNAME<Guid>(x => obj.TabelaPadraoCustoMedio);
            ec.Valor = obj.TabelaPadraoCustoMedio.ToString();
            ConfiguracaoBLL.save(ec, true);
        }

        public static void valConfigTabelaPadrao()
        {
            // Reloads through get() on each call, so it checks the stored value, not one held in
            // memory.
            if (get().Tabela_Padrao_Custo.isEmpty())
                throw new ExceptionFP("Tabela de preço de custo padrão da filial não foi configurada.");
        }

        public static void valConfigTabelaCustoMedioPadrao()
        {
            // Checks the value on the current login, not the TabelaPadraoCustoMedio stored by
            // save.
            if (Login.get.TabelaPrecoCustoMedioPadrao__Ide.isEmpty())
                throw new ExceptionFP("Não foi possível identificar a tabela de custo médio padrão.");
        }
    }
}
