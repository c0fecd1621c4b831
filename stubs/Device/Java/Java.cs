// Stand-in for the Java runtime as Xamarin.Android shows it to the app (Java.Lang, Java.IO,
// Java.Util, Java.Math, Java.Interop): plain .NET objects, reflection, files and dates.
using System;
using System.IO;
using System.Linq;

namespace Java.Lang
{
    /// <summary>Base of the Java-side objects; there is no Java peer behind it here.</summary>
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public Class Class => Class.FromType(GetType());

        /// <summary>
        /// Nothing is released here. In Xamarin.Android, Dispose frees the reference to the Java
        /// peer.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>A Java array handed where an object goes, as Xamarin converts it.</summary>
        public static implicit operator Object(Object[] items) => items == null ? null : new Array(items);

        sealed class Array : Object
        {
            readonly Object[] items;

            public Array(Object[] items)
            {
                this.items = items;
            }

            public override string ToString() => "[" + string.Join(", ", items.Select(item => item?.ToString() ?? "null")) + "]";
        }
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString() => value;
    }

    public sealed class Class : Object
    {
        readonly Type type;

        Class(Type type)
        {
            this.type = type;
        }

        public static Class FromType(Type type) => new Class(type);

        public string Name => type.FullName;

        /// <summary>The public method Java would name so: getToken is the getter of Token.</summary>
        public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            // Matching uses only the .NET method name, ignoring case and underscores, and the
            // parameter count. The parameter types are never compared. Java's getMethod needs the
            // exact name and exact parameter types.
            var method = type.GetMethods().FirstOrDefault(m => string.Equals(m.Name.Replace("_", ""), name, StringComparison.OrdinalIgnoreCase)
                && m.GetParameters().Length == parameterTypes.Length);
            return method == null ? throw new MissingMethodException(type.FullName, name) : new Reflect.Method(method);
        }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Method : Java.Lang.Object
    {
        readonly System.Reflection.MethodInfo method;

        internal Method(System.Reflection.MethodInfo method)
        {
            this.method = method;
        }

        public Java.Lang.Object Invoke(Java.Lang.Object receiver, params Java.Lang.Object[] args)
        {
            var result = method.Invoke(receiver, args);
            return result as Java.Lang.Object ?? (result == null ? null : new Java.Lang.String(result.ToString()));
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname ?? throw new ArgumentNullException(nameof(pathname));
        }

        public File(File parent, string child)
            : this(System.IO.Path.Combine(parent.Path, child))
        {
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        /// <summary>The absolute path with every symbolic link on it resolved.</summary>
        public string CanonicalPath => Canonical(System.IO.Path.TrimEndingDirectorySeparator(AbsolutePath));

        public bool Mkdirs()
        {
            if (Directory.Exists(AbsolutePath))
                return false;
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }

        public override string ToString() => Path;

        static string Canonical(string path)
        {
            var parent = System.IO.Path.GetDirectoryName(path);
            if (parent == null)
                return path;
            var joined = System.IO.Path.Combine(Canonical(parent), System.IO.Path.GetFileName(path));
            return new FileInfo(joined).ResolveLinkTarget(true)?.FullName ?? joined;
        }
    }
}

namespace Java.Interop
{
    /// <summary>Marks a method Java calls by name (the name given, else the method's own).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Java.Util
{
    public enum CalendarField
    {
        Year = 1
    }

    public sealed class TimeZone : Java.Lang.Object
    {
        internal TimeZoneInfo Info { get; private set; }

        public static TimeZone Default => new TimeZone { Info = TimeZoneInfo.Local };
    }

    public sealed class Date : Java.Lang.Object
    {
        internal DateTimeOffset Value { get; set; }
    }

    public sealed class Calendar : Java.Lang.Object
    {
        DateTimeOffset value;

        public static Calendar GetInstance(TimeZone zone) => new Calendar { value = TimeZoneInfo.ConvertTime(DateTimeOffset.Now, zone.Info) };

        public Date Time => new Date { Value = value };

        public void Add(CalendarField field, int amount)
        {
            // Every field except Year throws here. Java's Calendar.add accepts all calendar
            // fields.
            value = field == CalendarField.Year ? value.AddYears(amount) : throw new ArgumentOutOfRangeException(nameof(field));
        }
    }
}

namespace Java.Math
{
    public sealed class BigInteger : Java.Lang.Object
    {
        internal System.Numerics.BigInteger Value { get; private set; }

        public static BigInteger One => new BigInteger { Value = System.Numerics.BigInteger.One };
    }
}
