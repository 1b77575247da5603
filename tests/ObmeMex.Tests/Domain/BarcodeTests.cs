/*
 * Checks the domain's barcode rules. It covers weight barcodes read through templates with a
 * two-digit prefix, supplier templates with weight or piece fields, and price tickets that carry a
 * code, a date and a price. It also covers the settings-string form of template lists and the
 * manual-input check driven by AllowIncomeManualInputBarcode.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using Xunit;

namespace ObmeMex.Tests.CoreDomain
{
    public class BarcodeTests
    {
        [Fact]
        public void AWeightBarcodeGivesItsCodeAndWeightByTheTemplate()
        {
            var five = new BarcodeTemplate(5, "22");
            var six = new BarcodeTemplate(6, "27");
            string code;
            decimal weight;

            // With code length 5 and prefix "22", "2212345012347" splits into prefix 22, code
            // 12345, the weight digits 01234 read as grams (1.234) and a final check digit.
            Assert.True(five.TryMatch("2212345012347", out code, out weight));
            Assert.Equal("12345", code);
            Assert.Equal(1.234m, weight);
            Assert.True(six.TryMatch("2712345600507", out code, out weight));
            Assert.Equal("123456", code);
            Assert.Equal(0.05m, weight);
        }

        [Theory]
        [InlineData("2312345012347")]
        [InlineData("221234501234")]
        [InlineData("22123450123A7")]
        public void OtherBarcodesDoNotMatch(string barcode)
        {
            string code;
            decimal weight;
            Assert.False(new BarcodeTemplate(5, "22").TryMatch(barcode, out code, out weight));
        }

        [Theory]
        [InlineData(5, "2")]
        [InlineData(5, "2x")]
        [InlineData(5, "123")]
        [InlineData(7, "22")]
        public void ATemplateNeedsATwoDigitPrefixAndACodeOfFiveOrSix(int codeLength, string prefix)
        {
            Assert.ThrowsAny<Exception>(() => new BarcodeTemplate(codeLength, prefix));
        }

        [Fact]
        public void TheTemplateListGoesToTheSettingsStringAndBack()
        {
            var templates = new List<BarcodeTemplate> { new BarcodeTemplate(5, "22"), new BarcodeTemplate(6, "10") };
            var back = new List<BarcodeTemplate>();
            // AsString and FromString must round-trip in order. "22-5" lacks the prefix:length
            // form used in settings, so it must raise FormatException.
            back.FromString(templates.AsString());

            Assert.Equal(new[] { 22, 10 }, back.ConvertAll(t => t.Prefix));
            Assert.Equal(new[] { 5, 6 }, back.ConvertAll(t => t.CodeLength));
            Assert.Throws<FormatException>(() => new List<BarcodeTemplate>().FromString("22-5"));
        }

        [Fact]
        public void SupplierTemplatesReadWeightInGramsOrPieces()
        {
            SupplierBarcodeTemplate weight, pieces, none;
            // As the assertions below show, W marks weight digits, Q marks quantity digits, and ?
            // or X mark any digit. A template with neither W nor Q is rejected.
            Assert.True(SupplierBarcodeTemplate.TryCreate(new AssortmentBarcodeTemplate { AssortmentId = 7, Template = "4601WWWWWX" }, out weight));
            Assert.True(SupplierBarcodeTemplate.TryCreate(new AssortmentBarcodeTemplate { AssortmentId = 8, Template = "99??QQ" }, out pieces));
            Assert.False(SupplierBarcodeTemplate.TryCreate(new AssortmentBarcodeTemplate { AssortmentId = 9, Template = "4601XXXX" }, out none));

            decimal qty;
            // "4601012509" matches the literal 4601, takes 01250 as grams to give 1.25 and ignores
            // the last digit. Changing the prefix to 4602 breaks the match.
            Assert.True(weight.TryMatch("4601012509", out qty));
            Assert.Equal(1.25m, qty);
            Assert.True(weight.IsWeight);
            Assert.False(weight.TryMatch("4602012509", out qty));
            // "997312" keeps 99, skips 73 and reads 12 as a piece count.
            Assert.True(pieces.TryMatch("997312", out qty));
            Assert.Equal(12m, qty);
            Assert.False(pieces.IsWeight);
        }

        [Fact]
        public void APriceTicketBarcodeGivesCodePrintDateAndPrice()
        {
            TicketBarcodeData ticket;
            // With ticket prefix 7, the text reads as "07", then code 123456, then date 240315 as
            // year-month-day, then price 12990 in hundredths, giving 129.90. Prefix 08 fails, and
            // "241331" fails because month 13 is not a valid date.
            Assert.True(TicketBarcodeData.TryParse("0712345624031512990", 7, out ticket));
            Assert.Equal(123456, ticket.Code);
            Assert.Equal(new DateTime(2024, 3, 15), ticket.PrintDate);
            Assert.Equal(129.90m, ticket.Price);
            Assert.False(TicketBarcodeData.TryParse("0812345624031512990", 7, out ticket));
            Assert.False(TicketBarcodeData.TryParse("0712345624133112990", 7, out ticket));
        }

        [Fact]
        public void ABarcodeTypedSlowlyIsRefusedOnlyWhenManualInputIsOff()
        {
            var repository = new SettingsXmlRepository();
            repository.SetSetting(SettingName.AllowIncomeManualInputBarcode, "False");
            var settings = new SettingsFactory(repository, new Version(1, 0), ".", ScreenResolution.Resolution240).Create();
            var found = new SpravBarcodeData("4600000000017", 1m, 3);
            var localCode = new ExtCodeBarcodeData("123", 1m, "123");

            // With manual input off, a reference-book barcode passes with a second argument of 0
            // and is refused with 3000. A code found only by external code stays allowed, and so
            // does the outgo check.
            Assert.False(settings.IsDisallowedIncomeManualBarcode(found, 0));
            Assert.True(settings.IsDisallowedIncomeManualBarcode(found, 3000));
            Assert.False(settings.IsDisallowedIncomeManualBarcode(localCode, 3000));
            Assert.False(settings.IsDisallowedOutgoManualBarcode(found, 3000));
            Assert.True(localCode.IsOnlyExtCodeData());
            Assert.False(new WeightBarcodeData("2212345012347", 1m, "12345", 1.234m).IsOnlyExtCodeData());
        }
    }
}
