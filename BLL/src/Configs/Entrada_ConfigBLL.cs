/*
 * Translates one screen's Entrada_Config between a typed settings object and the key/value
 * Configuracao rows kept by ConfiguracaoBLL. get starts from a newly constructed config, lists the
 * rows for its TELA and overwrites each property whose key matches, converting the stored string
 * to the property's type. save goes the other way: it builds one row per property, stamps it with
 * the logged-in branch code and TELA, and passes it to ConfiguracaoBLL.save. Both methods use the
 * key that Tool.GETNAME gives for the same property lambda, so a setting only round-trips if both
 * methods handle it with matching lambdas.
 */
using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;
namespace BLL.Configs
{
    public class Entrada_ConfigBLL
    {
        /// <summary>
        /// Any property with no stored row keeps the value set by the Entrada_Config constructor,
        /// so an empty row list returns a plain new object.
        /// </summary>
        public static Entity.Configs.Entrada_Config get()
        {
            Entity.Configs.Entrada_Config config = new Entity.Configs.Entrada_Config();
            // Rows are selected by screen only and no branch is passed here, while save stamps
            // every row it writes with the current branch.
            List<Entity.Configuracao> rs = ConfiguracaoBLL.listByTela(config.TELA);
            // Each row is tested against the keys in turn, and the first match sets its property.
            // A row with an unknown key is skipped, and when two rows share a key the later one in
            // the list wins. Tabela_Padrao_Custo goes through Guid.Parse, and
            // IgnorarDescontoCusto, AtualizarNcm and AtualizarComposicaoCusto go through
            // bool.Parse; either throws on a malformed value and aborts the whole load. The int
            // settings and the other bool settings go through the toInt and toBool extensions. A
            // row whose Config is null would throw on Equals.
            foreach (Entity.Configuracao row in rs)
                if (row.Config.Equals(Tool.GETNAME((string x) => config.Codigo_Padrao)))
                    config.Codigo_Padrao = row.Valor;
                else if (row.Config.Equals(Tool.GETNAME((Guid x) => config.Tabela_Padrao_Custo)))
                    config.Tabela_Padrao_Custo = Guid.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((string x) => config.ComportNovoItem)))
                    config.ComportNovoItem = row.Valor;
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.IgnorarDescontoCusto)))
                    config.IgnorarDescontoCusto = bool.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.PlanoContaFrete)))
                    config.PlanoContaFrete = row.Valor.toInt();
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.OperacaoPadrao)))
                    config.OperacaoPadrao = row.Valor.toInt();
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.AtualizarNcm)))
                    config.AtualizarNcm = bool.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.AtualizarComposicaoCusto)))
                    config.AtualizarComposicaoCusto = bool.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.QtdeManual)))
                    config.QtdeManual = row.Valor.toBool();
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.HabilitarClienteComissionado1)))
                    config.HabilitarClienteComissionado1 = row.Valor.toBool();
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.HabilitarClienteComissionado2)))
                    config.HabilitarClienteComissionado2 = row.Valor.toBool();
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.AdicionarDifalAntecipacaoIcmsCusto)))
                    config.AdicionarDifalAntecipacaoIcmsCusto = row.Valor.toBool();
                else if (row.Config.Equals(Tool.GETNAME((bool x) => config.DesabilitarGeracaoEtiquetaRelacionado)))
                    config.DesabilitarGeracaoEtiquetaRelacionado = row.Valor.toBool();
            return config;
        }
        /// <summary>
        /// Writes every property as its own row in a fixed order, with one ConfiguracaoBLL.save
        /// call each. No transaction is opened here, so an exception part-way through skips the
        /// remaining writes.
        /// </summary>
        public static void save(Entity.Configs.Entrada_Config obj)
        {
            Entity.Configuracao config = new Entity.Configuracao();
            // Entity.Login.get must already hold a branch, because each row is identified by that
            // branch code, the screen and the property key.
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((string x) => obj.Codigo_Padrao);
            // Codigo_Padrao is a string and ToString is called on it, so it must be non-null
            // before saving.
            config.Valor = obj.Codigo_Padrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((Guid x) => obj.Tabela_Padrao_Custo);
            // Guid.ToString writes the default hyphenated form, which Guid.Parse in get reads
            // back.
            config.Valor = obj.Tabela_Padrao_Custo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((string x) => obj.ComportNovoItem);
            config.Valor = obj.ComportNovoItem.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.IgnorarDescontoCusto);
            // bool.ToString writes True or False, which bool.Parse in get accepts.
            config.Valor = obj.IgnorarDescontoCusto.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.PlanoContaFrete);
            // Ints are written with ToString and read back in get through toInt.
            config.Valor = obj.PlanoContaFrete.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.OperacaoPadrao);
            config.Valor = obj.OperacaoPadrao.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.AtualizarNcm);
            config.Valor = obj.AtualizarNcm.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.AtualizarComposicaoCusto);
            config.Valor = obj.AtualizarComposicaoCusto.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.QtdeManual);
            config.Valor = obj.QtdeManual.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.HabilitarClienteComissionado1);
            config.Valor = obj.HabilitarClienteComissionado1.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.HabilitarClienteComissionado2);
            config.Valor = obj.HabilitarClienteComissionado2.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.AdicionarDifalAntecipacaoIcmsCusto);
            config.Valor = obj.AdicionarDifalAntecipacaoIcmsCusto.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((bool x) => obj.DesabilitarGeracaoEtiquetaRelacionado);
            config.Valor = obj.DesabilitarGeracaoEtiquetaRelacionado.ToString();
            ConfiguracaoBLL.save(config, true);
        }
    }
}
