/*
 * Gives the same 28 codes as UF a distinct power of two each, so several can be combined into one
 * int with bitwise OR and tested with AND. The numbers differ from UF, so converting between the
 * two enums has to go by name or Description rather than by cast.
 */
using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Example: AC | CE is 1 | 32 = 33, and (33 &amp; (int)CE) != 0 shows CE is in the set. A plain
    /// cast from UF breaks this: UF.AC is 12, which read here is 4 | 8, that is AM and AP.
    /// </summary>
    public enum UfForBitwise
    {
        [Description("AC")]
        AC = 1,              //00000001
        [Description("AL")]
        AL = 2,              //00000010
        [Description("AM")]
        AM = 4,              //00000100
        [Description("AP")]
        AP = 8,              //00001000
        [Description("BA")]
        BA = 16,             //00010000
        [Description("CE")]
        CE = 32,             //00100000
        [Description("DF")]
        DF = 64,             //01000000
        [Description("ES")]
        ES = 128,            //10000000
        /// <summary>
        /// From here the binary comments switch from one byte to four bytes.
        /// </summary>
        [Description("GO")]
        GO = 256,               //00000000 00000000 00000001 00000000
        [Description("MA")]
        MA = 512,               //00000000 00000000 00000010 00000000
        [Description("MG")]
        MG = 1024,              //00000000 00000000 00000100 00000000
        [Description("MS")]
        MS = 4096,              //00000000 00000000 00010000 00000000
        [Description("MT")]
        MT = 8192,              //00000000 00000000 00100000 00000000
        [Description("PA")]
        PA = 16384,             //00000000 00000000 01000000 00000000
        [Description("PB")]
        PB = 32768,             //00000000 00000000 10000000 00000000
        [Description("PE")]
        PE = 65536,             //00000000 00000001 00000000 00000000
        [Description("PI")]
        PI = 131072,            //00000000 00000010 00000000 00000000
        [Description("PR")]
        PR = 262144,            //00000000 00000100 00000000 00000000
        [Description("RJ")]
        RJ = 524288,            //00000000 00001000 00000000 00000000
        [Description("RN")]
        RN = 1048576,           //00000000 00010000 00000000 00000000
        [Description("RO")]
        RO = 2097152,           //00000000 00100000 00000000 00000000
        [Description("RR")]
        RR = 4194304,           //00000000 01000000 00000000 00000000
        [Description("RS")]
        RS = 8388608,           //00000000 10000000 00000000 00000000
        [Description("SC")]
        SC = 16777216,          //00000001 00000000 00000000 00000000
        [Description("SE")]
        SE = 33554432,          //00000010 00000000 00000000 00000000
        [Description("SP")]
        SP = 67108864,          //00000100 00000000 00000000 00000000
        [Description("TO")]
        TO = 134217728,         //00001000 00000000 00000000 00000000
        /// <summary>
        /// EX is bit 28, so every member, and the OR of all of them, stays within a positive int.
        /// </summary>
        [Description("EX")]
        EX = 268435456          //00010000 00000000 00000000 00000000
    }
}
