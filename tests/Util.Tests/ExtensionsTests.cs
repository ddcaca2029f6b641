/*
 * Tests the Util extensions: rounding modes, interest and discount math, amounts in words, date
 * period bounds, ranges, enum flags and the from/to pair collection with its text form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Util.Collections;
using Util.Constants;
using Util.Enumerators;
using Util.Extensions;
using Xunit;

namespace Util.Tests
{
    public class DecimalExtensionsTests
    {
        /// <summary>
        /// Attributes cannot hold decimals, so values are passed as double and cast. Abnt rounds
        /// 1.235 up and 1.225 down according to whether the digit kept is odd or even; ParaCima
        /// raises 1.231 to 1.24 and truncation keeps 1.23 from 1.239.
        /// </summary>
        [Theory]
        [InlineData(1.235, TipoArredondamento.Padrao, 1.24)]
        [InlineData(1.231, TipoArredondamento.ParaCima, 1.24)]
        [InlineData(1.239, TipoArredondamento.ParaBaixoOuTruncar, 1.23)]
        [InlineData(1.235, TipoArredondamento.Abnt, 1.24)]
        [InlineData(1.225, TipoArredondamento.Abnt, 1.22)]
        public void RoundsByMode(double valor, TipoArredondamento tipo, double esperado)
        {
            Assert.Equal((decimal)esperado, ((decimal)valor).getRound(2, tipo));
        }

        [Fact]
        public void AppliesInterestAndDiscount()
        {
            // Simple: 100 × (1 + 0.1 × 3) = 130; compound: 100 × 1.1³ = 133.1.
            Assert.Equal(130m, 100m.applyJurosSimples(10, 3));
            Assert.Equal(133.1m, 100m.applyJurosComposto(10, 3));
            // Amortization totals three equal payments of 100 × 0.1 / (1 − 1.1⁻³) ≈ 40.21, that is
            // 120.63; a zero rate returns the value unchanged.
            Assert.Equal(120.63m, 100m.applyJurosCompostoAmortizacao(10, 3));
            Assert.Equal(100m, 100m.applyJurosCompostoAmortizacao(0, 3));
            // 99.99 less 10% is 89.991, rounded to 89.99; adding 10% to 100 gives 110.
            Assert.Equal(89.99m, 99.99m.applyDescontoPerc(10));
            Assert.Equal(110m, 100m.calcSomaPercFinal(10));
            // A zero starting value gives 0% rather than a division by zero; 100 to 150 is a 50%
            // rise.
            Assert.Equal(0m, 0m.calcPercBetweenValues(50));
            Assert.Equal(50m, 100m.calcPercBetweenValues(150));
        }

        /// <summary>
        /// Exact millions take "de reais", a million plus a remainder joins them with "e", and a
        /// lone cent is singular.
        /// </summary>
        [Theory]
        [InlineData(0, "zero reais")]
        [InlineData(0.01, "um centavo")]
        [InlineData(100, "cem reais")]
        [InlineData(1234.56, "mil duzentos e trinta e quatro reais e cinquenta e seis centavos")]
        [InlineData(2000100, "dois milhões e cem reais")]
        [InlineData(1000000, "um milhão de reais")]
        public void WritesAmountInWords(double valor, string extenso)
        {
            Assert.Equal(extenso, ((decimal)valor).toExtenso());
        }
    }

    public class DateTimeExtensionTests
    {
        [Fact]
        public void ComputesPeriodBounds()
        {
            // 14 February 2024 is a Wednesday in a leap year.
            var quarta = new DateTime(2024, 2, 14, 15, 30, 0);

            Assert.Equal(new DateTime(2024, 2, 12), quarta.startOfWeek(DayOfWeek.Monday));
            // A week starting on Sunday ends on Saturday the 17th at 23:59:59.
            Assert.Equal(new DateTime(2024, 2, 17, 23, 59, 59), quarta.endOfWeek(DayOfWeek.Sunday));
            // The end of the month is the 29th at midnight, with no time part, unlike endOfWeek
            // and endOfDay.
            Assert.Equal(new DateTime(2024, 2, 29), quarta.endOfMonth());
            Assert.Equal(new DateTime(2024, 2, 14, 23, 59, 59), quarta.endOfDay());
            // Months are counted by calendar month, January 2023 to March 2024 being 14, not by
            // elapsed days.
            Assert.Equal(14, new DateTime(2024, 3, 1).totalMonths(new DateTime(2023, 1, 31)));
            // Monday the 12th to Sunday the 18th counts the five weekdays.
            Assert.Equal(5, new DateTime(2024, 2, 12).calcWorkDay(new DateTime(2024, 2, 18)));
        }

        [Fact]
        public void RandomNumberOfAWholeSecondDate()
        {
            // The result depends only on the date, so a fixed date always gives the same number.
            Assert.Equal(2, new DateTime(2024, 1, 1, 10, 0, 0).generateRandomNumber());
        }

        [Fact]
        public void RangeBoundsAreExclusive()
        {
            // Both bounds are excluded, so only dates strictly between them are in range.
            var range = new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));

            Assert.True(new DateTime(2024, 1, 15).isInRange(range));
            Assert.False(new DateTime(2024, 1, 1).isInRange(range));
            Assert.False(new DateTime(2024, 1, 31).isInRange(range));
        }

        [Fact]
        public void InvalidRangesThrowTheirMessages()
        {
            // isValid throws a plain Exception whose message is a constant, checking the start
            // date first, then the end date, then their order.
            Assert.Equal(DateRangeConstant.START_DATE_INVALIDA, Assert.Throws<Exception>(() => new DateRange().isValid()).Message);
            Assert.Equal(DateRangeConstant.END_DATE_INVALIDA, Assert.Throws<Exception>(() => new DateRange(DateTime.Today, default(DateTime)).isValid()).Message);
            Assert.Equal(DateRangeConstant.START_UPPER_END_DATE, Assert.Throws<Exception>(() => new DateRange(DateTime.Today, DateTime.Today.AddDays(-1)).isValid()).Message);
            Assert.Equal(IntRangeConstant.START_UPPER_END_INT, Assert.Throws<Exception>(() => new IntRange(5, 1).isValid()).Message);
        }
    }

    public class EnumExtensionTests
    {
        [Fact]
        public void CombinedFlagsGiveTheirNumber()
        {
            // toInt also works on combined flag values: ReadOnly (1) | Hidden (2) is 3.
            Assert.Equal(3, (System.IO.FileAttributes.ReadOnly | System.IO.FileAttributes.Hidden).toInt());
        }
    }

    public class FromToCollectionTests
    {
        [Fact]
        public void ConfigRoundTripsThroughText()
        {
            // A pair with an empty To survives the round trip through text, and empty text reads
            // back as an empty list.
            var lista = new ObservableCollection<FromToCollection> { new FromToCollection("5102", "5405"), new FromToCollection("060", string.Empty) };

            string texto = lista.fromObservableCollectionToString();
            var lida = FromToCollection.fromStringToObservableCollection(texto);

            Assert.Equal(2, lida.Count);
            Assert.Equal("5405", lida.getToValueFromList("5102"));
            Assert.Equal(string.Empty, lida.getToValueFromList("060"));
            Assert.Empty(FromToCollection.fromStringToObservableCollection(string.Empty));
        }

        [Fact]
        public void FindsAndUpdatesPairs()
        {
            // The list may hold two pairs with the same From, and the update below changes the To
            // of all of them.
            var lista = new ObservableCollection<FromToCollection> { new FromToCollection("1", "A"), new FromToCollection("1", "B") };

            Assert.True(lista.checkIfFromValueAlreadyExistsOnList(new FromToCollection("1", "Z")));
            // The To check looks at the To value, and "Z" is not in the list.
            Assert.False(lista.checkIfToValueAlreadyExistsOnList(new FromToCollection("9", "Z")));

            lista.updateExistingToValueOnList(new FromToCollection("1", "C"));

            Assert.All(lista, i => Assert.Equal("C", i.To));
        }

        [Fact]
        public void ConvertsObjectsByProperty()
        {
            var lista = new List<DateRange> { new DateRange(new DateTime(2024, 1, 1), new DateTime(2024, 1, 2)) };

            // The named property's value becomes From through its ToString, so the text follows
            // the current culture.
            var fromTo = lista.convertObjectToFromToCollection("StartDate");

            Assert.Equal(new DateTime(2024, 1, 1).ToString(), fromTo[0].From);
        }
    }
}
