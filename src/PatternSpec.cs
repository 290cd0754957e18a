/*
 * Holds one spec as five private fields that callers fill through setters, each storing its value
 * unchanged. Only the standalone flag and the name can be read back here; the kind, characters and
 * template have setters but no getters in this class.
 */
using System.Diagnostics;

namespace تلامس_السقف
{
    /// <summary>
    /// What a spec is: a character set "{-...}", a named, GUID or time spec "{...}", or a template
    /// ">...<".
    /// </summary>
    internal enum SpecKind
    {
        CharSet,
        Named,
        Template
    }

    /// <summary>
    /// The spec of a token or segment.
    /// </summary>
    internal sealed class PatternSpec
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SpecKind kind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool standalone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private char[] chars;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string template;

        /// <summary>
        /// Each field is set on its own, and nothing here keeps them consistent, so a Template spec
        /// can still hold characters.
        /// </summary>
        internal void SetKind(SpecKind value)
        {
            kind = value;
        }

        internal bool IsStandalone()
        {
            return standalone;
        }

        internal void SetStandalone(bool value)
        {
            standalone = value;
        }

        /// <summary>
        /// Keeps the caller's array reference rather than a copy, so later changes to that array
        /// show through here.
        /// </summary>
        internal void SetChars(char[] value)
        {
            chars = value;
        }

        internal string GetName()
        {
            return name;
        }

        internal void SetName(string value)
        {
            name = value;
        }

        internal void SetTemplate(string value)
        {
            template = value;
        }
    }
}
