/*
 * Maps the mailing-label settings object Etiqueta_MalaDireta_Config to and from ConfiguracaoBLL
 * key/value rows for its TELA. get builds a default object, lists the screen's rows and parses
 * each matching row into an int or float property. save writes every property back as a separate
 * row tagged with the current branch and TELA. Both methods take their keys from Tool.GETNAME on
 * the same property lambdas, so renaming or retyping a property has to be done in both to keep
 * stored values readable.
 */
using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;
namespace BLL.Configs
{
    public class Etiqueta_MalaDireta_ConfigBLL
    {
        /// <summary>
        /// Properties without a stored row keep the values given by the constructor.
        /// </summary>
        public static Entity.Configs.Etiqueta_MalaDireta_Config get()
        {
            Entity.Configs.Etiqueta_MalaDireta_Config config = new Entity.Configs.Etiqueta_MalaDireta_Config();
            // Rows are fetched by screen only; no branch is passed here.
            List<Entity.Configuracao> rs = ConfiguracaoBLL.listByTela(config.TELA);
            // The first key that matches sets its property and the rest of the chain is skipped.
            // Unknown keys are ignored, and for duplicate keys the later row wins. The seven int
            // settings use int.Parse and the five float settings use float.Parse, so a malformed
            // or empty value throws and no config is returned. Both parse with the current
            // culture: a SizeNome of 8.5 saved under a culture that writes 8,5 does not read back
            // as 8.5 under a culture that uses a decimal point.
            foreach (Entity.Configuracao row in rs)
                if (row.Config.Equals(Tool.GETNAME((int x) => config.Margem_Superior)))
                    config.Margem_Superior = int.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.Margem_Esquerda)))
                    config.Margem_Esquerda = int.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.Horizonttal_Pitch)))
                    config.Horizonttal_Pitch = int.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.Vertical_Pitch)))
                    config.Vertical_Pitch = int.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.Altura)))
                    config.Altura = int.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.Largura)))
                    config.Largura = int.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((float x) => config.SizeNome)))
                    config.SizeNome = float.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((float x) => config.SizeCodigo)))
                    config.SizeCodigo = float.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((float x) => config.SizePreco)))
                    config.SizePreco = float.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((float x) => config.AlturaBarCode)))
                    config.AlturaBarCode = float.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((float x) => config.ModuleBarCode)))
                    config.ModuleBarCode = float.Parse(row.Valor);
                else if (row.Config.Equals(Tool.GETNAME((int x) => config.TipoPapel)))
                    config.TipoPapel = int.Parse(row.Valor);
            return config;
        }
        /// <summary>
        /// Writes all twelve settings in a fixed order, each with its own ConfiguracaoBLL.save
        /// call. No transaction is opened here, so an exception from one call skips the later
        /// writes.
        /// </summary>
        public static void save(Entity.Configs.Etiqueta_MalaDireta_Config obj)
        {
            Entity.Configuracao config = new Entity.Configuracao();
            // The row's branch comes from the logged-in user, so Entity.Login.get must be
            // populated before save is called.
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.Margem_Superior);
            config.Valor = obj.Margem_Superior.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.Margem_Esquerda);
            config.Valor = obj.Margem_Esquerda.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.Horizonttal_Pitch);
            config.Valor = obj.Horizonttal_Pitch.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.Vertical_Pitch);
            config.Valor = obj.Vertical_Pitch.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.Altura);
            config.Valor = obj.Altura.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.Largura);
            config.Valor = obj.Largura.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((float x) => obj.SizeNome);
            // float.ToString uses the current culture, so the text only matches float.Parse in get
            // when the culture is the same at both times.
            config.Valor = obj.SizeNome.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((float x) => obj.SizeCodigo);
            config.Valor = obj.SizeCodigo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((float x) => obj.SizePreco);
            config.Valor = obj.SizePreco.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((float x) => obj.AlturaBarCode);
            config.Valor = obj.AlturaBarCode.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((float x) => obj.ModuleBarCode);
            config.Valor = obj.ModuleBarCode.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Entity.Configuracao();
            config.Filial = Entity.Login.get.Filial.Codigo;
            config.Tela = obj.TELA;
            config.Config = Tool.GETNAME((int x) => obj.TipoPapel);
            config.Valor = obj.TipoPapel.ToString();
            ConfiguracaoBLL.save(config, true);
        }
    }
}
