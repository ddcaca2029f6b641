/*
 * Persists and reloads a product import layout: a branch code plus thirty column values, Coluna0
 * through Coluna29, each stored as its own Configuracao row under the object's TELA. save takes
 * the branch from the object rather than from the logged-in user, and stores the branch code as a
 * setting of its own. It then writes one row per column, keyed by the matching getNomeColuna
 * method. get requests the screen's rows for a branch and copies each matching value onto a fresh
 * ProdutoImportConfig. Column keys come from getNomeColunaN rather than Tool.GETNAME, so those
 * methods decide whether a saved row is found again.
 */
using Entity;
using Entity.Configs;
using System.Collections.Generic;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    public class ProdutoImportConfigBLL
    {
        /// <summary>
        /// Every row written here uses obj.CodigoFilial as its branch, whoever is logged in, and no
        /// validation runs before the writes.
        /// </summary>
        public static void save(ProdutoImportConfig obj)
        {
            Configuracao c = new Configuracao();
            c.Filial = obj.CodigoFilial;
            c.Tela = obj.TELA;
            // The branch code is also stored as its int text. CodigoFilial 3 is written as a row
            // with Filial 3 and Valor 3, which get reads back through toInt.
            c.Config = Tool.GETNAME((int x) => obj.CodigoFilial);
            c.Valor = obj.CodigoFilial.ToString();
            ConfiguracaoBLL.save(c, true);

            // Each column row pairs the key from getNomeColunaN with the column's ToString text.
            // If a column holds a null reference, its ToString call throws and the saves after it
            // do not run, while rows already written are not undone here.
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna0(), Valor = obj.Coluna0.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna1(), Valor = obj.Coluna1.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna2(), Valor = obj.Coluna2.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna3(), Valor = obj.Coluna3.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna4(), Valor = obj.Coluna4.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna5(), Valor = obj.Coluna5.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna6(), Valor = obj.Coluna6.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna7(), Valor = obj.Coluna7.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna8(), Valor = obj.Coluna8.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna9(), Valor = obj.Coluna9.ToString() }, true);
            // This line holds two saves, for Coluna10 and Coluna11, so each of the thirty columns
            // still gets one row.
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna10(), Valor = obj.Coluna10.ToString() }, true); ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna11(), Valor = obj.Coluna11.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna12(), Valor = obj.Coluna12.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna13(), Valor = obj.Coluna13.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna14(), Valor = obj.Coluna14.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna15(), Valor = obj.Coluna15.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna16(), Valor = obj.Coluna16.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna17(), Valor = obj.Coluna17.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna18(), Valor = obj.Coluna18.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna19(), Valor = obj.Coluna19.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna20(), Valor = obj.Coluna20.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna21(), Valor = obj.Coluna21.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna22(), Valor = obj.Coluna22.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna23(), Valor = obj.Coluna23.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna24(), Valor = obj.Coluna24.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna25(), Valor = obj.Coluna25.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna26(), Valor = obj.Coluna26.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna27(), Valor = obj.Coluna27.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna28(), Valor = obj.Coluna28.ToString() }, true);
            ConfiguracaoBLL.save(new Configuracao() { Filial = obj.CodigoFilial, Tela = obj.TELA, Config = obj.getNomeColuna29(), Valor = obj.Coluna29.ToString() }, true);
        }
        /// <summary>
        /// Rebuilds the layout for one branch. filial defaults to 0 when omitted, and that value
        /// goes unchanged to listByTelaFilialPadrao with the screen's TELA. Properties with no
        /// matching row keep their constructor defaults.
        /// </summary>
        public static ProdutoImportConfig get(int filial = 0)
        {
            ProdutoImportConfig db = new ProdutoImportConfig();

            List<Configuracao> Config = ConfiguracaoBLL.listByTelaFilialPadrao(filial, db.TELA);

            foreach (Configuracao c in Config)
            {
                // CodigoFilial is restored from its own row through toInt, so the object reports
                // the branch stored in that row, not the filial argument itself. Without such a
                // row it keeps the constructor default.
                if (c.Config.Equals(Tool.GETNAME((int i) => db.CodigoFilial))) db.CodigoFilial = c.Valor.toInt();

                // Column names are computed on the fresh db instance, while save computed them on
                // the saved object, so getNomeColunaN must return the same key on both for a row
                // to be found. Each row is checked against all thirty names with independent if
                // statements, so a key equal to several generated names fills every one of those
                // columns. Values are copied as stored text with no conversion.
                if (c.Config.Equals(db.getNomeColuna0())) db.Coluna0= c.Valor;
                if (c.Config.Equals(db.getNomeColuna1())) db.Coluna1 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna2())) db.Coluna2 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna3())) db.Coluna3 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna4())) db.Coluna4 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna5())) db.Coluna5 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna6())) db.Coluna6 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna7())) db.Coluna7 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna8())) db.Coluna8 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna9())) db.Coluna9 = c.Valor;
                // Coluna10 and Coluna11 share this line, as on the save side.
                if (c.Config.Equals(db.getNomeColuna10())) db.Coluna10 = c.Valor; if (c.Config.Equals(db.getNomeColuna11())) db.Coluna11 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna12())) db.Coluna12 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna13())) db.Coluna13 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna14())) db.Coluna14 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna15())) db.Coluna15 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna16())) db.Coluna16 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna17())) db.Coluna17 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna18())) db.Coluna18 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna19())) db.Coluna19 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna20())) db.Coluna20 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna21())) db.Coluna21 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna22())) db.Coluna22 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna23())) db.Coluna23 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna24())) db.Coluna24 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna25())) db.Coluna25 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna26())) db.Coluna26 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna27())) db.Coluna27 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna28())) db.Coluna28 = c.Valor;
                if (c.Config.Equals(db.getNomeColuna29())) db.Coluna29 = c.Valor;
            }

            // When a key occurs more than once, each column holds the text of its last matching
            // row in list order.
            return db;
        }
    }
}
