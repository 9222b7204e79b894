/*
 * Extension helpers for formatting numbers with a fixed culture, looking up enum names and
 * DescriptionAttribute values, setting WinForms control properties across threads, and testing
 * membership. Each number formatter ends in a double or float ToString call with the shared en-US
 * culture. Each enum helper reflects over the enum field named by the value's ToString. The two
 * property setters first check the lambda, then either set the property directly or marshal the
 * call onto the control's UI thread.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;

namespace TorteDex.Common
{
    public static class Misc
    {
        /// <summary>
        /// Shared culture so numbers always use '.' as the decimal separator, whatever the thread's
        /// current culture is.
        /// </summary>
        private static readonly CultureInfo UsaCulture = new CultureInfo("en-US");

        /// <summary>
        /// Gets a string with CR and LF characters escaped.
        /// Useful to get a result in a string that can be serialized
        /// without causing a CR LF in the string (e.g. Dos prompt)
        /// </summary>
        public static string ToStringWithEscapedCharacters(this string s)
        {
            // Example: the text a, CR, LF, b becomes a, backslash, r, backslash, n, b, so the
            // result stays on one line.
            return s.Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// Gives the same text as ToUsaString, e.g. 1.5 gives "1.5" even where the current culture
        /// would write "1,5".
        /// </summary>
        public static string ToSensorString(this double d)
        {
            return d.ToUsaString();
        }

        public static string ToSensorString(this float d)
        {
            return d.ToUsaString();
        }

        public static string ToUsaString(this double d)
        {
            return d.ToString(UsaCulture);
        }

        public static string ToUsaString(this float d)
        {
            return d.ToString(UsaCulture);
        }

        public static string GetName(this Enum enumValue)
        {
            return Enum.GetName(enumValue.GetType(), enumValue);
        }

        public static string GetDescription(this Enum enumValue)
        {
            // The field is looked up by the ToString name, so it is found only when the value
            // equals a single declared member, not an undefined or combined flags value.
            FieldInfo field = enumValue.GetType().GetField(enumValue.ToString());
            DescriptionAttribute descriptionAttr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;

            // The as-cast yields null when the member has no DescriptionAttribute, and this access
            // then throws NullReferenceException; HasDescription tests for that case.
            return descriptionAttr.Description;
        }

        public static T GetAttribute<T>(this Enum enumValue) where T : Attribute
        {
            FieldInfo field = enumValue.GetType().GetField(enumValue.ToString());
            // Returns null when the member carries no attribute of type T.
            return Attribute.GetCustomAttribute(field, typeof(T)) as T;
        }

        public static bool HasDescription(this Enum enumValue)
        {
            FieldInfo field = enumValue.GetType().GetField(enumValue.ToString());

            return Attribute.IsDefined(field, typeof(DescriptionAttribute));
        }

        private delegate void SetPropertyThreadSafeDelegate<TResult>(Control @this, Expression<Func<TResult>> property, TResult value);

        /// <summary>
        /// Sets a property in a thread-safe way
        /// </summary>
        public static void SetPropertyThreadSafe<TResult>(this Control @this, Expression<Func<TResult>> property, TResult value)
        {
            // The lambda must be a property access such as () => label.Text. The property must be
            // declared on a type this control is assignable to, and it must exist on the control's
            // runtime type with the same property type.
            var propInfo = ((property.Body as MemberExpression).Member as PropertyInfo);
            if (propInfo == null ||
                !propInfo.ReflectedType.IsAssignableFrom(@this.GetType()) ||
                @this.GetType().GetProperty(propInfo.Name, propInfo.PropertyType) == null)
            {
                throw new ArgumentException("The lambda expression 'property' must reference a valid property on this Control.");
            }

            if (@this.InvokeRequired)
            {
                // Re-runs this method on the control's thread and blocks until it returns; there
                // InvokeRequired is false, so the else branch performs the set.
                @this.Invoke(new SetPropertyThreadSafeDelegate<TResult>(SetPropertyThreadSafe), new object[] { @this, property, value });
            }
            else
            {
                // Sets the property by name through reflection on the control's runtime type.
                @this.GetType().InvokeMember(propInfo.Name, BindingFlags.SetProperty, null, @this, new object[] { value });
            }
        }

        /// <summary>
        /// Sets a property in a thread-safe way (nonblocking)
        /// </summary>
        public static void SetPropertyThreadSafeAsync<TResult>(this Control @this, Expression<Func<TResult>> property, TResult value)
        {
            var propInfo = ((property.Body as MemberExpression).Member as PropertyInfo);
            if (propInfo == null ||
                !propInfo.ReflectedType.IsAssignableFrom(@this.GetType()) ||
                @this.GetType().GetProperty(propInfo.Name, propInfo.PropertyType) == null)
            {
                throw new ArgumentException("The lambda expression 'property' must reference a valid property on this Control.");
            }

            if (@this.InvokeRequired)
            {
                // Posts the blocking overload to the UI thread without waiting for it; once it
                // runs on that thread it takes its direct branch.
                @this.BeginInvoke(new SetPropertyThreadSafeDelegate<TResult>(SetPropertyThreadSafe), new object[] { @this, property, value });
            }
            else
            {
                @this.GetType().InvokeMember(propInfo.Name, BindingFlags.SetProperty, null, @this, new object[] { value });
            }
        }

        /// <summary>
        /// Uses Enumerable.Contains with default equality, e.g. 3.IsIn(1, 2, 3) is true; a null
        /// source throws ArgumentNullException.
        /// </summary>
        public static bool IsIn<T>(this T source, params T[] list)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            return list.Contains(source);
        }
    }
}
