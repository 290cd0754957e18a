/*
 * Describes one pattern token: its kind, its '^', '!' and '~' flags, count bounds, culture and a
 * payload that depends on the kind, such as literal text, list items, character pairs or a spec.
 * Every field starts at its default and is filled through setters, so a list or spec that was
 * never set reads back null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace تلامس_السقف
{
    /// <summary>
    /// The kind of a token; None until the parser sets one.
    /// </summary>
    internal enum TokenKind
    {
        None,
        English,
        Number,
        Chinese,
        Email,
        Url,
        Mobile,
        Telephone,
        Punctuation,
        Spec,
        Text,
        List,
        CharRange
    }

    /// <summary>
    /// Flags set by '^', '!' and '~'; the parser ORs them together.
    /// </summary>
    [Flags]
    internal enum TokenFlags
    {
        /// <summary>
        /// Powers of two, so ORing several marks keeps each one; 'a^!' gives CaseSensitive | Not,
        /// which is 3.
        /// </summary>
        CaseSensitive = 1,
        Not = 2,
        Optional = 4
    }

    /// <summary>
    /// One token of a segment.
    /// </summary>
    internal sealed class Token
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TokenKind kind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string text;

        /// <summary>
        /// For '#a,,b#' the parser stores a, an empty string and b, so the empty entry between the
        /// two commas is kept.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> items;

        /// <summary>
        /// Each pair is a first and a second character; in '&lt;a-z0&gt;' the lone 0 becomes the
        /// pair 0–0 beside a–z.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<CharPair> pairs;

        /// <summary>
        /// A spec can sit on a token of another kind: in 'a{-xy}' the English token carries it and
        /// IsStandalone is false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PatternSpec spec;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TokenFlags flags;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int min;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int max;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cultureName;

        internal TokenKind GetKind()
        {
            return kind;
        }

        internal void SetKind(TokenKind value)
        {
            kind = value;
        }

        internal void SetText(string value)
        {
            text = value;
        }

        internal List<string> GetItems()
        {
            return items;
        }

        internal void SetItems(List<string> value)
        {
            items = value;
        }

        internal List<CharPair> GetPairs()
        {
            return pairs;
        }

        internal void SetPairs(List<CharPair> value)
        {
            pairs = value;
        }

        internal PatternSpec GetSpec()
        {
            return spec;
        }

        internal void SetSpec(PatternSpec value)
        {
            spec = value;
        }

        internal TokenFlags GetFlags()
        {
            return flags;
        }

        internal void SetFlags(TokenFlags value)
        {
            flags = value;
        }

        internal void SetMin(int value)
        {
            min = value;
        }

        internal void SetMax(int value)
        {
            max = value;
        }

        internal void SetCultureName(string value)
        {
            cultureName = value;
        }
    }
}
