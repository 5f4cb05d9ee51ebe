// Stand-in for Android.Text.TextChangedEventArgs of Mono.Android: what a text view's TextChanged
// handlers get: the new text, and that BeforeCount characters from Start were replaced by
// AfterCount.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; private set; }

        public int Start { get; private set; }

        public int BeforeCount { get; private set; }

        public int AfterCount { get; private set; }
    }
}
