// Stand-in for Android.Text, Android.Text.Style and Android.Text.Method (Mono.Android): spannable text that keeps its
// spans, Html.FromHtml (tags removed, <a href> kept as URLSpan), input filters, text-change event args.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Views;
using Android.Text.Style;
using Java.Lang;

namespace Android.Text
{
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface ISpannable : ISpanned
    {
    }

    public interface IEditable : ICharSequence
    {
    }

    public class SpannableString : Java.Lang.Object, ISpannable
    {
        readonly string _text;
        readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> _spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableString(string source) { _text = source ?? string.Empty; }

        public SpannableString(ICharSequence source)
        {
            _text = source?.ToString() ?? string.Empty;
            if (source is SpannableString other) _spans.AddRange(other._spans);
        }

        public int Length() => _text.Length;
        public override string ToString() => _text;

        /// <summary>
        /// Start and end are not checked, where Android throws IndexOutOfBoundsException when end
        /// is before start or past the text's length.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { RemoveSpan(what); _spans.Add((what, start, end, flags)); }
        public void RemoveSpan(Java.Lang.Object what) => _spans.RemoveAll(s => ReferenceEquals(s.What, what));
        public int GetSpanStart(Java.Lang.Object tag) => _spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.Start).DefaultIfEmpty(-1).First();
        public int GetSpanEnd(Java.Lang.Object tag) => _spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.End).DefaultIfEmpty(-1).First();

        public Java.Lang.Object[] GetSpans(int start, int end, Class type)
            => _spans.Where(s => s.Start < end && s.End > start && (type == null || type.Type.IsInstanceOfType(s.What))).Select(s => s.What).ToArray();
    }

    // Html.FromHtml gives a SpannedString in Android; here a SpannableString with the links as URLSpans.
    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>
        /// The flags are ignored and only a, br, p and div tags matter: bold, italic, headings and
        /// lists add no spans or breaks, where Android styles them and ModeCompact separates blocks
        /// with one newline.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            source ??= string.Empty;
            var text = new StringBuilder();
            var links = new List<(string Url, int Start, int End)>();
            (string Url, int Start)? open = null;
            foreach (Match m in Regex.Matches(source, @"<(/?)([a-zA-Z0-9]+)([^>]*)>|([^<]+)"))
            {
                if (m.Groups[4].Success) { text.Append(WebUtility.HtmlDecode(Regex.Replace(m.Groups[4].Value, @"\s+", " "))); continue; }
                var closing = m.Groups[1].Value == "/";
                var tag = m.Groups[2].Value.ToLowerInvariant();
                if (tag == "a" && !closing)
                {
                    var href = Regex.Match(m.Groups[3].Value, "href\\s*=\\s*[\"']([^\"']*)[\"']", RegexOptions.IgnoreCase);
                    open = (WebUtility.HtmlDecode(href.Groups[1].Value), text.Length);
                }
                else if (tag == "a" && closing && open != null)
                {
                    links.Add((open.Value.Url, open.Value.Start, text.Length));
                    open = null;
                }
                else if (tag == "br") text.Append('\n');
                else if ((tag == "p" || tag == "div") && closing) text.Append("\n\n");
            }
            var spannable = new SpannableString(text.ToString().TrimEnd('\n'));
            foreach (var link in links)
                spannable.SetSpan(new URLSpan(link.Url), link.Start, System.Math.Min(link.End, spannable.Length()), SpanTypes.ExclusiveExclusive);
            return spannable;
        }
    }

    public class TextPaint : Paint
    {
        public bool UnderlineText { get; set; }
    }

    public static class TextUtils
    {
        public sealed class TruncateAt : Java.Lang.Object
        {
            TruncateAt() { }
            public static TruncateAt End { get; } = new TruncateAt();
        }
    }

    public interface IInputFilter
    {
    }

    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { }
    }

    // Android's text layout: the code asks it for line counts and widths.
    public class Layout : Java.Lang.Object
    {
        internal Layout(int lineCount) { LineCount = lineCount; }
        public int LineCount { get; }
        /// <summary>
        /// Each line reports no ellipsis and an end of 0, where Android gives the ellipsized
        /// character count and the offset after the line's last character.
        /// </summary>
        public int GetEllipsisCount(int line) => 0;
        public int GetLineEnd(int line) => 0;
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    internal sealed class Editable : SpannableString, IEditable
    {
        public Editable(string text) : base(text) { }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
    }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(View widget);
        /// <summary>
        /// Only underlines, where Android's ClickableSpan also sets the paint color to its link
        /// color.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds) => ds.UnderlineText = true;
    }

    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
        public override void OnClick(View widget) => widget?.Context?.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}

namespace Org.Xml.Sax
{
    // Stand-in for org.xml.sax (Mono.Android); the Droid only imports the namespace.
    public interface IXMLReader
    {
    }
}

namespace Android.Text
{
    [System.Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
    }
}
