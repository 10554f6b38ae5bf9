// Stand-in for Mono.Android's Android.Views, Android.Widget and Android.Graphics: only the
// members the app calls; views are made by Activity.SetContentView from the layout files.
using Android.Graphics;
using Stubs;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        ShowWhenLocked = 0x80000,
    }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }

    public class View
    {
        public int Id { get; set; }

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Fires FocusChange on every call, even when already focused; Android fires it only when
        /// focus changes.
        /// </summary>
        public void RequestFocus() => FocusChange?.Invoke(this, new FocusChangeEventArgs(true));

        public record FocusChangeEventArgs(bool HasFocus);
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public string Text { get; set; } = "";
        public PaintFlags PaintFlags { get; set; }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public record Toast(string Text)
    {
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new(text);

        public void Show() => Device.Toasts.Add(Text);
    }
}

namespace Android.Graphics
{
    [Flags]
    public enum PaintFlags
    {
        UnderlineText = 8,
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }
}
