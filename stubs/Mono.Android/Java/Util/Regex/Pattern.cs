// Stand-in for Java.Util.Regex.Pattern and Java.Util.Regex.Matcher of Mono.Android: a compiled
// regular expression and a search over one input, run by .NET's regex engine (the syntax the app
// uses, such as groups, classes and lookahead, is the same in both).
using DotNetRegex = System.Text.RegularExpressions.Regex;
using DotNetMatch = System.Text.RegularExpressions.Match;

namespace Java.Util.Regex
{
    public sealed class Pattern : Java.Lang.Object
    {
        private readonly string _pattern;
        private readonly DotNetRegex _regex;

        private Pattern(string regex)
        {
            _pattern = regex;
            _regex = new DotNetRegex(regex, System.Text.RegularExpressions.RegexOptions.CultureInvariant);
        }

        public static Pattern Compile(string regex)
        {
            if (regex == null)
                throw new Java.Lang.NullPointerException();
            try
            {
                return new Pattern(regex);
            }
            catch (System.ArgumentException e)
            {
                throw new Java.Lang.IllegalArgumentException(e.Message);
            }
        }

        public Matcher Matcher(string input)
        {
            return new Matcher(_regex, input);
        }

        public override string ToString()
        {
            return _pattern;
        }
    }

    public sealed class Matcher : Java.Lang.Object
    {
        private readonly DotNetRegex _regex;
        private readonly string _input;
        private DotNetMatch _match;
        private int _next;

        internal Matcher(DotNetRegex regex, string input)
        {
            _regex = regex;
            _input = input ?? throw new Java.Lang.NullPointerException();
        }

        /// <summary>
        /// Looks for the next match after the previous one (an empty match moves on by one).
        /// </summary>
        public bool Find()
        {
            if (_next > _input.Length)
            {
                _match = null;
                return false;
            }
            var match = _regex.Match(_input, _next);
            if (!match.Success)
            {
                _match = null;
                _next = _input.Length + 1;
                return false;
            }
            _match = match;
            _next = match.Length == 0 ? match.Index + 1 : match.Index + match.Length;
            return true;
        }

        public bool Matches()
        {
            // Unlike Java's matches, which backtracks until the whole input matches, this only
            // checks the leftmost matches found one after another: "a|ab" on "ab" gives false here
            // and true on Android.
            var match = _regex.Match(_input);
            while (match.Success && (match.Index != 0 || match.Length != _input.Length))
                match = match.NextMatch();
            _match = match.Success ? match : null;
            return _match != null;
        }

        public string Group()
        {
            return Group(0);
        }

        public string Group(int group)
        {
            if (_match == null)
                throw new Java.Lang.IllegalStateException("No successful match so far");
            // A group number the pattern lacks gives null here, where Java's Matcher throws
            // IndexOutOfBoundsException.
            var matched = _match.Groups[group];
            return matched.Success ? matched.Value : null;
        }

        public int Start()
        {
            if (_match == null)
                throw new Java.Lang.IllegalStateException("No successful match so far");
            return _match.Index;
        }

        public int End()
        {
            if (_match == null)
                throw new Java.Lang.IllegalStateException("No successful match so far");
            return _match.Index + _match.Length;
        }
    }
}
