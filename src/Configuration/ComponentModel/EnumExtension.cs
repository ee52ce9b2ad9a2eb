namespace DordeNia.Configuration.ComponentModel {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    
    using DordeNia.Core;
    using DordeNia.Core.Runtime;

    /// <summary>
    /// Provides extension methods to the <see cref="System.Enum"/> class.
    /// </summary>
    public static class EnumExtension {
        /// <summary>
        /// Obtains a list of display names associated with this enum type.
        /// </summary>
        /// <param name="enumeration"></param>
        public static IList<ValuePair<String, Int32>> GetDisplayNames(this System.Enum enumeration) {
            // Delegates on the runtime type, so the result lists every named member of the enum,
            // not only this value.
            return GetDisplayNames(enumeration.GetType());
        }

        /// <summary>
        /// Obtains a list of display names associated with this enum type.
        /// </summary>
        /// <param name="enumType"></param>
        public static IList<ValuePair<String, Int32>> GetDisplayNames(Type enumType) {
            List<ValuePair<String, Int32>> values = new List<ValuePair<String, Int32>>();

            // Members without EnumNameAttribute are left out, and the order follows the field
            // order returned by reflection.
            foreach(FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static)) {
                Attribute attValue;

                if((attValue = Attribute.GetCustomAttribute(field, typeof(EnumNameAttribute))) != null) {
                    // The attribute's ToString result is the string table key. Unboxing to Int32
                    // needs the enum's underlying type to be Int32; any other throws
                    // InvalidCastException.
                    values.Add(new ValuePair<String, Int32>(
                        Startup.Resources.StringTable.GetString(attValue.ToString()),
                        (Int32) field.GetValue(null)
                        ));
                }
            }

            return values;
        }

        /// <summary>
        /// Gets a display-suitable string.
        /// </summary>
        /// <param name="enumeration"></param>
        /// <remarks>The enum item must be decorated with the <see cref="EnumNameAttribute"/> 
        /// attribute.  Otherwise, the value is returned from the <see cref="System.Object.ToString()"/> 
        /// method.</remarks>
        public static String ToDisplayString(this System.Enum enumeration) {
            // Combined flag values and undefined numbers format as "A, B" or as digits, match no
            // field, and give an empty string rather than the ToString text.
            FieldInfo f = enumeration.GetType().GetField(enumeration.ToString(), BindingFlags.Public | BindingFlags.Static);

            if(f == null) {
                return String.Empty;
            }

            Attribute attValue;

            if((attValue = Attribute.GetCustomAttribute(f, typeof(EnumNameAttribute))) == null) {
                return enumeration.ToString();
            }

            return Startup.Resources.StringTable.GetString(attValue.ToString());
        }

        /// <summary>
        /// Returns a value indicating whether this enumeration value has a displayable name.
        /// </summary>
        /// <param name="enumeration"></param>
        public static Boolean HasDisplayName(this System.Enum enumeration) {
            FieldInfo field = enumeration.GetType().GetField(enumeration.ToString(), BindingFlags.Static | BindingFlags.Public);

            // Uses the same field lookup as ToDisplayString, so combined or undefined values
            // report false.
            return field != null && Attribute.GetCustomAttribute(field, typeof(EnumNameAttribute)) != null;
        }
    }
}
