// Stand-in for the Android runtime (Mono.Android, only on a phone): the Java exception type that the
// app catches, and the toast, printed as "[toast] text".
using System;

namespace Java.Lang
{
    public class IndexOutOfBoundsException : Exception
    {
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Console.WriteLine("[toast] " + text);
        }
    }
}
