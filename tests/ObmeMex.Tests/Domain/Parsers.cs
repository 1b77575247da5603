/*
 * Registers with DataConversion the parsers that the settings and conversion tests rely on:
 * case-insensitive enum parsing for five enum types, the barcode-template list, TimeSpan and
 * ScannerDefinition. Each parser has the TryParse shape and returns false with a default value
 * instead of throwing. Tests call Register from constructors and test bodies, so it can run more
 * than once in a process.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos.Conversion;

namespace ObmeMex.Tests.CoreDomain
{
    /// <summary>The parsers the tests need, registered as Program.AddParsers registers them.</summary>
    internal static class Parsers
    {
        public static void Register()
        {
            DataConversion.AddParser(new TryParseMethod<SettingsObject.DefaultQtyMode>(GetEnumValue));
            DataConversion.AddParser(new TryParseMethod<SettingsObject.OnOffmodes>(GetEnumValue));
            DataConversion.AddParser(new TryParseMethod<SettingsObject.PriceDisplayModesWithEdit>(GetEnumValue));
            DataConversion.AddParser(new TryParseMethod<IncomeItemsShowMode>(GetEnumValue));
            DataConversion.AddParser(new TryParseMethod<SortOrder>(GetEnumValue));
            DataConversion.AddParser(new TryParseMethod<List<BarcodeTemplate>>((string input, out List<BarcodeTemplate> value) =>
            {
                // Null or empty input is refused rather than turned into an empty list.
                if (string.IsNullOrEmpty(input))
                {
                    value = null;
                    return false;
                }
                try
                {
                    var data = new List<BarcodeTemplate>();
                    data.FromString(input);
                    value = data;
                    return true;
                }
                catch
                {
                    // Any exception from FromString, such as FormatException, becomes a failed
                    // parse.
                    value = null;
                    return false;
                }
            }));
            DataConversion.AddParser(new TryParseMethod<TimeSpan>((string input, out TimeSpan value) =>
            {
                try
                {
                    // TimeSpan.Parse throws on null or badly formed text; the catch turns that
                    // into false with a zero span.
                    value = TimeSpan.Parse(input);
                    return true;
                }
                catch
                {
                    value = TimeSpan.FromSeconds(0);
                    return false;
                }
            }));
            DataConversion.AddParser(new TryParseMethod<ScannerDefinition>(ScannerDefinition.TryParse));
        }

        private static bool GetEnumValue<T>(string input, out T value)
        {
            try
            {
                // Enum.Parse with ignoreCase accepts names in any letter case and also numeric
                // strings. That is how the settings test maps "1" and "3" to enum members.
                value = (T)Enum.Parse(typeof(T), input, true);
                return true;
            }
            catch
            {
                value = default(T);
                return false;
            }
        }
    }
}
