/*
 * Maps the transfer screen's four bool settings to and from ConfiguracaoBLL rows for its TELA. get
 * starts from a new Transferencia_Config and converts each matching row with toBool. save writes
 * each flag as its own row, tagged with the current branch and TELA, under the key Tool.GETNAME
 * gives for the same property lambda.
 */
using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;
namespace BLL.Configs
{
    public class Transferencia_ConfigBLL
    {
        public static Entity.Configs.Transferencia_Config get()
        {
            Entity.Configs.Transferencia_Config config = new Entity.Configs.Transferencia_Config();
            List<Entity.Configuracao> rs = ConfiguracaoBLL.listByTela(config.TELA);
            // Rows with unknown keys are skipped, and if a key repeats, the last row processed
            // wins. Properties with no row keep their constructor defaults.
            rs.ForEach(i =>
            {
                if (i.Config.Equals(Tool.GETNAME((bool x) => config.Produto_Sem_Estoque)))
                    config.Produto_Sem_Estoque = i.Valor.toBool();
                else if (i.Config.Equals(Tool.GETNAME((bool x) => config.Transferencia_Com_Preco)))
                    config.Transferencia_Com_Preco = i.Valor.toBool();
                else if (i.Config.Equals(Tool.GETNAME((bool x) => config.Mostrar_Tabela_Custo)))
                    config.Mostrar_Tabela_Custo = i.Valor.toBool();
                else if (i.Config.Equals(Tool.GETNAME((bool x) => config.QtdeManual)))
                    config.QtdeManual = i.Valor.toBool();
            });
            return config;
        }
        /// <summary>
        /// Makes four separate ConfiguracaoBLL.save calls with no transaction opened here, so a
        /// failure skips the remaining writes. Values are written with bool.ToString as True or
        /// False.
        /// </summary>
        public static void save(Entity.Configs.Transferencia_Config obj)
        {
            Entity.Configuracao config = new Entity.Configuracao();
            // Requires a logged-in user with a branch, since the branch code is read for every
            // row.
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.Produto_Sem_Estoque);
            config.Valor = obj.Produto_Sem_Estoque.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.Transferencia_Com_Preco);
            config.Valor = obj.Transferencia_Com_Preco.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.Mostrar_Tabela_Custo);
            config.Valor = obj.Mostrar_Tabela_Custo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.QtdeManual);
            config.Valor = obj.QtdeManual.ToString();
            ConfiguracaoBLL.save(config, true);
        }
    }
}
