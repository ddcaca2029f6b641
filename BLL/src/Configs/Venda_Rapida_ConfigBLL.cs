/*
 * Loads and stores the Venda_Rapida_Config settings as name/value Configuracao rows through
 * ConfiguracaoBLL. get starts from a new Venda_Rapida_Config, lists the rows for its TELA and
 * parses each matching row's Valor text into the typed property. save turns each property back
 * into text and writes one row per setting, tagged with TELA and Login.get.Filial.Codigo. A
 * setting round-trips only when get and save use the same key for it: either a NameX property of
 * the config, or the key Tool.GETNAME yields for the property.
 */
using System.Collections.Generic;
using Entity;
using Entity.Configs;
using System;
using Util;

namespace BLL.Configs
{
    /// <summary>
    /// Holds no state: both members are static and keep nothing between calls.
    /// </summary>
    public class Venda_Rapida_ConfigBLL
    {
        /// <summary>
        /// Builds the settings object from stored rows. A setting with no row keeps the value the
        /// Venda_Rapida_Config constructor gives it, and a row whose key matches no branch below is
        /// ignored.
        /// </summary>
        public static Venda_Rapida_Config get()
        {
            Venda_Rapida_Config config = new Venda_Rapida_Config();
            // The new instance must exist first, because its TELA selects which rows are read and
            // its NameX properties supply most of the keys compared below.
            List<Configuracao> list = ConfiguracaoBLL.listByTela(config.TELA);

            // Rows are applied in list order, so when two rows share a key the later one wins. For
            // example, two rows with the NameCaixaPadrao key holding "2" and then "5" leave
            // CaixaPadrao at 5.
            foreach (Configuracao c in list)
            {
                // Keys are compared with string.Equals, which is ordinal and case-sensitive, and a
                // null Config throws. Most branches parse Valor with no guard. bool.Parse accepts
                // "True" or "false" in any case but throws FormatException on "" or "yes",
                // int.Parse throws on "" or "abc", and Guid.Parse needs a valid GUID, so one bad
                // row aborts the whole load. Only Permitir_Desconto_Item and AposEfetivar read an
                // empty Valor as false and 0, and ComportNovoItem takes the raw text.
                if (c.Config.Equals(config.NameProdSemEstoque))
                    config.ProdSemEstoque = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameProdAlteraPreco))
                    config.ProdAlteraPreco = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameCaixaPadrao))
                    config.CaixaPadrao = int.Parse(c.Valor);
                else if (c.Config.Equals(config.NameOperacaoPadrao))
                    config.OperacaoPadrao = int.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME<Guid>(x=>config.ClientePadrao)))
                    config.ClientePadrao = Guid.Parse(c.Valor);
                else if (c.Config.Equals(config.NameBancoPadrao))
                    config.BancoPadrao = int.Parse(c.Valor);
                else if (c.Config.Equals(config.NameCartaoPadrao))
                    config.CartaoPadrao = int.Parse(c.Valor);
                else if (c.Config.Equals(config.NameBalancaUtiliza))
                    config.BalancaUtiliza = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameBalancaDigitos))
                    config.BalancaDigitos = int.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME<int>(x=>config.BalancaEtiquetaTipoRetorno)))
                    config.BalancaEtiquetaTipoRetorno = int.Parse(c.Valor);
                else if (c.Config.Equals(config.NameExigeSenhaLimpar))
                    config.ExigeSenhaLimpar = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameExigeSenhaRemoverItem))
                    config.ExigeSenhaRemoverItem = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameExigeSenhaFecharTela))
                    config.ExigeSenhaFecharTela = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameUsarSenhaBarras))
                    config.UsarSenhaBarras = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameNaoImprimirNFCauto))
                    config.NaoImprimirNFCauto = bool.Parse(c.Valor);
                else if (c.Config.Equals(config.NameClienteAtraso))
                    config.ClienteAtraso = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME<bool>(x => config.PermiteCredito)))
                    config.PermiteCredito = bool.Parse(c.Valor);                
                else if (c.Config.Equals(Tool.GETNAME<bool>(x => config.TrocoEmCredito)))
                    config.TrocoEmCredito = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME<bool>(x => config.Permitir_Desconto_Item)))
                    config.Permitir_Desconto_Item = c.Valor.Length > 0 ? bool.Parse(c.Valor) : false;
                else if (c.Config.Equals(Tool.GETNAME<int>(x => config.AposEfetivar)))
                    config.AposEfetivar = c.Valor.Length > 0 ? int.Parse(c.Valor) : 0;
                else if (c.Config.Equals(Tool.GETNAME<bool>(x => config.PrintChaveAcesso)))
                    config.PrintChaveAcesso = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME<string>(x => config.ComportNovoItem)))
                    config.ComportNovoItem = c.Valor;
                else if (c.Config.Equals(Tool.GETNAME<bool>(x => config.HabilitaLabelVendedor)))
                    config.HabilitaLabelVendedor = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME<bool>(x => config.VerificarEstoque)))
                    config.VerificarEstoque = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME<bool>(x => config.ManterVendedorDoMovimento)))
                    config.ManterVendedorDoMovimento = bool.Parse(c.Valor);
            }
            // Returned even when no rows were found, in which case every property still holds its
            // constructor value.
            return config;
        }

        /// <summary>
        /// Writes each setting with its own ConfiguracaoBLL.save call, passing the same Filial, the
        /// same Tela and true as the second argument. If one call throws, the settings after it in
        /// this sequence are not written. bool values become "True" or "False", which bool.Parse in
        /// get reads back.
        /// </summary>
        public static void save(Venda_Rapida_Config obj)
        {
            // Login.get.Filial.Codigo is read again for every row, so the rows are stored under
            // whatever Filial the current Login.get reports.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameProdSemEstoque,
                Valor = obj.ProdSemEstoque.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameProdAlteraPreco,
                Valor = obj.ProdAlteraPreco.ToString()
            },true);
            // int values are written with int.ToString and read back with int.Parse: CaixaPadrao 3
            // is stored as "3" and loaded as 3.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameCaixaPadrao,
                Valor = obj.CaixaPadrao.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameOperacaoPadrao,
                Valor = obj.OperacaoPadrao.ToString()
            },true);
            // ClientePadrao is a Guid written in its default hyphenated text form, which
            // Guid.Parse in get accepts.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameClientePadrao,
                Valor = obj.ClientePadrao.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameBancoPadrao,
                Valor = obj.BancoPadrao.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameCartaoPadrao,
                Valor = obj.CartaoPadrao.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameBalancaUtiliza,
                Valor = obj.BalancaUtiliza.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameBalancaDigitos,
                Valor = obj.BalancaDigitos.ToString()
            },true);
            // This key comes from Tool.GETNAME rather than from a NameX property, which matches
            // the lookup get uses for BalancaEtiquetaTipoRetorno.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<int>(x=>obj.BalancaEtiquetaTipoRetorno),
                Valor = obj.BalancaEtiquetaTipoRetorno.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameExigeSenhaLimpar,
                Valor = obj.ExigeSenhaLimpar.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameExigeSenhaRemoverItem,
                Valor = obj.ExigeSenhaRemoverItem.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameExigeSenhaFecharTela,
                Valor = obj.ExigeSenhaFecharTela.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameUsarSenhaBarras,
                Valor = obj.UsarSenhaBarras.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameNaoImprimirNFCauto,
                Valor = obj.NaoImprimirNFCauto.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = obj.NameClienteAtraso,
                Valor = obj.ClienteAtraso.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<bool>(x => obj.PermiteCredito),
                Valor = obj.PermiteCredito.ToString()
            },true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<bool>(x => obj.TrocoEmCredito),
                Valor = obj.TrocoEmCredito.ToString()
            },true);
            // Written as "True" or "False". get also accepts an empty Valor for this key and reads
            // it as false.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<bool>(x => obj.Permitir_Desconto_Item),
                Valor = obj.Permitir_Desconto_Item.ToString()
            }, true);
            // An int such as 2 is stored as "2", and get reads an empty Valor for this key as 0.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<int>(x => obj.AposEfetivar),
                Valor = obj.AposEfetivar.ToString()
            }, true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<bool>(x => obj.PrintChaveAcesso),
                Valor = obj.PrintChaveAcesso.ToString()
            }, true);
            // ComportNovoItem is a string, so ToString returns it unchanged. It must not be null,
            // or this call throws NullReferenceException before the rows after it are written.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<string>(x => obj.ComportNovoItem),
                Valor = obj.ComportNovoItem.ToString()
            }, true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<bool>(x => obj.HabilitaLabelVendedor),
                Valor = obj.HabilitaLabelVendedor.ToString()
            }, true);
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<bool>(x => obj.VerificarEstoque),
                Valor = obj.VerificarEstoque.ToString()
            }, true);
            // Last setting written. A new property needs both a save call here and a matching
            // branch in get with the same key; otherwise it is stored but never loaded, or get
            // looks for a row that nothing writes.
            ConfiguracaoBLL.save(new Configuracao()
            {
                Filial = Login.get.Filial.Codigo,
                Tela = obj.TELA,
                Config = Tool.GETNAME<bool>(x => obj.ManterVendedorDoMovimento),
                Valor = obj.ManterVendedorDoMovimento.ToString()
            }, true);
        }
    }
}
