using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Util.Collections.Currencies
{
    /// <summary>
    /// The ISO 4217 codes of the currencies the machine's cultures know (BRL, EUR, USD...), sorted,
    /// for the currency combos.
    /// </summary>
    public static class Currency
    {
        public static List<string> AllCurrencies => CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                                                                .Select(c => new RegionInfo(c.Name).ISOCurrencySymbol)
                                                                .Where(code => !string.IsNullOrEmpty(code))
                                                                .Distinct()
                                                                .OrderBy(code => code)
                                                                .ToList();
    }
}
