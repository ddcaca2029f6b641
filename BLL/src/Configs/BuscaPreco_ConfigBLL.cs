/*
 * Persists and restores the price lookup settings as one Configuracao entry per field, under the
 * screen name in BuscaPreco_Config.TELA and the object's own filial. Each key comes from
 * Tool.GETNAME on the property, so the name save writes is the one get compares against. save
 * writes the ten entries one after another. get lists the entries for a filial and screen,
 * converts each value back to its field's type, and then loads the price table for the resulting
 * id.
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
    public class BuscaPreco_ConfigBLL
    {
        /// <summary>
        /// No validation runs before writing. Every field is turned into text with ToString, so a
        /// null field throws NullReferenceException at its own step, after the earlier entries have
        /// already been passed to ConfiguracaoBLL.save.
        /// </summary>
        public static void save(BuscaPreco_Config obj)
        {
            Configuracao config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Filial__Codigo);
            config.Valor = obj.Filial__Codigo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.IP_Servidor);
            // The server address and the mask are stored as the text they hold.
            config.Valor = obj.IP_Servidor.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Mascara_Rede);
            config.Valor = obj.Mascara_Rede.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Mensagem1);
            config.Valor = obj.Mensagem1.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Mensagem2);
            config.Valor = obj.Mensagem2.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Mensagem3);
            config.Valor = obj.Mensagem3.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Mensagem4);
            config.Valor = obj.Mensagem4.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Mensagem5);
            config.Valor = obj.Mensagem5.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            // Tempo_Espera and Modo_Abertura are stored as integer text (for example, 30 becomes
            // "30") and come back through int.Parse in get.
            config.Config = Util.Tool.GETNAME(() => obj.Tempo_Espera);
            config.Valor = obj.Tempo_Espera.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Modo_Abertura);
            config.Valor = obj.Modo_Abertura.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            // The price table id is stored as Guid text and read back with Guid.Parse.
            config.Config = Util.Tool.GETNAME(() => obj.Tabela_Preco__Ide);
            config.Valor = obj.Tabela_Preco__Ide.ToString();
            ConfiguracaoBLL.save(config, true);
        }
        /// <summary>
        /// filial defaults to 1. Each key is tested against every field with separate if
        /// statements, and a key that matches no field is ignored.
        /// </summary>
        public static BuscaPreco_Config get(int filial = 1)
        {
            BuscaPreco_Config obj = new BuscaPreco_Config();
            List<Configuracao> obj_configs = ConfiguracaoBLL.listByTelaFilialPadrao(filial, obj.TELA);
            foreach (Configuracao config in obj_configs)
            {
                if (config.Config.Equals(Tool.GETNAME(() => obj.Filial__Codigo)))
                    obj.Filial__Codigo = int.Parse(config.Valor);

                if (config.Config.Equals(Tool.GETNAME(() => obj.IP_Servidor)))
                    obj.IP_Servidor = config.Valor;

                if (config.Config.Equals(Tool.GETNAME(() => obj.Mascara_Rede)))
                    obj.Mascara_Rede = config.Valor;

                if (config.Config.Equals(Tool.GETNAME(() => obj.Mensagem1)))
                    obj.Mensagem1 = config.Valor;

                if (config.Config.Equals(Tool.GETNAME(() => obj.Mensagem2)))
                    obj.Mensagem2 = config.Valor;

                if (config.Config.Equals(Tool.GETNAME(() => obj.Mensagem3)))
                    obj.Mensagem3 = config.Valor;

                if (config.Config.Equals(Tool.GETNAME(() => obj.Mensagem4)))
                    obj.Mensagem4 = config.Valor;

                if (config.Config.Equals(Tool.GETNAME(() => obj.Mensagem5)))
                    obj.Mensagem5 = config.Valor; 
                
                // Malformed stored text for the integer or Guid fields makes int.Parse or
                // Guid.Parse throw FormatException, and get then returns nothing.
                if (config.Config.Equals(Tool.GETNAME(() => obj.Tempo_Espera)))
                    obj.Tempo_Espera = int.Parse(config.Valor);

                if (config.Config.Equals(Tool.GETNAME(() => obj.Modo_Abertura)))
                    obj.Modo_Abertura = int.Parse(config.Valor);

                if (config.Config.Equals(Tool.GETNAME(() => obj.Tabela_Preco__Ide)))
                    obj.Tabela_Preco__Ide = Guid.Parse(config.Valor);
            }
            // The price table is loaded even when no id entry was found, using whatever id the new
            // object started with. The string fields likewise keep their initial values when they
            // have no entry.
            obj.Tabela_Preco = TabelaPrecoBLL.get(obj.Tabela_Preco__Ide);
            return obj;
        }
    }
}
