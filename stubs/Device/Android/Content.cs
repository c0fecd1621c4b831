// Stand-in for Android's content, OS and data classes (Android.Content, .PM, .Res, Android.OS,
// Android.Net.Uri, Android.Database, Android.Provider.MediaStore): intents and bundles as plain
// objects, assets and files from the device directory, and the MediaStore Downloads table as a
// JSON file on the device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Database;
using Android.OS;
using Newtonsoft.Json;
using Stubs;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string DownloadService = "download";

        public string PackageName => AndroidSystem.PackageName;

        public Res.AssetManager Assets { get; } = new Res.AssetManager();

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();

        public PM.ApplicationInfo ApplicationInfo => new PM.ApplicationInfo { DataDir = Phone.DataDirectory };

        /// <summary>strings.xml's value for the Resource.String field with this id.</summary>
        public string GetString(int resId) => AndroidSystem.GetString(GetType().Assembly, resId);

        public object GetSystemService(string name) => name switch
        {
            NotificationService => new App.NotificationManager(),
            DownloadService => new App.DownloadManager(),
            _ => null
        };

        public void StartActivity(Intent intent) => AndroidSystem.StartActivity(intent);
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2,
        ClearTask = 0x8000,
        NewTask = 0x10000000
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        readonly string name;

        public ComponentName(string packageName, string className)
        {
            // ToString gives plain package/class, while Android's ComponentName.toString() wraps
            // it as ComponentInfo{package/class}.
            name = packageName + "/" + className;
        }

        public override string ToString() => name;
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
            : this(action)
        {
            Data = uri;
        }

        /// <summary>An explicit intent for one of the app's own activities.</summary>
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type)
            : this(action, uri)
        {
            ActivityType = type;
            Component = new ComponentName(packageContext.PackageName, type.FullName);
        }

        public Intent(Intent original)
        {
            Action = original.Action;
            Data = original.Data;
            Type = original.Type;
            Flags = original.Flags;
            Component = original.Component;
            Package = original.Package;
            ActivityType = original.ActivityType;
            if (original.Extras != null)
                PutExtras(original.Extras);
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public string DataString => Data?.ToString();

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public ComponentName Component { get; private set; }

        public string Package { get; private set; }

        internal Type ActivityType { get; private set; }

        public Bundle Extras { get; private set; }

        public Intent SetAction(string action) => this.With(() => Action = action);

        /// <summary>As on Android, setting the type clears the data and the other way round.</summary>
        public Intent SetType(string type) => SetDataAndType(null, type);

        public Intent SetData(Android.Net.Uri data) => SetDataAndType(data, null);

        public Intent SetDataAndType(Android.Net.Uri data, string type) => this.With(() => (Data, Type) = (data, type));

        public Intent SetComponent(ComponentName component) => this.With(() => Component = component);

        public Intent SetPackage(string packageName) => this.With(() => Package = packageName);

        public Intent AddFlags(ActivityFlags flags) => this.With(() => Flags |= flags);

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public Intent PutExtra(string name, Java.Lang.Object value) => Put(name, value);

        public Intent PutExtra(string name, Java.Lang.Object[] value) => Put(name, value);

        public Intent PutParcelableArrayListExtra(string name, IList<Android.Net.Uri> value) => Put(name, value.ToList());

        public Intent PutExtras(Bundle extras)
        {
            foreach (var pair in extras.Items)
                Put(pair.Key, pair.Value);
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.Get(name) as Java.Lang.Object;

        public IList GetParcelableArrayListExtra(string name) => Extras?.Get(name) as IList;

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        Intent Put(string name, object value)
        {
            Extras ??= new Bundle();
            Extras.Items[name] = value;
            return this;
        }

        /// <summary>ACTION DATA type=TYPE package=PACKAGE KEY=VALUE…, for the host's report.</summary>
        public override string ToString()
        {
            var parts = new List<string> { Action ?? "(no action)" };
            if (Data != null)
                parts.Add(Data.ToString());
            if (Type != null)
                parts.Add("type=" + Type);
            if (Package != null)
                parts.Add("package=" + Package);
            if (Extras != null)
                parts.AddRange(Extras.Items.Select(pair => pair.Key + "=" + Show(pair.Value)));
            return string.Join(" ", parts);
        }

        static string Show(object value) => value switch
        {
            null => "null",
            Intent intent => "(" + intent + ")",
            string text => text,
            IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]",
            _ => value.ToString()
        };
    }

    public sealed class ContentValues : Java.Lang.Object
    {
        internal Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        public void Put(string key, string value) => Values[key] = value;
    }

    /// <summary>Files behind file:// URIs, the app's FileProvider and the MediaStore Downloads table.</summary>
    public sealed class ContentResolver : Java.Lang.Object
    {
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(PathOf(uri));

        public Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(PathOf(uri));

        public Android.Net.Uri Insert(Android.Net.Uri table, ContentValues values) => MediaTable.Insert(table, values.Values);

        /// <summary>
        /// The selection, the selection arguments and the sort order are ignored, so the rows for
        /// the URI come back in stored order; Android passes all of them to the provider.
        /// </summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => MediaTable.Query(uri, projection);

        static string PathOf(Android.Net.Uri uri)
        {
            if (uri.Scheme == "file")
                return uri.Path;
            var path = uri.Scheme == "content" ? MediaTable.Find(uri)?["_data"] ?? AndroidX.Core.Content.FileProvider.PathOf(uri) : null;
            return path ?? throw new FileNotFoundException("No content provider: " + uri);
        }
    }

    /// <summary>MediaStore's Downloads table, kept on the device; its files go under the device's public folders.</summary>
    static class MediaTable
    {
        static readonly object Lock = new object();

        static string FileName => Path.Combine(Phone.Directory, "media.json");

        static List<Dictionary<string, string>> Rows() => File.Exists(FileName)
            ? JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(File.ReadAllText(FileName))
            : new List<Dictionary<string, string>>();

        public static Android.Net.Uri Insert(Android.Net.Uri table, Dictionary<string, string> values)
        {
            // Only the Downloads table is known here; Android's MediaStore also takes inserts into
            // its other tables, such as images and video.
            if (table.ToString() != Android.Provider.MediaStore.Downloads.ExternalContentUri.ToString())
                throw new ArgumentException("Unknown URL " + table);
            lock (Lock)
            {
                var rows = Rows();
                var row = new Dictionary<string, string>(values);
                var id = rows.Count == 0 ? 1 : rows.Max(r => long.Parse(r["_id"])) + 1;
                var folder = Path.Combine(Phone.Directory, row.GetValueOrDefault("relative_path", Android.OS.Environment.DirectoryDownloads));
                Directory.CreateDirectory(folder);
                var name = row["_display_name"];
                var path = Path.Combine(folder, name);
                // As MediaStore does, a taken name gets a number: "a (1).pdf".
                for (var n = 1; File.Exists(path); n++)
                    path = Path.Combine(folder, Path.GetFileNameWithoutExtension(name) + " (" + n + ")" + Path.GetExtension(name));
                File.Create(path).Dispose();
                row["_id"] = id.ToString();
                row["_display_name"] = Path.GetFileName(path);
                row["_data"] = path;
                rows.Add(row);
                File.WriteAllText(FileName, JsonConvert.SerializeObject(rows, Formatting.Indented));
                return Android.Net.Uri.Parse(table + "/" + id);
            }
        }

        public static Dictionary<string, string> Find(Android.Net.Uri uri)
        {
            lock (Lock)
                return Rows().FirstOrDefault(row => Android.Provider.MediaStore.Downloads.ExternalContentUri + "/" + row["_id"] == uri.ToString());
        }

        /// <summary>One row for an item's URI, every row for the table's; null for URIs no provider answers.</summary>
        public static ICursor Query(Android.Net.Uri uri, string[] projection)
        {
            var table = Android.Provider.MediaStore.Downloads.ExternalContentUri.ToString();
            if (!uri.ToString().StartsWith(table))
                return null;
            List<Dictionary<string, string>> rows;
            lock (Lock)
                rows = uri.ToString() == table ? Rows() : Rows().Where(row => table + "/" + row["_id"] == uri.ToString()).ToList();
            var columns = projection ?? new[] { "_id", "_display_name", "mime_type", "relative_path", "_data" };
            return new Cursor(columns, rows.Select(row => columns.Select(column => row.GetValueOrDefault(column)).ToArray()).ToList());
        }
    }

    sealed class Cursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<string[]> rows;
        int position = -1;

        public Cursor(string[] columns, List<string[]> rows)
        {
            this.columns = columns;
            this.rows = rows;
        }

        public int ColumnCount => columns.Length;

        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);

        public int GetColumnIndexOrThrow(string columnName) => GetColumnIndex(columnName) >= 0 ? GetColumnIndex(columnName) : throw new ArgumentException("column '" + columnName + "' does not exist");

        public string GetColumnName(int columnIndex) => columns[columnIndex];

        /// <summary>
        /// The message matches Android's, but Android throws CursorIndexOutOfBoundsException rather
        /// than IndexOutOfRangeException.
        /// </summary>
        public string GetString(int columnIndex) => position >= 0 && position < rows.Count ? rows[position][columnIndex] : throw new IndexOutOfRangeException("Index " + position + " requested, with a size of " + rows.Count);

        public bool MoveToFirst()
        {
            position = 0;
            return rows.Count > 0;
        }

        /// <summary>
        /// Closing does nothing here, while an Android cursor releases its resources on Close.
        /// </summary>
        public void Close()
        {
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    public sealed class ApplicationInfo : Java.Lang.Object
    {
        public string DataDir { get; internal set; }
    }

    public sealed class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }

        public string Name { get; internal set; }
    }

    public sealed class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; internal set; }
    }

    public sealed class PackageManager : Java.Lang.Object
    {
        /// <summary>Other apps' activities for the intent: one for each installed app that handles its action, named after its package.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, int flags) => Phone.Apps.Where(app => app.Handles == intent.Action)
            .Select(app => new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = app.Package, Name = app.Package } }).ToList();
    }
}

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Phone.PackageDirectory, "Assets", fileName));
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        O = 26,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)Phone.SdkInt;
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
        internal Dictionary<string, object> Items { get; } = new Dictionary<string, object>();

        public void PutString(string key, string value) => Items[key] = value;

        internal void PutByteArray(string key, byte[] value) => Items[key] = value;

        /// <summary>Null, as on Android, when the key is missing or holds no string.</summary>
        public string GetString(string key) => Get(key) as string;

        public byte[] GetByteArray(string key) => Get(key) as byte[];

        public ICollection<string> KeySet() => Items.Keys.ToList();

        internal object Get(string key) => Items.GetValueOrDefault(key);
    }

    /// <summary>The phone's shared storage: public folders under the device directory.</summary>
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public const string DirectoryDcim = "DCIM";

        /// <summary>The folder, which a phone always has.</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Directory.CreateDirectory(Path.Combine(Phone.Directory, type)).FullName);
    }
}

