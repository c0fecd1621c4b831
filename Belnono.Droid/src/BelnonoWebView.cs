/*
 * A WebView whose text-selection and context action bars can be switched off at runtime. While
 * EnableActionMode is false, both StartActionMode overloads skip the platform and return an inert
 * DummyActionMode.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;


namespace Belnono.Droid
{
    public class BelnonoWebView : WebView
    {
        /// <summary>
        /// Defaults to true, so the view behaves like a plain WebView until a caller clears the
        /// flag. It is read on each request, so a change applies to the next action mode.
        /// </summary>
        public bool EnableActionMode { get; set; } = true;

        public BelnonoWebView(Context context) : base(context) { }

        public BelnonoWebView(Context context, IAttributeSet attrs)
            : base(context, attrs) { }

        public BelnonoWebView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr) { }

        public BelnonoWebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes) { }

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance.
        /// </summary>
        protected BelnonoWebView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        /// <summary>
        /// Overload that carries a mode type; the type is passed through unchanged when enabled.
        /// </summary>
        public override ActionMode StartActionMode(ActionMode.ICallback callback, ActionModeType type)
        {
            if (EnableActionMode)
            {
                return base.StartActionMode(callback, type);
            }
            else
            {
                // A non-null mode is returned, so the caller gets one whose menu, title and finish
                // do nothing.
                return new DummyActionMode();
            }

        }

        public override ActionMode StartActionMode(ActionMode.ICallback callback)
        {
            if (EnableActionMode)
            {
                return base.StartActionMode(callback);
            }
            else
            {
                return new DummyActionMode();
            }
        }

    }
}
