/*
 * Helpers over enum types through reflection: listing every value of an enum, checking whether a
 * value is defined, looking up a value by its name, and reading the text of a MyEnumDescription
 * attribute placed on an enum member.
 */
namespace ConfigTool_Tools
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public static class EnumUtil
    {
        public static List<T> GetValues<T>()
        {
            List<T> list = new List<T>();
            list.AddRange((T[]) Enum.GetValues(typeof(T)));
            return list;
        }

        public static bool Contains<T>(Enum value)
        {
            return Enum.IsDefined(typeof(T), value);
        }

        /// <summary>
        /// Finds the enum field named by the value's ToString and falls back to that name when the
        /// field has no MyEnumDescription attribute.
        /// </summary>
        public static string GetMyEnumDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            MyEnumDescription customAttribute = Attribute.GetCustomAttribute(field, typeof(MyEnumDescription)) as MyEnumDescription;
            if (customAttribute != null)
            {
                return customAttribute.DescText;
            }
            return value.ToString();
        }

        /// <summary>
        /// Names are compared exactly, so a name that matches no member, or differs only by case,
        /// gives default(T), the enum's zero value, whether or not a member has that value.
        /// </summary>
        public static T GetValue<T>(string Name)
        {
            foreach (T local in GetValues<T>())
            {
                if (Enum.GetName(typeof(T), local) == Name)
                {
                    return local;
                }
            }
            return default(T);
        }
    }
}
