using System;
using System.Globalization;
using System.Linq;

namespace Microsoft.MediaPlatform.ContentManager.SPIOLibrary {
    public static class Utilities {
        /// <summary>
        /// Parse string to given enum type
        /// </summary>
        /// <typeparam name="T">Enum Type</typeparam>
        /// <param name="value">String to be converted to Enum</param>
        /// <returns>Enum value of given type</returns>
        public static T ParseEnumType<T>(string value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            // Invariant culture keeps the comparison independent of the current culture's casing
            // rules.
            value = value.ToUpper(CultureInfo.InvariantCulture);
            var names = Enum.GetNames(typeof (T));
            // SingleOrDefault throws InvalidOperationException when two member names differ only
            // by case, so enums with such names cannot be parsed or checked.
            var name = names.SingleOrDefault(x => x.ToUpper(CultureInfo.InvariantCulture).Equals(value));
            if (name == null) {
                throw new ArgumentException("Invalid Parameter: " + value);
            }
            // The exact declared name is passed, so Enum.Parse does not need to ignore case;
            // numeric strings like "1" never reach this point and are rejected.
            return (T) Enum.Parse(typeof (T), name);
        }

        /// <summary>
        /// Check whether the given string is within the enum type
        /// </summary>
        /// <typeparam name="T">Enum Type</typeparam>
        /// <param name="value">String to be converted to Enum</param>
        /// <returns>a boolean value indicating presence of the given string in the enum type</returns>
        public static bool HasEnumType<T>(string value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            value = value.ToUpper(CultureInfo.InvariantCulture);
            var names = Enum.GetNames(typeof (T));
            var name = names.SingleOrDefault(x => x.ToUpper(CultureInfo.InvariantCulture).Equals(value));
            return (name != null);
        }
    }
}
