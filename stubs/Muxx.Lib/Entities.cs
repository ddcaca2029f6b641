// Stand-in for the PayGo TEF library's field records (not served by any registry): a field sent (Param) and a field received (Info).
using Muxx.Lib.ValueObjects.Enums;

namespace Muxx.Lib.Entities
{
    /// <summary>A field sent to the library; Obrigatorio is false for the optional ones.</summary>
    public class Param
    {
        public Param() { }

        public Param(PWINFO pwInfo, string value, bool obrigatorio)
        {
            PwInfo = pwInfo;
            Value = value;
            Obrigatorio = obrigatorio;
        }

        public PWINFO PwInfo { get; set; }
        public string Value { get; set; }
        public bool Obrigatorio { get; set; }

        public override string ToString() => $"{PwInfo}: {Value}";
    }

    /// <summary>A field returned by the library.</summary>
    public class Info
    {
        public PWINFO PwInfo { get; set; }
        public string Value { get; set; }

        /// <summary>The value as shown to the operator: line breaks turned into spaces and trimmed.</summary>
        public string ValueFormatado => (Value ?? string.Empty).Replace("\r", " ").Replace("\n", " ").Trim();

        public override string ToString() => $"{PwInfo}: {ValueFormatado}";
    }
}
