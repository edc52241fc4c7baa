/*
 * Extension helpers turn loosely typed values (objects, strings, ints, option-set values) into
 * bools, Guids and enums, and return a default value instead of throwing when parsing fails.
 * Reflection helpers read Description and JsonProperty attributes from enum fields in both
 * directions, from a member to its text and from a text back to a member. GetMessage looks up a
 * resource string by its upper-cased code and formats it.
 */
using Microsoft.Xrm.Sdk;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace renmeRia.Connector.Extensions
{
    public static class DataExtension
    {
        public static bool ToBool(this object value)
        {
            // Null, and any text other than "true" or "false" in any letter case, gives false.
            if(value != null)
            {
                bool b;
                Boolean.TryParse(value.ToString(), out b);
                return b;
            }

            return false;
        }

        public static Guid ToGuid(this object value)
        {
            Guid result;
            // Null becomes an empty string, so null or unparsable input returns Guid.Empty instead
            // of throwing.
            Guid.TryParse((value ?? string.Empty).ToString(), out result);
            return result;
        }

        public static T ToEnum<T>(this string value) where T : struct
        {
            T enumValue;
            if (Enum.TryParse(value, true, out enumValue))
            {
                return enumValue;
            }
            return default(T);
        }

        public static T ToEnum<T>(this int value) where T : struct
        {
            T enumValue;
            // Enum.TryParse accepts numeric text, so 99 returns (T)99 even when no member has that
            // value. Only text that fails to parse falls back to default(T).
            if (Enum.TryParse(value.ToString(), true, out enumValue))
            {
                return enumValue;
            }
            return default(T);
        }

        public static T ToEnum<T>(this object value) where T : struct
        {
            T enumValue;
            // Unlike ToBool and ToGuid, a null value throws from ToString here instead of
            // returning default(T).
            if (Enum.TryParse(value.ToString(), true, out enumValue))
            {
                return enumValue;
            }
            return default(T);
        }

        public static T ToEnum<T>(this OptionSetValue value) where T : struct
        {
            int intValue = value.Value;
            T enumValue;
            if (Enum.TryParse(intValue.ToString(), true, out enumValue))
            {
                return enumValue;
            }
            return default(T);
        }

        public static int ToInt(this Enum value)
        {
            // Convert.ToInt32 uses the enum's underlying value. For a long-based enum, a value
            // outside the int range throws OverflowException.
            return Convert.ToInt32(value);
        }

        public static string GetMessage(this string errorCode, params object[] args)
        {
            try
            {
                // Upper-casing lets "err101" find the "ERR101" resource.
                errorCode = errorCode.ToUpperInvariant();
                return string.Format(Resources.ResourceManager.GetString(errorCode), args);
            }
            catch (Exception)
            {
                // Any failure, such as a missing resource (a null format string) or arguments that
                // do not fit the format, returns the upper-cased code itself.
                return errorCode;
            }

        }

        public static string GetDescription(this Enum enumValue)
        {
            // A value with no named member, such as a combined flag value, finds no member and
            // falls back to ToString.
            var member = enumValue.GetType().GetMember(enumValue.ToString());
            if (member.Length > 0)
            {
                var customAttributes = member[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (customAttributes.Length > 0)
                {
                    return ((DescriptionAttribute) customAttributes[0]).Description;
                }
            }

            return enumValue.ToString();
        }

        public static IEnumerable<string> GetEnumDescription(Type type)
        {
            if (!type.IsEnum)
            {
               throw new InvalidOperationException();
            }

            // GetFields also returns the enum's value__ field. It has no attribute, so the null
            // filter drops it.
            return type
                .GetFields()
                .Select(@field => Attribute.GetCustomAttribute(@field, typeof(DescriptionAttribute)) as DescriptionAttribute)
                .Where(attribute => attribute != null && !string.IsNullOrEmpty(attribute.Description))
                .Select(attribute => attribute.Description)
                .ToList();
        }

        public static IEnumerable<string> GetJsonProperty(Type type)
        {
            if (!type.IsEnum)
            {
               throw new InvalidOperationException();
            }

            // The null-conditional drops fields that have no JsonProperty attribute, and the
            // emptiness check drops attributes with no name.
            return type
                .GetFields()
                .Select(@field => Attribute.GetCustomAttribute(@field, typeof(JsonPropertyAttribute)) as JsonPropertyAttribute)
                .Where(attribute => !string.IsNullOrEmpty(attribute?.PropertyName))
                .Select(attribute => attribute.PropertyName)
                .ToList();
        }

        public static OptionSetValue ToOptionSetValue(this Enum value)
        {
            return new OptionSetValue(ToInt(value));
        }

        public static OptionSetValue ToOptionSetValue(this int value)
        {
            return new OptionSetValue(value);
        }

        public static T GetAttribute<T>(this Enum enumValue)
        {
            var member = enumValue.GetType().GetMember(enumValue.ToString());
            if (member.Length > 0)
            {
                // FirstOrDefault gives null when the member lacks the attribute, and the cast then
                // yields null for a reference-type T.
                var attribute = member[0].GetCustomAttributes(typeof (T), false).FirstOrDefault();
                return (T) attribute;
            }

            return default(T);
        }

        public static T GetValueFromDescription<T>(this string description)
        {
            var type = typeof(T);
            var value = GetValueFromDescription(description, type);
            // When no field matches, the null result becomes default(T).
            return value != null ? (T)value : default(T);
        }

        public static object GetValueFromDescription(this string description, Type type)
        {
            if (!type.IsEnum)
            {
               throw new InvalidOperationException();
            }

            // A field with a Description matches only on that description, so it can't be found by
            // its name. A field without one matches on its name. The first match in field order
            // wins, and no match returns null.
            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                    {
                        return field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return field.GetValue(null);
                    }
                }
            }
            return null;
        }
    }
}
