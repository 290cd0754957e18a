/*
 * Holds one parsed segment: its tokens plus the spec, count bounds, flags and culture the parser
 * sets on it. Only the token list and the flags can be read back here; spec, min, max and culture
 * have setters alone.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace تلامس_السقف
{
    /// <summary>
    /// A run of tokens; a group "/.../" is a segment of its own, with its spec, counts, flags and
    /// culture.
    /// </summary>
    internal sealed class Segment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Token> tokens = new List<Token>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PatternSpec spec;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int min;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int max;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TokenFlags flags;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cultureName;

        /// <summary>
        /// Returns the list itself, not a copy, so the parser fills a segment by adding to it; the
        /// list is created with the segment and is not reassigned here.
        /// </summary>
        internal List<Token> GetTokens()
        {
            return tokens;
        }

        internal void SetSpec(PatternSpec value)
        {
            spec = value;
        }

        internal void SetMin(int value)
        {
            min = value;
        }

        internal void SetMax(int value)
        {
            max = value;
        }

        internal TokenFlags GetFlags()
        {
            return flags;
        }

        internal void SetFlags(TokenFlags value)
        {
            flags = value;
        }

        internal void SetCultureName(string value)
        {
            cultureName = value;
        }
    }
}
