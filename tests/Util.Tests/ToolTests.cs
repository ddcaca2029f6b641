/*
 * Tests CPF/CNPJ check digits, e-mail validation, filling fixed-width text fields, and the date
 * range built from the default date.
 */
using System;
using Util;
using Xunit;

namespace Util.Tests
{
    public class ToolTests
    {
        /// <summary>
        /// Punctuation is ignored and the check digits decide: 11 digits for CPF, 14 for CNPJ, so
        /// 13 digits or a letter fail. isNotValidCpfCnpj is always the opposite.
        /// </summary>
        [Theory]
        [InlineData("111.444.777-35", true)]
        [InlineData("11.222.333/0001-81", true)]
        [InlineData("11.222.333/0001-80", false)]
        [InlineData("1122233300018", false)]
        [InlineData("111.444.777-3A", false)]
        [InlineData("..-/", true)]
        public void ValidatesCpfAndCnpjCheckDigits(string documento, bool valido)
        {
            Assert.Equal(valido, Tool.valCPF_CNPJ(documento));
            Assert.Equal(!valido, Tool.isNotValidCpfCnpj(documento));
        }

        [Theory]
        [InlineData("cliente@loja.com.br", false)]
        [InlineData("cliente.loja.com.br", true)]
        public void ValidatesEmail(string email, bool invalido)
        {
            Assert.Equal(invalido, Tool.isNotValidEmail(email));
        }

        [Fact]
        public void InsertsFixedWidthFields()
        {
            string linha = new string(' ', 20);

            // Positions are 1-based and inclusive: text is cut to its first 5 characters, and the
            // number 1234567 keeps its last four digits, "4567".
            linha = Tool.inserirString(linha, 1, 5, "ABCDEFG");
            linha = Tool.inserirString(linha, 6, 9, 1234567);
            // 12.5 with two decimals fills seven columns as "0001250", zero-padded with no
            // separator; the default date with the last flag set leaves four blanks.
            linha = Tool.inserirString(linha, 10, 16, 12.5m, 2);
            linha = Tool.inserirString(linha, 17, 20, Tool.getDefaultDateTime(), "ddMM", true);

            Assert.Equal("ABCDE4567" + "0001250" + "    ", linha);
            // With the extra flag the decimal keeps its separator, giving "0012.50".
            Assert.Equal("0012.50", Tool.inserirString(new string(' ', 7), 1, 7, 12.5m, 2, true));
            // A format longer than the field is cut to fit, so "ddMMyyyy" keeps only "1402".
            Assert.Equal("1402", Tool.inserirString("    ", 1, 4, new DateTime(2024, 2, 14), "ddMMyyyy"));
        }

        [Fact]
        public void DateRangeFromDefaultDateEndsToday()
        {
            // A range from the default date ends today at 23:59:59.
            var range = Tool.setDateRange(Tool.getDefaultDateTime());

            Assert.Equal(DateTime.Today, range.EndDate.Date);
            Assert.Equal(new TimeSpan(23, 59, 59), range.EndDate.TimeOfDay);
        }
    }
}
