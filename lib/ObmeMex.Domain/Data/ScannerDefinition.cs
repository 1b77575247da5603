/*
 * Stores a chosen scanner driver (its display name, note, assembly path and type name) and turns
 * it to and from a single settings string. Save writes the four fields Base64-encoded and joined
 * by '|'. TryParse reverses this and accepts only four decodable parts with a non-empty path and
 * type name.
 */
using System;
using System.Text;

namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// Выбранный драйвер сканера: сборка и тип. Хранится в настройках строкой (Save/TryParse).
    /// </summary>
    public class ScannerDefinition
    {
        /// <summary>
        /// '|' never occurs in Base64 output, so splitting on it cannot cut inside a field.
        /// </summary>
        private const char Separator = '|';

        public ScannerDefinition(string name, string note, string pathToDriver, string typeName)
        {
            Name = name;
            Note = note;
            PathToDriver = pathToDriver;
            TypeName = typeName;
        }

        public string Name { get; private set; }

        public string Note { get; private set; }

        public string PathToDriver { get; private set; }

        public string TypeName { get; private set; }

        /// <summary>Строка для настроек: поля в Base64 через '|'.</summary>
        public static string Save(ScannerDefinition definition)
        {
            if (definition == null) throw new ArgumentNullException("definition");
            // A null field is written as an empty string, so after a round trip it comes back as
            // "" rather than null.
            return string.Join(Separator.ToString(), new[]
                {
                    Encode(definition.Name), Encode(definition.Note), Encode(definition.PathToDriver), Encode(definition.TypeName)
                });
        }

        public static bool TryParse(string text, out ScannerDefinition definition)
        {
            definition = null;
            if (string.IsNullOrEmpty(text)) return false;
            var parts = text.Split(Separator);
            // A string with more or fewer than four separated parts is rejected, for example three
            // fields without a trailing separator.
            if (parts.Length != 4) return false;
            try
            {
                definition = new ScannerDefinition(Decode(parts[0]), Decode(parts[1]), Decode(parts[2]), Decode(parts[3]));
            }
            catch (FormatException)
            {
                // Only Base64 format errors are caught here; decoding to UTF-8 itself substitutes
                // invalid bytes instead of throwing.
                return false;
            }
            // Decodable text can still be refused: without a driver path and a type name the
            // definition is discarded and the out value reset to null.
            if (string.IsNullOrEmpty(definition.PathToDriver) || string.IsNullOrEmpty(definition.TypeName))
            {
                definition = null;
                return false;
            }
            return true;
        }

        private static string Encode(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        private static string Decode(string value)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }

        public override bool Equals(object obj)
        {
            var other = obj as ScannerDefinition;
            // All four fields are compared, with ordinal string equality.
            return other != null && other.Name == Name && other.Note == Note
                   && other.PathToDriver == PathToDriver && other.TypeName == TypeName;
        }

        public override int GetHashCode()
        {
            // Hashes only path and type name. Objects equal under Equals agree on both, so they
            // get the same hash; null fields hash like empty strings.
            return (PathToDriver ?? string.Empty).GetHashCode() ^ (TypeName ?? string.Empty).GetHashCode();
        }
    }
}
