/*
 * Stores up to ten configurable OS fields, each as three Configuracao rows (name, required flag,
 * type) under the MovimentoOsConfig screen. Each key joins the field number with the property
 * name, so all fields share one screen. get builds a MovimentoOsConfig by calling getCampo once
 * per CAMPOS value, and each call lists the screen's rows again.
 */
using DALCore.Databases;
using Entity;
using System;
using Util.Extensions;

namespace BLL.Configs
{
    public class DadosOSConfigBLL
    {
        /// <summary>
        /// Used only to read TELA; nothing here changes it.
        /// </summary>
        private static MovimentoOsConfig config = new MovimentoOsConfig();

        /// <summary>
        /// campo is not range-checked, so any int gets its own key prefix. Rows are saved without
        /// setting Filial, while getCampo reads branch 0.
        /// </summary>
        public static void saveCampo(CampoConfigOs obj, int campo)
        {
            Configuracao conf = new Configuracao();
            conf.Tela = config.TELA;
            // For campo 3 the key is "Campo3." followed by the GETNAME result for CampoNome.
            conf.Config = String.Format("Campo{0}.{1}", campo, Util.Tool.GETNAME <CampoConfigOs>(x => obj.CampoNome));
            conf.Valor = obj.CampoNome;
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Tela = config.TELA;
            conf.Config = String.Format("Campo{0}.{1}", campo, Util.Tool.GETNAME <CampoConfigOs>(x => obj.CampoObrigatorio));
            conf.Valor = obj.CampoObrigatorio.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Tela = config.TELA;
            conf.Config = String.Format("Campo{0}.{1}", campo, Util.Tool.GETNAME <CampoConfigOs>(x => obj.Tipo));
            conf.Valor = obj.Tipo;
            ConfiguracaoBLL.save(conf, true);
        }

        public static CampoConfigOs getCampo(int campo)
        {
            CampoConfigOs retorno = new CampoConfigOs();

            var itens = ConfiguracaoBLL.listByTelaFilialPadrao(0, config.TELA);

            // Because of the else-if chain, each row sets at most one property. If several rows
            // share a key, the last one listed wins. A key with no row leaves the CampoConfigOs
            // default.
            foreach (var item in itens)
            {
                if (item.Config.Equals(String.Format("Campo{0}.{1}", campo, Util.Tool.GETNAME <CampoConfigOs>(x => retorno.CampoNome))))
                    retorno.CampoNome = item.Valor.ToString();
                else if (item.Config.Equals(String.Format("Campo{0}.{1}", campo, Util.Tool.GETNAME <CampoConfigOs>(x => retorno.CampoObrigatorio))))
                    retorno.CampoObrigatorio = item.Valor.toBool();
                else if (item.Config.Equals(String.Format("Campo{0}.{1}", campo, Util.Tool.GETNAME <CampoConfigOs>(x => retorno.Tipo))))
                    retorno.Tipo = item.Valor.ToString();
            }

            return retorno;
        }

        public static MovimentoOsConfig get()
        {
            MovimentoOsConfig retorno = new MovimentoOsConfig();

            retorno.Campo1 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO1.toInt());
            retorno.Campo2 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO2.toInt());
            retorno.Campo3 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO3.toInt());
            retorno.Campo4 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO4.toInt());
            retorno.Campo5 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO5.toInt());
            retorno.Campo6 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO6.toInt());
            retorno.Campo7 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO7.toInt());
            retorno.Campo8 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO8.toInt());
            retorno.Campo9 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO9.toInt());
            retorno.Campo10 = getCampo(MovimentoOsConfig.CAMPOS.CAMPO10.toInt());

            return retorno;
        }
    }
}
