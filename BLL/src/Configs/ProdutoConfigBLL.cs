/*
 * Reads and writes ProdutoConfig as Configuracao rows for the config's TELA. It covers several
 * bool flags, the int TipoEan, the Produto__IndicadorEscala string and the ids of a CEST, a
 * ClasseImposto and a Unidade. Keys come from Util.Tool.GETNAME over the property expressions, and
 * values travel as text converted with the Util.Extensions helpers. Only the id of each of the
 * three related records is stored; get rebuilds the full objects after all rows are read.
 */
using System;
using Util.Extensions;

namespace BLL.Configs
{
    public class ProdutoConfigBLL
    {
        public static Entity.Configs.ProdutoConfig get()
        {
            var obj = new Entity.Configs.ProdutoConfig();
            var lstConfig = ConfiguracaoBLL.listByTela(obj.TELA);
            foreach (var c in lstConfig)
            {
                // The else-if chain applies each row to at most one property; unknown keys are
                // ignored and a repeated key leaves the last row's value. The three id keys write
                // into CEST, ClasseImposto and Unidade, which the new object must already hold.
                if (c.Config.Equals(Util.Tool.GETNAME<bool>(x => obj.BloquearCodProduto))) obj.BloquearCodProduto = c.Valor.toBool();
                else if (c.Config.Equals(Util.Tool.GETNAME<string>(x => obj.Produto__IndicadorEscala))) obj.Produto__IndicadorEscala = c.Valor;
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.CEST__Ide))) obj.CEST.Ide = c.Valor.toGuid();
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.ClasseImposto__Ide))) obj.ClasseImposto.Ide = c.Valor.toGuid();
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(x => obj.Unidade__Ide))) obj.Unidade.Ide = c.Valor.toGuid();
                else if (c.Config.Equals(Util.Tool.GETNAME<bool>(x => obj.ValidarEan))) obj.ValidarEan = c.Valor.toBool();
                else if (c.Config.Equals(Util.Tool.GETNAME<int>(x => obj.TipoEan))) obj.TipoEan = c.Valor.toInt();
                else if (c.Config.Equals(Util.Tool.GETNAME<bool>(x => obj.BloquearEan))) obj.BloquearEan = c.Valor.toBool();
                else if (c.Config.Equals(Util.Tool.GETNAME<bool>(x => obj.BloquearDuplicadoCodigoAdicional))) obj.BloquearDuplicadoCodigoAdicional = c.Valor.toBool();
                else if (c.Config.Equals(Util.Tool.GETNAME<bool>(x => obj.BloquearGeracaoCodigoAutomatico))) obj.BloquearGeracaoCodigoAutomatico = c.Valor.toBool();
            }
            // The related records are fetched only after the loop so that every id is set first,
            // and only when isNotEmpty reports an id. Otherwise the object the config was created
            // with is kept.
            if (obj.CEST.Ide.isNotEmpty()) obj.CEST = CESTBLL.get(obj.CEST.Ide, false);
            if(obj.ClasseImposto.Ide.isNotEmpty()) obj.ClasseImposto = ClasseImpostoBLL.get(obj.ClasseImposto.Ide);
            if(obj.Unidade.Ide.isNotEmpty()) obj.Unidade = UnidadeBLL.get(obj.Unidade.Ide);
            return obj;
        }

        /// <summary>
        /// Writes ten rows, each in its own ConfiguracaoBLL.save call and stamped with the Filial
        /// code from Entity.Login.get. No transaction is opened here, so this method does not undo
        /// earlier calls if a later one throws.
        /// </summary>
        public static void save(Entity.Configs.ProdutoConfig obj)
        {
            var c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<bool>(x => obj.BloquearCodProduto);
            // bool.ToString yields "True" or "False", which get later hands to toBool.
            c.Valor = obj.BloquearCodProduto.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<string>(x => obj.Produto__IndicadorEscala);
            // Produto__IndicadorEscala must not be null, since ToString is called on it.
            c.Valor = obj.Produto__IndicadorEscala.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            // The key is built from the Unidade__Ide property, but the value is taken from
            // Unidade.Ide. get uses the same key and writes back into Unidade.Ide, so the pair
            // stays consistent. The same pairing holds for ClasseImposto and CEST below.
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Unidade__Ide);
            c.Valor = obj.Unidade.Ide.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.ClasseImposto__Ide);
            c.Valor = obj.ClasseImposto.Ide.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.CEST__Ide);
            c.Valor = obj.CEST.Ide.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<bool>(x => obj.ValidarEan);
            c.Valor = obj.ValidarEan.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.TipoEan);
            c.Valor = obj.TipoEan.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<bool>(x => obj.BloquearEan);
            c.Valor = obj.BloquearEan.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<bool>(x => obj.BloquearDuplicadoCodigoAdicional);
            c.Valor = obj.BloquearDuplicadoCodigoAdicional.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<bool>(x => obj.BloquearGeracaoCodigoAutomatico);
            c.Valor = obj.BloquearGeracaoCodigoAutomatico.ToString();
            ConfiguracaoBLL.save(c, true);
        }
    }
}
