/*
 * Holds one operation's tax settings within a tax class. The settings cover ICMS and ICMS ST,
 * PIS/COFINS, IPI, FCP and ISS rates, base-composition flags and CST codes, and each record links
 * to its parent through ClasseImposto__Ide. The constructor fills every setting with a default.
 * The static CST tables and list builders sort tax situation codes into groups, and the instance
 * helpers test the record's own codes against those groups. Child rows in Ufs carry a Status that
 * UfsOnlyAtivo, getUfsFormat and the filters read. Operacao and Cfop must stay non-null, because
 * the __Codigo properties reach into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using static Util.Enumerators.Registro;

namespace Entity
{
    [Serializable()]
    public class ClasseImpostoOperacao
    {
        public System.Guid Ide { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Key of the owning tax class. The constructor sets it to Guid.Empty, and it stays that
        /// way until a caller assigns it.
        /// </summary>
        public System.Guid ClasseImposto__Ide { get; set; }

        public Operacao Operacao { get; set; }
        /// <summary>
        /// Both reads and writes pass straight through to Operacao.Codigo, so Operacao must be
        /// non-null in either direction. Cfop__Codigo works the same way on Cfop.
        /// </summary>
        public int Operacao__Codigo { get { return Operacao.Codigo; } set { Operacao.Codigo = value; } }
        public Cfop Cfop { get; set; }
        public int Cfop__Codigo { get { return Cfop.Codigo; } set { Cfop.Codigo = value; } }
        public string IcmsCst { get; set; }
        public decimal IcmsPerc { get; set; }
        public decimal IcmsPercSt { get; set; }
        public decimal IcmsBcstMva { get; set; }
        public decimal PercCredIcms { get; set; }

        public string PisCofinsTipo { get; set; }
        public decimal PisPerc { get; set; }
        public decimal PisPercSt { get; set; }
        public decimal CofinsPerc { get; set; }
        public decimal CofinsPercSt { get; set; }

        public string IpiCst { get; set; }
        public decimal IpiPerc { get; set; }

        public decimal FcpPerc { get; set; }
        public decimal FcpPercSt { get; set; }
        public decimal FcpPercStRet { get; set; }

        public int CodEnq { get; set; }

        public decimal IcmsPercStRet { get; set; }

        public int TipoBC { get; set; }
        public int TipoBcSt { get; set; }

        public decimal IcmsPercRedBc { get; set; }
        public decimal IcmsPercRedBcSt { get; set; }

        public decimal IcmsPercDeson { get; set; }
        public int MotivoDesonerado { get; set; }

        public decimal IcmsPercDiferido { get; set; }

        public decimal IcmsBcMva { get; set; }

        public decimal IcmsPercStRetUfDest { get; set; }

        public string DctfNatRecPIS { get; set; }
        public string DctfNatRecCofins { get; set; }

        public bool BcIcmsSomaFrete { get; set; }
        public bool BcIcmsSomaIpi { get; set; }

        public bool BcIcmsStSomaFrete { get; set; }
        public bool BcIcmsStSomaIpi { get; set; }

        public bool BcIpiSomaFrete { get; set; }

        public bool IcmsStSomaTotal { get; set; }

        public bool DiminuirIcmsDesonerado { get; set; }

        public decimal IcmsEfetivoRedBc { get; set; }

        public decimal IcmsEfetivoPerc { get; set; }

        public bool ImpostoIntegraBc { get; set; }

        public bool BcIcmsSomaDespesasAcessorias { get; set; }

        public bool BcIcmsStSomaDespesasAcessorias { get; set; }

        public bool FcpStCalculoDifBase { get; set; }

        public int IssCst { get; set; }
        public int IssExigibilidade { get; set; }
        public bool IssRetido { get; set; }
        public decimal IssAliquota { get; set; }
        public string IssProcessoSuspensao { get; set; }
        public int IssCodigoDeducao { get; set; }
        public string IssDeducao { get; set; }
        public decimal IssPis { get; set; }
        public decimal IssCofins { get; set; }
        public decimal IssInss { get; set; }
        public decimal IssIr { get; set; }
        public decimal IssCsll { get; set; }
        public decimal IssCpp { get; set; }
        public decimal IssOutras { get; set; }
        public bool CalculoAutomaticoIssPerc { get; set; }

        public System.DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Holds every row, including those whose Status marks them deleted. Callers that want only
        /// live rows go through UfsOnlyAtivo.
        /// </summary>
        public List<ClasseImpostoOperacaoUf> Ufs { get; set; }

        /// <summary>
        /// Gives each field a concrete default, so no string or list starts out null and the
        /// enum-backed ints hold valid members.
        /// </summary>
        public ClasseImpostoOperacao()
        {
            this.Ide = System.Guid.Empty;
            this.Id = 0;
            this.ClasseImposto__Ide = System.Guid.Empty;
            this.Operacao = new Operacao();
            this.Cfop = new Cfop();
            this.IcmsCst = string.Empty;

            this.PisCofinsTipo = string.Empty;

            this.PercCredIcms = 0;
            // This goes through the Cfop__Codigo setter and writes into the Cfop created earlier
            // in this constructor. It would dereference null if it ran before that assignment.
            this.Cfop__Codigo = 0;
            this.IpiCst = string.Empty;

            this.IpiPerc = 0;
            this.FcpPerc = 0;
            this.FcpPercSt = 0;

            this.FcpPercStRet = 0;
            this.CodEnq = 0;
            this.IcmsPercStRet = 0.00M;
            this.IcmsPercStRetUfDest = 0.00M;

            // Both base-calculation modalities start as Mva, stored as ints through the toInt
            // extension.
            this.TipoBC = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ModalidadeBcIcms.Mva.toInt();
            this.TipoBcSt = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ModalidadeBcIcmsSt.Mva.toInt();
            this.IcmsPercRedBc = 0.00M;
            this.IcmsPercRedBcSt = 0.00M;

            this.IcmsPercDeson = 0.00M;
            this.MotivoDesonerado = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.MotivoDesoneracao.Outros.toInt();

            this.IcmsPercDiferido = 0.00M;

            this.IcmsBcMva = 0.00M;

            this.DctfNatRecPIS = string.Empty;
            this.DctfNatRecCofins = string.Empty;

            this.BcIcmsSomaFrete = false;
            this.BcIcmsSomaIpi = false;

            this.BcIcmsStSomaFrete = false;
            this.BcIcmsStSomaIpi = false;

            this.BcIpiSomaFrete = false;

            this.IcmsStSomaTotal = false;

            // This is the only flag here that defaults to true.
            this.DiminuirIcmsDesonerado = true;

            this.IcmsEfetivoRedBc = 0.00M;

            this.IcmsEfetivoPerc = 0.00M;

            this.ImpostoIntegraBc = false;

            this.BcIcmsSomaDespesasAcessorias = false;
            this.BcIcmsStSomaDespesasAcessorias = false;

            this.FcpStCalculoDifBase = false;

            this.Ufs = new List<ClasseImpostoOperacaoUf>();

            this.IssCst = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.TipoCstIss.TributavelDentroMunicipio.toInt();
            this.IssExigibilidade = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.ExigibilidadeIss.Exigivel.toInt();
            this.IssRetido  = false;  
            // The chained assignment sets all eight ISS amounts to zero at once.
            this.IssAliquota = this.IssPis = this.IssCofins = this.IssInss = this.IssIr = this.IssCsll = this.IssCpp = this.IssOutras = 0.00M;
            this.IssProcessoSuspensao = string.Empty;
            this.IssCodigoDeducao = Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators.CodigoDeducaoIss.SemDeducoes.toInt();
            this.IssDeducao = string.Empty;

            this.CalculoAutomaticoIssPerc = false;

            this.DataAlteracao = Util.Tool.getDefaultDateTime();
            // New records start as Novo, with DataAlteracao taken from Util.Tool's default date.
            this.Status = Util.Enumerators.Registro.Status.Novo.toInt();
        }    

        /// <summary>
        /// Returns a new list holding only the rows whose Status passes isNotApagado. Changes to
        /// that list do not touch Ufs.
        /// </summary>
        public List<ClasseImpostoOperacaoUf> UfsOnlyAtivo()
        {
            return Ufs.Where(i => i.Status.isNotApagado()).ToList();
        }

        /// <summary>
        /// Uses exact string equality, so "0" does not match "00" and null returns false.
        /// </summary>
        public static bool isCstIpiTributado(string cstIpi)
        {
            return new string[] { "00", "49", "50", "99" }.Any(i => i.Equals(cstIpi));
        }

        /// <summary>
        /// A code in neither this list nor the taxed list, such as "" or "60", makes both IPI
        /// checks return false.
        /// </summary>
        public static bool isCstIpiNaoTributado(string cstIpi)
        {
            return new string[] { "01", "02", "03", "04", "05", "51", "52", "53", "54", "55" }.Any(i => i.Equals(cstIpi));
        }

        /// <summary>
        /// Builds a new list on each call, so a caller may change it without affecting others.
        /// </summary>
        public static List<string> cstPisCofinsSt()
        {
            return new List<string>() { "05" };
        }

        /// <summary>
        /// The constructor does not set Base, so it stays 0 until a caller assigns it.
        /// getBaseIcmsSt reads it.
        /// </summary>
        public decimal Base { get; set; }
        public decimal AliquotaIssPercAutomatico { get; set; }

        /// <summary>
        /// Groups PIS/COFINS CST codes for the instance checks below. isPisCofinsCstTributavel
        /// accepts codes from this array and from cstPISCOFINSOUTROS.
        /// </summary>
        public static string[] cstPISCOFINSTrib = { "01", "02" };
        public static string[] cstPISCOFINSQtde = { "03" };
        public static string[] cstPISCOFINSNT = { "04", "05", "06", "07", "08", "09" };
        public static string[] cstPISCOFINSOUTROS = { "40", "49", "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66", "67", "70", "71", "72", "73", "74", "75", "98", "99" };
        /// <summary>
        /// The _Sat arrays group the same codes differently: "05" sits with the rate-based codes,
        /// while "49" and "99" each get their own array.
        /// </summary>
        public static string[] cstPISCOFINS_Aliq_Sat = { "01", "02", "05" };
        public static string[] cstPISCOFINS_Qtde_Sat = { "03" };
        public static string[] cstPISCOFINS_NT_Sat = { "04", "06", "07", "08", "09" };
        public static string[] cstPISCOFINS_SN_Sat = { "49" };
        public static string[] cstPISCOFINS_ST_Sat = { "40", "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66", "67", "70", "71", "72", "73", "74", "75", "98" };
        public static string[] cstPISCOFINS_Outros_Sat = { "99" };

        /// <summary>
        /// For example, PisCofinsTipo "50" returns true through cstPISCOFINSOUTROS, and "04"
        /// returns false.
        /// </summary>
        public bool isPisCofinsCstTributavel()
        {
            return cstPISCOFINSTrib.Contains(this.PisCofinsTipo) ||
            cstPISCOFINSOUTROS.Contains(this.PisCofinsTipo);
        }

        /// <summary>
        /// Only "05" counts here.
        /// </summary>
        public bool isPisCofinsCstSt()
        {
            return cstPisCofinsSt().Contains(this.PisCofinsTipo);
        }

        /// <summary>
        /// True when the code is "05" or is in either list checked by isPisCofinsCstTributavel.
        /// </summary>
        public bool isPisCofinsCstTributavelOuSt()
        {
            return isPisCofinsCstSt() ||
            isPisCofinsCstTributavel();
        }

        public decimal getBaseIcmsSt()
        {
            // Returns Base only when IcmsCst is exactly "500". With Base 120.00 and IcmsCst "500"
            // the result is 120.00, and any other CST gives 0.00.
            return this.IcmsCst.Equals("500") ? Base : 0.00M;
        }

        public string getIssCstOrEmpty
        {
            get
            {
                // An IssCst of 0 gives "", and 14 gives "14".
                return this.IssCst.isZero() ? string.Empty : this.IssCst.ToString();
            }
        }

        /// <summary>
        /// Switches on the decimal text of the int, so leading zeros cannot appear and 0 matches
        /// the "0" case. For example, 500 gives 2, 41 gives 4 and 103 gives 3. Any code not listed
        /// falls to the default and gives 1.
        /// </summary>
        public static int getTributacaoForConversor(int csosn)
        {
            switch (csosn.ToString())
            {
                case "0":
                case "20":
                case "90":
                case "101":
                case "102":
                case "900":
                    return 1;
                case "40":
                case "50":
                case "51":
                case "103":
                case "300":
                    return 3;
                case "10":
                case "30":
                case "60":
                case "70":
                case "201":
                case "202":
                case "203":
                case "500":
                    return 2;
                case "41":
                case "400":
                    return 4;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Compares IcmsCst as stored. "00" is not a case, so it reaches the default and yields
        /// "T", the same as "0". "60" yields "F", and "41" yields "N".
        /// </summary>
        public string getSituacaoTributariaCupom()
        {
            switch (this.IcmsCst)
            {
                case "0":
                case "10":
                case "20":
                case "70":
                case "90":
                case "101":
                case "102":
                case "201":
                case "202":
                case "900":
                    return "T";
                case "30":
                case "40":
                case "50":
                case "51":
                case "103":
                case "203":
                case "300":
                    return "I";
                case "60":
                case "500":
                    return "F";
                case "41":
                case "400":
                    return "N";
                default:
                    return "T";
            }
        }

        /// <summary>
        /// Each CST list method builds a fresh list on each call. Calculation code tests a CST's
        /// membership in a list to decide whether that tax part is computed.
        /// </summary>
        public static List<string> cstIcmsNormalCalculaImposto()
        {
            return new List<string>() { "00" , "10", "20", "51", "70", "90", "201", "202", "203", "900" };
        }
        
        public static List<string> cstIcmsDiferidoCalculaImposto()
        {
            return new List<string>() { "51" };
        }
        
        public static List<string> cstIcmsDesoneradoCalculaImposto()
        {
            return new List<string>() { "20", "30", "40", "41", "50", "70", "90" };
        }
        
        public static List<string> cstIcmsStCalculaImposto()
        {
            return new List<string>() { "10", "30", "70", "90", "201", "201", "202", "203", "900" };
        }
        
        public static List<string> cstIcmsStRetidoAnteriormenteCalculaImposto()
        {
            return new List<string>() { "60", "500" };
        }
        
        public static List<string> cstIcmsEfetivoCalculaImposto()
        {
            return new List<string>() { "60", "500" };
        }
        
        public static List<string> cstFundoCombatePobrezaCalculaImposto()
        {
            return new List<string>() { "00", "10", "20", "30", "51", "60", "70", "90", "201", "202", "203", "500", "900" };
        }        

        public static List<string> cstCreditoIcmsCalculaImposto()
        {
            return new List<string>() { "101", "201", "900" };
        }

        /// <summary>
        /// IPI is computed only when all three hold: the operation's CalculaIPI flag is set, IpiCst
        /// is not empty, and ClasseImposto.isNotIpiNt accepts the code.
        /// </summary>
        internal bool isCalcularIpi()
        {
            return this.Operacao.CalculaIPI && this.IpiCst.isNotEmpty() && ClasseImposto.isNotIpiNt(this.IpiCst);
        }

        public string getUfsFormat {
            get
            {
                
                // Calls UfsOnlyAtivo up to three times. A count of 28 or more gives "Todas UFs"
                // and exactly 27 gives "Demais UFs". Below that, the live UF codes are joined with
                // commas, so "SP" and "RJ" give "SP,RJ".
                var retorno = UfsOnlyAtivo().Count >= 27 ? UfsOnlyAtivo().Count >= 28 ? "Todas UFs" :"Demais UFs" : string.Join(",", UfsOnlyAtivo().Select(i => i.Uf));

                return retorno;
            }
        }

        public bool filterForEditForm(string filtro)
        {
            // The filter is uppercased and split on single spaces, and every piece must occur in
            // the uppercased text made of operation code, operation name and all UF codes, deleted
            // rows included. For example, "sp 5102" matches "5102 VENDA SP,RJ". Double spaces
            // produce empty pieces, which always match.
            if (filtro.isNotEmpty())
            {
                return
                filtro.ToUpper().Split(' ').ToList().All(
                $"{Operacao.Codigo} {Operacao.Nome} {string.Join(",", Ufs.Select(i => i.Uf))}"
                .ToUpper().Contains
                );
            }
            else
                return true;
        }
    }
}
