/*
 * Checks DataConversion.TryConvert. Decimals are read with either separator and surrounding
 * spaces, and empty input gives null only for nullable targets. Nullable types are parsed through
 * their underlying type, types without a registered parser are refused, and enums parse after
 * Parsers.Register.
 */
using System;
using ObmeMex.Domain.Data;
using ObmeMex.Dtos.Conversion;
using Xunit;

namespace ObmeMex.Tests.CoreDomain
{
    public class DataConversionTests
    {
        [Theory]
        [InlineData("10.5")]
        [InlineData("10,5")]
        [InlineData(" 10.50 ")]
        public void DecimalsAreReadWithEitherSeparator(string text)
        {
            decimal value;
            Assert.True(text.TryConvert(out value));
            Assert.Equal(10.5m, value);
        }

        [Fact]
        public void EmptyTextIsNullForNullableTypesAndFailsForOthers()
        {
            int? port;
            int count;
            // Empty text succeeds as null for int? but fails for int, so a missing optional value
            // is not an error.
            Assert.True(DataConversion.TryConvert(string.Empty, out port));
            Assert.Null(port);
            Assert.False(DataConversion.TryConvert(string.Empty, out count));
        }

        [Fact]
        public void NullableTypesUseTheParserOfTheUnderlyingType()
        {
            decimal? size;
            int? days;
            Assert.True(DataConversion.TryConvert("8,5", out size));
            Assert.Equal(8.5m, size);
            Assert.False(DataConversion.TryConvert("семь", out days));
        }

        [Fact]
        public void ATypeWithoutAParserIsNotConverted()
        {
            Uri uri;
            // No parser is registered for Uri, so even a well-formed address returns false.
            Assert.False(DataConversion.TryConvert("http://127.0.0.1/", out uri));
        }

        [Fact]
        public void ARegisteredParserConvertsItsTypeAndAFailingOneGivesFalse()
        {
            Parsers.Register();
            SortOrder order;
            // The registered enum parser accepts the numeric text "1" as well as a name; an
            // unknown word returns false.
            Assert.True(DataConversion.TryConvert("1", out order));
            Assert.Equal(SortOrder.Descending, order);
            Assert.True(DataConversion.TryConvert("asc", out order));
            Assert.Equal(SortOrder.Ascending, order);
            Assert.False(DataConversion.TryConvert("вверх", out order));
        }
    }
}
