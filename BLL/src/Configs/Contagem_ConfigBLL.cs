/*
 * Keeps two text values for the count screen, the last save path and the last effectivation, per
 * logged-in branch. Each getter builds a throwaway Contagem_Config only to get its TELA and the
 * property key, then asks ConfiguracaoBLL.getValor for that branch, key and screen.
 * saveConfiguracoes writes both values as separate Configuracao rows.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System;

namespace BLL.Configs
{
    public class Contagem_ConfigBLL
    {
        public static String getUltimoCaminho()
        {
            Contagem_Config config = new Contagem_Config();
            var value = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Util.Tool.GETNAME <Contagem_Config>(x => config.UltimoCaminhoSalvo), config.TELA);
            return value;
        }

        public static String getUltimaEfetivacao()
        {
            Contagem_Config config = new Contagem_Config();
            return ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Util.Tool.GETNAME <Contagem_Config>(x => config.UltimaEfetivacao), config.TELA);
        }
        
        public static void saveConfiguracoes(Contagem_Config obj)
        {
            Configuracao conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<Contagem_Config>(x => obj.UltimoCaminhoSalvo);
            conf.Valor = obj.UltimoCaminhoSalvo;
            ConfiguracaoBLL.save(conf, true);

            // The second row gets its own Configuracao, and neither save runs in a transaction, so
            // the first value stays stored even if the second save throws.
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<Contagem_Config>(x => obj.UltimaEfetivacao);
            conf.Valor = obj.UltimaEfetivacao;
            ConfiguracaoBLL.save(conf, true);
        }
    }
}