namespace Android.Net
{
    /// <summary>A URI kept as written, its parts read as Android does.</summary>
    public sealed class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + string.Join("/", file.AbsolutePath.Split('/').Select(System.Uri.EscapeDataString)));

        public string Scheme
        {
            get
            {
                var colon = text.IndexOf(':');
                var slash = text.IndexOfAny(new[] { '/', '?', '#' });
                return colon > 0 && (slash < 0 || colon < slash) ? text.Substring(0, colon) : null;
            }
        }

        /// <summary>The decoded path of a hierarchical URI; null for an opaque one (mailto:, belnono:).</summary>
        public string Path
        {
            get
            {
                var rest = Scheme == null ? text : text.Substring(Scheme.Length + 1);
                rest = rest.Split('#')[0].Split('?')[0];
                if (rest.StartsWith("//"))
                {
                    var slash = rest.IndexOf('/', 2);
                    rest = slash < 0 ? "" : rest.Substring(slash);
                }
                else if (Scheme != null && !rest.StartsWith("/"))
                {
                    return null;
                }
                return System.Uri.UnescapeDataString(rest);
            }
        }

        public override string ToString() => text;
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int ColumnCount { get; }

        int GetColumnIndex(string columnName);

        int GetColumnIndexOrThrow(string columnName);

        string GetColumnName(int columnIndex);

        string GetString(int columnIndex);

        bool MoveToFirst();

        void Close();
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class MediaColumns
        {
            public const string Data = "_data";
        }

        public static class IMediaColumns
        {
            public const string DisplayName = "_display_name";
            public const string MimeType = "mime_type";
        }

        public static class DownloadColumns
        {
            public const string RelativePath = "relative_path";
        }

        public static class Downloads
        {
            public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/downloads");
        }
    }
}
