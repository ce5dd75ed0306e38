using System.Text.RegularExpressions;

namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    /// <summary>
    /// The Data type(s) of the attribute must be directoryString. They are referenced by using special format as follows:
    /// <code>
    /// http://someserver/avatar/{mail:^(.*?)@domain$}.png<br/>
    /// </code>
    /// Where braces indicate an embedded attribute reference, <b>mail</b> is AD attribute name, and regular expression <b>^(.*?)@domain$</b> means this it will match all mail accounts with suffix '@domain'<br/>
    /// Full example would have runtime values of<br/>
    /// <code>
    /// http://someserver/avatar/user@domain.png<br/>
    /// </code>
    /// </summary>
    public class AvatarPattern
    {
        /// <summary>
        /// Greedy: from the first '{' to the last '}', so a pattern can hold only one attribute
        /// reference.
        /// </summary>
        private static readonly Regex CHECK_REGEX = new Regex(@"\{.*\}");

        private readonly bool _isReg;      

        private readonly string _originPattern;

        private readonly string _plainuri;

        private readonly string _prefix;

        private readonly string _postfix;

        private readonly Regex _regex;

        private readonly string _attr;

        public AvatarPattern(string pattern)
        {
            pattern = pattern.Trim();

            _originPattern = pattern;
            // Empty, not null, so Attr is safe to test with IsNullOrEmpty even when the pattern
            // has no braces.
            _postfix = _prefix = _attr = "";

            var match = CHECK_REGEX.Match(pattern);

            if (!match.Success)
            {
                _isReg = false;
                _plainuri = pattern;
                _regex = null;
                return;
            }

            _isReg = true;
            var attrReference = match.Value;
            var index = pattern.IndexOf(attrReference, System.StringComparison.Ordinal);
            _prefix = pattern.Substring(0, index);
            _postfix = pattern.Substring(index + attrReference.Length);
            // Strips the braces; "{mail:^(.*?)@x$}" gives "mail:^(.*?)@x$".
            var value = attrReference.Substring(1, attrReference.Length - 2);
            // Splits at the first ':' only, so the regular expression part may itself contain
            // colons.
            index = value.IndexOf(':');
            if (index < 0)
            {
                _attr = value;
                // With no expression the whole attribute value is placed in the address.
                _regex = new Regex(".*");
                return;
            }
            _attr = value.Substring(0, index).Trim();
            value = value.Substring(index + 1).Trim();
            // An invalid expression throws ArgumentException here, which reaches the caller.
            _regex = new Regex(value);
        }

        internal bool IsReg { get { return _isReg; } }

        public string Attr { get { return _attr; } }

        public string OriginalPattern { get { return _originPattern; } }

        public string ConstructUri(string value)
        {
            if (!IsReg)
            {
                return _plainuri;
            }
            var match = _regex.Match(value);
            if (!match.Success)
            {
                return null;
            }
            // The whole match is used, not a capture group; for "^(.*?)@x$" and "a@x" the inserted
            // text is "a@x".
            return _prefix + match.Value + _postfix;
        }
        
    }
}
