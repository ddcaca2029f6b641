/*
 * Keeps one member per Brazilian state abbreviation, 27 in all, with that state's Sintegra lookup
 * address stored as the Description attribute text. Code reads the address by looking up the
 * attribute on the member, so changing a state's address means editing only its attribute.
 */
using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Values are neither sequential nor in alphabetical order and leave gaps. A cast from an int
    /// not listed here yields an unnamed value with no Description rather than an error.
    /// </summary>
    public enum SintegraUrl {
        /// <summary>
        /// No two members share a value, so each numeric value maps back to exactly one state and
        /// one address.
        /// </summary>
        [Description("http://sefaznet.ac.gov.br/sefazonline/servlet/hpfsincon")]
        AC = 12,
        [Description("http://www.sefaz.al.gov.br/asp/sintegra/sintegra.asp?estado=AL")]
        AL = 27,
        [Description("http://www.sefaz.am.gov.br/sintegra/sintegra0.asp")]
        AM = 13,
        [Description("http://www.sefaz.ap.gov.br/sate/seg/SEGf_AcessarFuncao.jsp?cdFuncao=CAD_011")]
        AP = 16,
        [Description("http://www.sefaz.ba.gov.br/Sintegra/sintegra.asp?estado=BA")]
        BA = 29,
        [Description("https://servicos.sefaz.ce.gov.br/internet/Sintegra/Sintegra.Asp?estado=CE")]
        CE = 23,
        [Description("http://www.fazenda.df.gov.br/area.cfm?id_area=110")]
        DF = 53,
        [Description("http://www.sintegra.es.gov.br/")]
        ES = 32,
        [Description("http://appasp.sefaz.go.gov.br/Sintegra/Consulta/default.asp?")]
        GO = 52,
        [Description("http://aplicacoes.ma.gov.br/sintegra/jsp/consultaSintegra/consultaSintegraFiltro.jsf")]
        MA = 21,
        [Description("http://consultasintegra.fazenda.mg.gov.br/")]
        MG = 31,
        [Description("http://www1.sefaz.ms.gov.br/Cadastro/sintegra/cadastromsCCI.asp")]
        MS = 50,
        [Description("https://www.sefaz.mt.gov.br/cadastro/emissaocartao/emissaocartaocontribuinteacessodireto")]
        MT = 51,
        [Description("http://app.sefa.pa.gov.br/Sintegra/")]
        PA = 15,
        [Description("https://www4.receita.pb.gov.br/sintegra")]
        PB = 25,
        [Description("http://www.sintegra.sefaz.pe.gov.br/")]
        PE = 26,
        [Description("http://web.sintegra.sefaz.pi.gov.br/")]
        PI = 22,
        [Description("http://www.sintegra.fazenda.pr.gov.br/sintegra/")]
        PR = 41,
        [Description("http://www4.fazenda.rj.gov.br/sincad-web/index.jsf")]
        RJ = 33,
        [Description("http://www.set.rn.gov.br/uvt/consultacontribuinte.aspx")]
        RN = 24,
        [Description("http://www.sefin.ro.gov.br/sint_consul.asp")]
        RO = 11,
        [Description("https://portalapp.sefaz.rr.gov.br/siate/servlet/wp_siate_consultasintegra")]
        RR = 14,
        [Description("https://www.sefaz.rs.gov.br/consultas/contribuinte")]
        RS = 43,
        [Description("http://sistemas3.sef.sc.gov.br/sintegra/consulta_empresa_pesquisa.aspx")]
        SC = 42,
        [Description("http://www.sefaz.se.gov.br/sintegra")]
        SE = 28,
        [Description("https://www.cadesp.fazenda.sp.gov.br/Pages/Cadastro/Consultas/ConsultaPublica/ConsultaPublica.aspx")]
        SP = 35,
        [Description("http://sintegra.sefaz.to.gov.br/")]
        TO = 17
    }
}
