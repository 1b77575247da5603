using System;
using System.Collections.Generic;
using System.Globalization;

namespace ObmeMex.Dtos.Conversion
{
    /// <summary>
    /// Преобразование строк в значения через зарегистрированные разборщики.
    /// Для строк, логических и числовых типов (int, long, decimal, float) и их Nullable-вариантов разборщики встроены;
    /// прочие типы (перечисления настроек и т.п.) регистрируются через <see cref="AddParser{T}"/>.
    /// </summary>
    public static class DataConversion
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<Type, Delegate> Parsers = new Dictionary<Type, Delegate>();

        static DataConversion()
        {
            Register<string>((string s, out string v) => { v = s; return true; });
            Register<bool>(bool.TryParse);
            Register<int>((string s, out int v) => int.TryParse(Trim(s), NumberStyles.Integer, CultureInfo.InvariantCulture, out v));
            Register<long>((string s, out long v) => long.TryParse(Trim(s), NumberStyles.Integer, CultureInfo.InvariantCulture, out v));
            Register<decimal>((string s, out decimal v) => decimal.TryParse(Number(s), NumberStyles.Number, CultureInfo.InvariantCulture, out v));
            Register<float>((string s, out float v) => float.TryParse(Number(s), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out v));
        }

        private static void Register<T>(TryParseMethod<T> parser)
        {
            Parsers[typeof(T)] = parser;
        }

        private static string Trim(string s)
        {
            return s == null ? null : s.Trim();
        }

        /// <summary>Число пишут и с запятой, и с точкой: разбирается с точкой.</summary>
        private static string Number(string s)
        {
            return s == null ? null : s.Trim().Replace(" ", string.Empty).Replace("\u00A0", string.Empty).Replace(',', '.');
        }

        /// <summary>
        /// Регистрирует (или заменяет) разборщик для типа T.
        /// </summary>
        public static void AddParser<T>(TryParseMethod<T> parser)
        {
            if (parser == null) throw new ArgumentNullException("parser");
            lock (Sync)
            {
                Parsers[typeof(T)] = parser;
            }
        }

        /// <summary>
        /// Преобразует строку в значение типа T (вызывается и как расширение строки). Для Nullable-типов пустая строка даёт null и истину.
        /// </summary>
        public static bool TryConvert<T>(this string input, out T value)
        {
            Delegate parser;
            lock (Sync)
            {
                Parsers.TryGetValue(typeof(T), out parser);
            }
            if (parser != null)
            {
                try
                {
                    return ((TryParseMethod<T>)parser)(input, out value);
                }
                catch (Exception)
                {
                    value = default(T);
                    return false;
                }
            }

            var underlying = Nullable.GetUnderlyingType(typeof(T));
            if (underlying != null)
            {
                value = default(T);
                if (string.IsNullOrEmpty(input) || input.Trim().Length == 0)
                    return true;
                object inner;
                if (!TryConvert(underlying, input, out inner))
                    return false;
                value = (T)inner;
                return true;
            }

            value = default(T);
            return false;
        }

        /// <summary>
        /// Преобразует строку в значение указанного типа.
        /// </summary>
        private static bool TryConvert(Type type, string input, out object value)
        {
            var method = typeof(DataConversion).GetMethod("TryConvertBoxed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .MakeGenericMethod(type);
            var args = new object[] { input, null };
            var ok = (bool)method.Invoke(null, args);
            value = args[1];
            return ok;
        }

        private static bool TryConvertBoxed<T>(string input, out object value)
        {
            T typed;
            var ok = TryConvert(input, out typed);
            value = typed;
            return ok;
        }
    }
}
