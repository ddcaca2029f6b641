/*
 * Gives 28 two-letter codes each a fixed, unique integer value. Each member also carries a
 * Description attribute holding the same two letters, so code that reads the attribute by
 * reflection gets the text form.
 */
using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// The values are neither sequential nor zero-based, so default(UF) is 0 and matches no member.
    /// Casting an arbitrary int also yields an unnamed value unless it is checked with
    /// Enum.IsDefined.
    /// </summary>
    public enum UF
    {
        [Description("AC")]
        AC = 12,
        [Description("AL")]
        AL = 27,
        [Description("AM")]
        AM = 13,
        [Description("AP")]
        AP = 16,
        [Description("BA")]
        BA = 29,
        [Description("CE")]
        CE = 23,
        [Description("DF")]
        DF = 53,
        [Description("ES")]
        ES = 32,
        [Description("GO")]
        GO = 52,
        [Description("MA")]
        MA = 21,
        [Description("MG")]
        MG = 31,
        [Description("MS")]
        MS = 50,
        [Description("MT")]
        MT = 51,
        [Description("PA")]
        PA = 15,
        [Description("PB")]
        PB = 25,
        [Description("PE")]
        PE = 26,
        [Description("PI")]
        PI = 22,
        [Description("PR")]
        PR = 41,
        [Description("RJ")]
        RJ = 33,
        [Description("RN")]
        RN = 24,
        [Description("RO")]
        RO = 11,
        [Description("RR")]
        RR = 14,
        [Description("RS")]
        RS = 43,
        [Description("SC")]
        SC = 42,
        [Description("SE")]
        SE = 28,
        [Description("SP")]
        SP = 35,
        [Description("TO")]
        TO = 17,
        [Description("EX")]
        EX = 99,
    }
}
