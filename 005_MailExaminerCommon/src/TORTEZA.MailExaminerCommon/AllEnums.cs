/*
 * Turns an enum value into display text. It finds the field named by the value and returns the
 * text of its first Description attribute, or the member name when there is none.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace TORTEZA.MailExaminerCommon
{
    public class AllEnums
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEnumDescription(Enum value)
        {
            // An undefined number or a combined flags value has no field of that exact name, so fi
            // is null and reading its attributes throws.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
}
