// Stand-in for Android's views (Android.Views, Android.Widget.RelativeLayout, Android.Graphics): the
// tree a layout inflates to, found by id, touched only on the main thread; visibility changes of a
// view with an id are reported; a long press's action mode is the bar with its menu.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Stubs;

namespace Android.Graphics
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color { A = (byte)alpha, R = (byte)red, G = (byte)green, B = (byte)blue };
    }

    public sealed class Bitmap : Java.Lang.Object
    {
    }

    public sealed class Paint : Java.Lang.Object
    {
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2
    }

    public enum ActionModeType
    {
        Primary = 0,
        Floating = 1
    }

    public interface IMenu
    {
        IMenuItem Add(string title);
    }

    public interface IMenuItem
    {
    }

    public class MenuInflater : Java.Lang.Object
    {
    }

    public abstract class ActionMode : Java.Lang.Object
    {
        public abstract View CustomView { get; set; }

        public abstract IMenu Menu { get; }

        public abstract MenuInflater MenuInflater { get; }

        public abstract Java.Lang.ICharSequence SubtitleFormatted { get; set; }

        public abstract Java.Lang.ICharSequence TitleFormatted { get; set; }

        public abstract void Finish();

        public abstract void Invalidate();

        public abstract void SetSubtitle(int resId);

        public abstract void SetTitle(int resId);

        /// <summary>Fills the mode's menu; answering false stops the mode.</summary>
        public interface ICallback
        {
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
        }
    }

    public class View : Java.Lang.Object
    {
        ViewStates visibility;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public Context Context { get; }

        public int Id { get; set; }

        /// <summary>The id's name in the layout, if it has one.</summary>
        internal string IdName { get; set; }

        public ViewStates Visibility
        {
            get => visibility;
            set
            {
                CheckThread();
                if (value != visibility && IdName != null)
                    Phone.Report("view", IdName + " " + value.ToString().ToLowerInvariant());
                visibility = value;
            }
        }

        public bool FilterTouchesWhenObscured { get; set; }

        internal Color BackgroundColor { get; private set; }

        internal LayerType LayerType { get; private set; }

        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        /// <summary>
        /// The paint argument is ignored and only the layer type is recorded, whereas Android uses
        /// the paint's alpha, transfer mode and color filter when it composes the layer.
        /// </summary>
        public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

        /// <summary>The window's action mode of that type, filled by the callback.</summary>
        public virtual ActionMode StartActionMode(ActionMode.ICallback callback, ActionModeType type)
        {
            var mode = new ActionBar(type);
            return callback == null || callback.OnCreateActionMode(mode, mode.Menu) ? mode : null;
        }

        public virtual ActionMode StartActionMode(ActionMode.ICallback callback) => StartActionMode(callback, ActionModeType.Primary);

        internal virtual View Find(int id) => Id == id ? this : null;

        internal static void CheckThread()
        {
            if (!Phone.IsMainThread)
                throw new InvalidOperationException("Only the original thread that created a view hierarchy can touch its views.");
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        internal List<View> Children { get; } = new List<View>();

        internal override View Find(int id) => base.Find(id) ?? Children.Select(child => child.Find(id)).FirstOrDefault(found => found != null);
    }

    /// <summary>The window's action bar (floating over a selection, or primary at the top) with its menu.</summary>
    sealed class ActionBar : ActionMode, IMenu
    {
        readonly List<Item> items = new List<Item>();

        public ActionBar(ActionModeType type)
        {
            Type = type;
        }

        public ActionModeType Type { get; }

        public override View CustomView { get; set; }

        public override IMenu Menu => this;

        public override MenuInflater MenuInflater { get; } = new MenuInflater();

        public override Java.Lang.ICharSequence SubtitleFormatted { get; set; }

        public override Java.Lang.ICharSequence TitleFormatted { get; set; }

        public IMenuItem Add(string title)
        {
            var item = new Item(title);
            items.Add(item);
            return item;
        }

        /// <summary>
        /// This does nothing here, so the bar stays as it is; on Android, Finish closes the mode
        /// and calls the callback's OnDestroyActionMode.
        /// </summary>
        public override void Finish()
        {
        }

        /// <summary>
        /// This does nothing here; on Android, Invalidate has the callback's OnPrepareActionMode
        /// called again to refresh the menu.
        /// </summary>
        public override void Invalidate()
        {
        }

        /// <summary>
        /// The resource id is ignored and SubtitleFormatted keeps its value, whereas Android sets
        /// the subtitle from that string resource.
        /// </summary>
        public override void SetSubtitle(int resId)
        {
        }

        /// <summary>
        /// The resource id is ignored here and TitleFormatted keeps its value, whereas Android sets
        /// the title from the resource.
        /// </summary>
        public override void SetTitle(int resId)
        {
        }

        public override string ToString() => (Type == ActionModeType.Floating ? "FloatingActionMode" : "PrimaryActionMode") + " " + string.Join(",", items.Select(item => item.Title));

        sealed class Item : Java.Lang.Object, IMenuItem
        {
            public Item(string title)
            {
                Title = title;
            }

            public string Title { get; }
        }
    }
}

namespace Android.Widget
{
    public class RelativeLayout : Android.Views.ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}
