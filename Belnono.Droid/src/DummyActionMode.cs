/*
 * An ActionMode that does nothing: its getters return null and its setters and commands are empty.
 * BelnonoWebView hands it out so action-mode requests get an answer without showing a bar.
 */
using Android.Views;
using Java.Lang;

namespace Belnono.Droid
{
	public class DummyActionMode : ActionMode
	{
		public override View CustomView
		{
			get { return null; }
			set { }
		}

		public override IMenu Menu
		{
			get { return null; }
		}

		public override MenuInflater MenuInflater
		{
			get { return null; }
		}

		public override ICharSequence SubtitleFormatted
		{
			get { return null; }
			set { }
		}

		public override ICharSequence TitleFormatted
		{
			get { return null; }
			set { }
		}

		public override void Finish()
		{
		}

		public override void Invalidate()
		{
		}

		public override void SetSubtitle(int resId)
		{
		}

		public override void SetTitle(int resId)
		{
		}
	}
}
