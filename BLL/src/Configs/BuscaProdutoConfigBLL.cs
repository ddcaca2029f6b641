/*
 * Saves and loads the product search settings (filial, search field list and the
 * NaoBuscarRallenormente flag) as Configuracao entries keyed by Tool.GETNAME property names. save
 * requires a nonzero filial and writes under the object's TELA. get reads by the window name
 * passed as an enum, so it finds saved entries only when TELA matches that name.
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
    public class BuscaProdutoConfigBLL
    {
        /// <summary>
        /// Only the filial is checked: zero raises ExceptionFP before save writes anything.
        /// </summary>
        public static void isValid(BuscaProdutosConfig obj)
        {
            if (obj.Filial__Codigo.isZero()) throw new ExceptionFP("Filial é obrigatório.");
        }
        public static void save(BuscaProdutosConfig obj)
        {
            isValid(obj);
            Configuracao config = new Configuracao();
            config.Filial = obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.Filial__Codigo);
            config.Valor = obj.Filial__Codigo.ToString();
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial= obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.FieldsForSearch);
            config.Valor = obj.FieldsForSearchString;
            ConfiguracaoBLL.save(config, true);

            config = new Configuracao();
            config.Filial= obj.Filial__Codigo;
            config.Tela = obj.TELA;
            config.Config = Util.Tool.GETNAME(() => obj.NaoBuscarRallenormente);
            config.Valor = obj.NaoBuscarRallenormente.ToString();
            ConfiguracaoBLL.save(config, true);
        }
        /// <summary>
        /// Defaults to filial 1 and the PADRAO window. The enum value's ToString name is used as
        /// the screen key.
        /// </summary>
        public static BuscaProdutosConfig get(int filial = 1, Produto_Search_Config.WINDOWS_PROD_SEARCH tela = Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO)
        {
            BuscaProdutosConfig obj = new BuscaProdutosConfig();
            List<Configuracao> obj_configs = ConfiguracaoBLL.listByTelaFilialPadrao(filial, tela.ToString());
            foreach (Configuracao config in obj_configs)
            {
                if (config.Config.Equals(Tool.GETNAME(() => obj.Filial__Codigo)))
                    obj.Filial__Codigo= int.Parse(config.Valor);

                if (config.Config.Equals(Tool.GETNAME(() => obj.FieldsForSearch)))
                    obj.FieldsForSearchString = config.Valor;

                // save writes the flag with bool.ToString and it is parsed here with toBool. The
                // filial is parsed with int.Parse, which throws FormatException on non-numeric
                // text.
                if (config.Config.Equals(Tool.GETNAME(() => obj.NaoBuscarRallenormente)))
                    obj.NaoBuscarRallenormente = config.Valor.toBool();

            }
            return obj;
        }
    }
}
