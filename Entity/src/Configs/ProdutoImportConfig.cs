
/*
 * Holds one branch's choice of field for each of thirty columns of a product import. A new
 * instance starts with branch 0 and every column as an empty string, so an unchosen column reads
 * as empty rather than null. The getNomeColunaN methods return the property names through nameof,
 * so code that stores or looks up a column setting by name keeps matching the property it belongs
 * to.
 */
namespace Entity.Configs
{
    public class ProdutoImportConfig
    {
        // No update script or query names this screen's settings, so the name is new.
        public string TELA = "IMPORTAR_PRODUTO";

        /// <summary>
        /// Field chosen for each column of the imported text file, per branch. The properties are
        /// named as the import grid names its columns (coluna0 to coluna29), which is how the
        /// import screen finds them; the getNomeColuna methods give the setting key of each.
        /// </summary>
        public int CodigoFilial { get; set; }
        /// <summary>
        /// The thirty properties cover column indexes 0 through 29; a file with more columns has no
        /// property for the extra ones.
        /// </summary>
        public string Coluna0 { get; set; }
        public string Coluna1 { get; set; }
        public string Coluna2 { get; set; }
        public string Coluna3 { get; set; }
        public string Coluna4 { get; set; }
        public string Coluna5 { get; set; }
        public string Coluna6 { get; set; }
        public string Coluna7 { get; set; }
        public string Coluna8 { get; set; }
        public string Coluna9 { get; set; }
        public string Coluna10 { get; set; }
        public string Coluna11 { get; set; }
        public string Coluna12 { get; set; }
        public string Coluna13 { get; set; }
        public string Coluna14 { get; set; }
        public string Coluna15 { get; set; }
        public string Coluna16 { get; set; }
        public string Coluna17 { get; set; }
        public string Coluna18 { get; set; }
        public string Coluna19 { get; set; }
        public string Coluna20 { get; set; }
        public string Coluna21 { get; set; }
        public string Coluna22 { get; set; }
        public string Coluna23 { get; set; }
        public string Coluna24 { get; set; }
        public string Coluna25 { get; set; }
        public string Coluna26 { get; set; }
        public string Coluna27 { get; set; }
        public string Coluna28 { get; set; }
        public string Coluna29 { get; set; }

        public ProdutoImportConfig()
        {
            // CodigoFilial starts at 0, the int default, until a caller sets the branch.
            this.CodigoFilial = 0;
            // Every column starts as empty rather than null, so callers can compare or trim a
            // column value without a null check.
            this.Coluna0 = string.Empty;
            this.Coluna1 = string.Empty;
            this.Coluna2 = string.Empty;
            this.Coluna3 = string.Empty;
            this.Coluna4 = string.Empty;
            this.Coluna5 = string.Empty;
            this.Coluna6 = string.Empty;
            this.Coluna7 = string.Empty;
            this.Coluna8 = string.Empty;
            this.Coluna9 = string.Empty;
            this.Coluna10 = string.Empty;
            this.Coluna11 = string.Empty;
            this.Coluna12 = string.Empty;
            this.Coluna13 = string.Empty;
            this.Coluna14 = string.Empty;
            this.Coluna15 = string.Empty;
            this.Coluna16 = string.Empty;
            this.Coluna17 = string.Empty;
            this.Coluna18 = string.Empty;
            this.Coluna19 = string.Empty;
            this.Coluna20 = string.Empty;
            this.Coluna21 = string.Empty;
            this.Coluna22 = string.Empty;
            this.Coluna23 = string.Empty;
            this.Coluna24 = string.Empty;
            this.Coluna25 = string.Empty;
            this.Coluna26 = string.Empty;
            this.Coluna27 = string.Empty;
            this.Coluna28 = string.Empty;
            this.Coluna29 = string.Empty;
        }

        /// <summary>
        /// Each getter returns the literal property name, e.g. getNomeColuna0 returns "Coluna0" and
        /// getNomeColuna29 returns "Coluna29". nameof is resolved at compile time, so renaming a
        /// property also changes the returned key, and settings saved under the old name would no
        /// longer match.
        /// </summary>
        public string getNomeColuna0() => nameof(Coluna0);
        public string getNomeColuna1() => nameof(Coluna1);
        public string getNomeColuna2() => nameof(Coluna2);
        public string getNomeColuna3() => nameof(Coluna3);
        public string getNomeColuna4() => nameof(Coluna4);
        public string getNomeColuna5() => nameof(Coluna5);
        public string getNomeColuna6() => nameof(Coluna6);
        public string getNomeColuna7() => nameof(Coluna7);
        public string getNomeColuna8() => nameof(Coluna8);
        public string getNomeColuna9() => nameof(Coluna9);
        public string getNomeColuna10() => nameof(Coluna10);
        public string getNomeColuna11() => nameof(Coluna11);
        public string getNomeColuna12() => nameof(Coluna12);
        public string getNomeColuna13() => nameof(Coluna13);
        public string getNomeColuna14() => nameof(Coluna14);
        public string getNomeColuna15() => nameof(Coluna15);
        public string getNomeColuna16() => nameof(Coluna16);
        public string getNomeColuna17() => nameof(Coluna17);
        public string getNomeColuna18() => nameof(Coluna18);
        public string getNomeColuna19() => nameof(Coluna19);
        public string getNomeColuna20() => nameof(Coluna20);
        public string getNomeColuna21() => nameof(Coluna21);
        public string getNomeColuna22() => nameof(Coluna22);
        public string getNomeColuna23() => nameof(Coluna23);
        public string getNomeColuna24() => nameof(Coluna24);
        public string getNomeColuna25() => nameof(Coluna25);
        public string getNomeColuna26() => nameof(Coluna26);
        public string getNomeColuna27() => nameof(Coluna27);
        public string getNomeColuna28() => nameof(Coluna28);
        public string getNomeColuna29() => nameof(Coluna29);
    }
}
