/*
 * Turns a pattern string into a list of Segment objects that hold Token objects, and stores the
 * list for GetSegments. Parse walks the string with the shared cursor index. Single characters
 * such as 'a' or '0' become tokens of a fixed kind, while '[', '#', '<' and '{' hand off to
 * helpers that read up to their closing character and leave index there. Modifiers after a token,
 * such as a count in parentheses, a flag, a culture between '&' characters or a template between
 * '>' and '<', change the last token instead of adding one, and relation tells Parse not to add a
 * token for them. A pair of '/' characters groups tokens into their own segment, and modifiers
 * right after the closing '/' apply to that segment. Syntax errors found by the checks are thrown
 * as PatternSyntaxException, mostly with the position of the character that opened the construct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using تلامس_السقف;

/// <summary>
/// Parses a pattern into segments of tokens.
/// </summary>
internal sealed class PatternParser : CultureHelper
{
    /// <summary>
    /// Result of the last Parse, or the list given to SetSegments; null before either has run.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<Segment> segments;
    /// <summary>
    /// Segments finished so far during a Parse; it becomes segments when Parse ends.
    /// </summary>
    private List<Segment> resultList;
    /// <summary>
    /// Segment currently receiving tokens; group-level counts, flags, cultures and char sets are
    /// also written to it.
    /// </summary>
    private Segment result;
    /// <summary>
    /// Cursor shared by Parse and every helper. A helper leaves it on the last character it
    /// consumed, and Parse then steps past that character.
    /// </summary>
    private int index;

    /// <summary>
    /// Set when the current character changed something instead of producing a token, so Parse
    /// skips adding buildToken; it is cleared when the next character starts.
    /// </summary>
    private bool relation = false;
    /// <summary>
    /// True between an opening '/' and its closing '/'; quantity and processingRange read it to
    /// decide whether to target the segment or the last token.
    /// </summary>
    private bool notSeparateLevel = false;

    public PatternParser()
    {
    }

    /// <summary>
    /// The flag characters that applyFlag handles; after a closing '/' they are taken as flags for
    /// the whole group.
    /// </summary>
    private static readonly List<char> flagChars = new List<char>() { '^', '!', '~' };
    /// <summary>
    /// Characters that begin a token or a culture; after a closing '/' the next character being one
    /// of these ends the scan for group modifiers.
    /// </summary>
    private static readonly List<char> charSplitList = new List<char>() { 'a', '0', '9', '@', '.', '+', '%', '*', '[', '#', '<', '&' };

    /// <summary>
    /// Get the parsed segments.
    /// </summary>
    /// <returns>the segments</returns>
    internal List<Segment> GetSegments()
    {
        return segments;
    }

    /// <summary>
    /// Replaces the stored list directly, without parsing.
    /// </summary>
    internal void SetSegments(List<Segment> segments)
    {
        this.segments = segments;
    }

    /// <summary>
    /// Generate the structure.
    /// </summary>
    /// <param name="pattern">pattern.</param>
    /// <returns>true if ok.</returns>
    internal bool Parse(string pattern)
    {
        // All per-parse state is reset here, so one parser instance can run Parse on many
        // patterns.
        relation = false;
        notSeparateLevel = false;

        resultList = new List<Segment>();
        result = new Segment();
        index = 0;

        Token buildToken;

        while (index < pattern.Length)
        {
            if (relation)
            {
                relation = false;
            }

            buildToken = new Token();

            char c = pattern[index];
            // Example: "a0" gives a single segment holding an English token followed by a Number
            // token.
            switch (c)
            {
                case 'a':
                    buildToken.SetKind(TokenKind.English);
                    break;
                case '0':
                    buildToken.SetKind(TokenKind.Number);
                    break;
                case '9':
                    buildToken.SetKind(TokenKind.Chinese);
                    break;
                case '@':
                    buildToken.SetKind(TokenKind.Email);
                    break;
                case '.':
                    buildToken.SetKind(TokenKind.Url);
                    break;
                case '+':
                    buildToken.SetKind(TokenKind.Mobile);
                    break;
                case '%':
                    buildToken.SetKind(TokenKind.Telephone);
                    break;
                case '*':
                    buildToken.SetKind(TokenKind.Punctuation);
                    break;
                // '{' leads either to a char set, when '-' follows, or to a named or generated
                // spec; range decides which.
                case '{':
                    buildToken.SetKind(TokenKind.Spec);
                    range(ref buildToken, pattern);
                    break;
                case '[':
                    buildToken.SetKind(TokenKind.Text);
                    bracketText(ref buildToken, pattern);
                    break;
                case '#':
                    buildToken.SetKind(TokenKind.List);
                    list(ref buildToken, pattern);
                    break;
                case '<':
                    buildToken.SetKind(TokenKind.CharRange);
                    charRange(ref buildToken, pattern);
                    break;
                // The first '/' opens a group and, if the current segment already has tokens,
                // stores it so the group gets a segment of its own.
                case '/':
                    if (!notSeparateLevel)
                    {
                        notSeparateLevel = true;
                        if (result.GetTokens().Count > 0)
                        {
                            resultList.Add(result);
                            result = new Segment();
                        }
                    }
                    else
                    {
                        // A closing '/': a count, flag, culture or '{' spec that follows directly
                        // is applied to the group while notSeparateLevel is still true, which is
                        // what makes quantity write to the segment. Example: "a/0a/(2)" gives
                        // segment [a] and segment [0, a] with min and max 2.
                        if (index != pattern.Length - 1)
                        {
                            if (pattern[index + 1] == '('
                                    || flagChars.Contains(pattern[index + 1])
                                    || pattern[index + 1] == '{'
                                    || pattern[index + 1] == '&')
                            {
                                // Each pass takes at most one count, one flag, one culture and one
                                // range, in that order, and stops at the end of the pattern; it
                                // repeats only while the next character is '(' or a flag.
                                do
                                {
                                    if (index == pattern.Length - 1)
                                    {
                                        break;
                                    }
                                    if (pattern[index + 1] == '(')
                                    {
                                        index++;
                                        quantity(pattern);
                                    }
                                    if (index == pattern.Length - 1)
                                    {
                                        break;
                                    }
                                    if (flagChars.Contains(pattern[index + 1]))
                                    {
                                        index++;
                                        applyFlag(pattern, true);
                                    }
                                    if (index == pattern.Length - 1)
                                    {
                                        break;
                                    }
                                    if (pattern[index + 1] == '&')
                                    {
                                        index++;
                                        culture(pattern, true);
                                    }
                                    if (index == pattern.Length - 1)
                                    {
                                        break;
                                    }
                                    if (pattern[index + 1] == '{')
                                    {
                                        // A fresh token of kind None marks this as a group
                                        // modifier: a char set goes to the segment through
                                        // SetSpec, while a named spec that stays a Spec makes
                                        // processingRange store the group first, so the spec ends
                                        // up in a segment of its own.
                                        Token groupToken = new Token();
                                        index++;
                                        range(ref groupToken, pattern);
                                    }
                                    if (index == pattern.Length - 1)
                                    {
                                        break;
                                    }
                                    if (charSplitList.Contains(pattern[index + 1]))
                                    {
                                        break;
                                    }
                                } while ((pattern[index + 1] == '(' || flagChars.Contains(pattern[index + 1]))
                                        && pattern[index + 1] != '{'
                                        && pattern[index + 1] != '&');
                            }
                        }
                        // The group segment is stored even when it has no tokens, and the group
                        // level is closed.
                        resultList.Add(result);
                        result = new Segment();
                        notSeparateLevel = false;
                    }
                    // The '/' itself never produces a token.
                    relation = true;
                    break;
                case '&':
                    culture(pattern, false);
                    relation = true;
                    break;
                // Outside brackets, only \n and \t are accepted escapes; any other character after
                // '\' throws, with the position of the backslash.
                case '\\':
                    buildToken.SetKind(TokenKind.Text);
                    index++;	// 跳过'\'
                    if (pattern[index] == 'n')
                    {
                        buildToken.SetText(Environment.NewLine);
                    }
                    else if (pattern[index] == 't')
                    {
                        buildToken.SetText(StringResources.ix(-1656546649));
                    }
                    else
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546641), pattern[index], (index - 1)));
                    }
                    break;
                case '!':
                case '^':
                case '~':
                    applyFlag(pattern, false);
                    relation = true;
                    break;
                case '(':
                    quantity(pattern);
                    relation = true;
                    break;
                case '>':
                    category(pattern);
                    relation = true;
                    break;
                // Any other character, including a stray ')', '}' or ']', is a syntax error
                // reported with its position.
                default:
                    throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546589), pattern[index], index));
            }

            // Only token-producing characters reach this; rangeInner sets relation itself because
            // it has already placed or attached its set.
            if (!relation)
            {
                result.GetTokens().Add(buildToken);
            }
            // Steps past the last character consumed; helpers leave index on their closing
            // character.
            index++;
        }

        // A trailing segment is kept only if it has tokens, so a pattern ending in a closing '/'
        // adds no empty segment.
        if (result.GetTokens().Count > 0)
        {
            resultList.Add(result);
        }
        SetSegments(resultList);
        // Parse either returns true or throws; it never returns false.
        return true;
    }

    /// <summary>
    /// store is the position of '{' for error messages. "{-" moves index onto the '-' and reads a
    /// char set; anything else is read as a named or generated spec.
    /// </summary>
    private void range(ref Token buildToken, string pattern)
    {
        int store = index;
        if (pattern[index + 1] == '-')
        {
            index++;
            rangeInner(ref buildToken, pattern, store);
        }
        else
        {
            processingRange(ref buildToken, pattern, store);
        }
    }

    private void rangeInner(ref Token buildToken, string pattern, int store)
    {
        PatternSpec spec;
        StringBuilder text_temp;
        Token previous = null;
        spec = new PatternSpec();
        text_temp = new StringBuilder();
        spec.SetKind(SpecKind.CharSet);
        // index is 1 only when "{-" opens the whole pattern, so result.GetTokens() has no earlier
        // token. Otherwise the last token in result.GetTokens() is taken and must have a null
        // GetSpec().
        if (index == 1)
        {
            spec.SetStandalone(true);
        }
        else
        {
            previous = result.GetTokens()[result.GetTokens().Count - 1];
            if (previous.GetSpec() != null)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546766), store));
            }
            spec.SetStandalone(false);
        }

        // At least one character must follow the '-'.
        if (index + 1 >= pattern.Length)
        {
            throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546689), store));
        }

        // Reads up to the first unescaped '}'. A '{' is kept literally, and \}, \\ and \- give
        // those characters; any other escape throws. Example: "0{-abc}" attaches the set a, b, c
        // to the Number token, since buildToken's kind is Spec and previous is the '0' token.
        bool reading = true;
        while (reading)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546689), store));
            }

            char nc = pattern[index];
            switch (nc)
            {
                case '{':
                    text_temp.Append(pattern[index]);
                    break;
                case '\\':
                    index++;
                    if (pattern[index] == '}')
                    {
                        text_temp.Append('}');
                    }
                    else if (pattern[index] == '\\')
                    {
                        text_temp.Append('\\');
                    }
                    else if (pattern[index] == '-')
                    {
                        text_temp.Append('-');
                    }
                    else
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546641), pattern[index], (index - 1)));
                    }
                    break;
                case '}':
                    reading = false;
                    break;
                default:
                    text_temp.Append(pattern[index]);
                    break;
            }
        }

        spec.SetChars(text_temp.ToString().ToCharArray());
        // Three outcomes: when spec.IsStandalone() holds, the set becomes its own token; a token
        // whose GetKind() is TokenKind.None passes it to result.SetSpec; otherwise it goes onto
        // previous. Calls from Parse set the kind to Spec first, so they never take the None branch.
        if (spec.IsStandalone())
        {
            buildToken.SetSpec(spec);
            result.GetTokens().Add(buildToken);
        }
        else if (buildToken.GetKind() == TokenKind.None)
        {
            result.SetSpec(spec);
        }
        else
        {
            previous.SetSpec(spec);
            // Removing and re-adding keeps previous as the last token of the segment.
            result.GetTokens().RemoveAt(result.GetTokens().Count - 1);
            result.GetTokens().Add(previous);
        }
        // Stops Parse from adding buildToken, which was either added above or not needed.
        relation = true;
    }

    /// <summary>
    /// After '{', a first character of G or T gives a generated value with an optional ':' format
    /// and an optional '?' just before '}'. Any other first character starts a plain name read up
    /// to '}'. kind stays 'x' for a plain name, so neither generated branch below runs for it.
    /// </summary>
    private void processingRange(ref Token buildToken, string pattern, int store)
    {
        string resultString;
        bool flag = false;
        bool immediate = false;
        PatternSpec spec = new PatternSpec();
        spec.SetKind(SpecKind.Named);
        StringBuilder name = new StringBuilder();
        StringBuilder text_temp = new StringBuilder();
        char kind = 'x';

        while (!flag)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546689), store));
            }

            char nc = pattern[index];
            switch (nc)
            {
                // A name that starts with G or T always comes here, so "{Tag}" throws at the 'a'.
                case 'G':
                case 'T':
                    kind = pattern[index];
                    index++;
                    if (index >= pattern.Length)
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546689), store));
                    }

                    if (pattern[index] == '}')
                    {
                        flag = true;
                    }
                    else if (pattern[index] == '?')
                    {
                        // '?' must be followed directly by '}'; it makes the value immediate,
                        // which means it is produced during parsing.
                        if (pattern[index + 1] != '}')
                        {
                            throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546412), (index + 1)));
                        }
                        immediate = true;
                        flag = true;
                        index++;
                    }
                    else if (pattern[index] == ':')
                    {
                        spec.SetName(kind.ToString());
                        // Collects format characters up to '}'. A '?' is not stored, and the loop
                        // goes on to the '}' after it. An empty format throws, so "{T:?}" fails.
                        while (!flag)
                        {
                            index++;
                            if (index >= pattern.Length)
                            {
                                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546689), store));
                            }

                            if (pattern[index] == '}')
                            {
                                if (text_temp.Length < 1)
                                {
                                    throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546353), index));
                                }
                                flag = true;
                            }
                            else if (pattern[index] == '?')
                            {
                                if (pattern[index + 1] != '}')
                                {
                                    throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546412), (index + 1)));
                                }
                                immediate = true;
                            }
                            else
                            {
                                text_temp.Append(pattern[index]);
                            }
                        }
                    }
                    else
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546556), pattern[index], index));
                    }
                    break;
                // The first character has already been read here; it starts the name, and the rest
                // up to '}' is appended.
                default:
                    name.Append(pattern[index]);
                    for (; ; )
                    {
                        index++;
                        if (index >= pattern.Length)
                        {
                            throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546689), store));
                        }
                        if (pattern[index] == '}')
                        {
                            break;
                        }
                        name.Append(pattern[index]);
                    }
                    spec.SetName(name.ToString());
                    if (string.IsNullOrEmpty(spec.GetName()))
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546495), store));
                    }
                    flag = true;
                    break;
            }
        }

        resultString = text_temp.ToString();
        // For G, a non-empty format must equal one of five accepted strings from StringResources,
        // or the parse fails. With '?', the token becomes Text holding a new Guid in that format,
        // or in the default format when none was given.
        if (kind == 'G')
        {
            spec.SetName(StringResources.ix(-1656545780));
            if (!string.IsNullOrEmpty(resultString))
            {
                if (!string.Equals(StringResources.ix(-1656545894), resultString, StringComparison.CurrentCulture)
                        && !string.Equals(StringResources.ix(-1656547665), resultString, StringComparison.CurrentCulture)
                        && !string.Equals(StringResources.ix(-1656547649), resultString, StringComparison.CurrentCulture)
                        && !string.Equals(StringResources.ix(-1656548216), resultString, StringComparison.CurrentCulture)
                        && !string.Equals(StringResources.ix(-1656545918), resultString, StringComparison.CurrentCulture))
                {
                    throw new PatternSyntaxException(StringResources.ix(-1656545910) + resultString + StringResources.ix(-1656545994));
                }
                if (immediate)
                {
                    buildToken.SetKind(TokenKind.Text);
                    buildToken.SetText(Guid.NewGuid().ToString(resultString));
                    spec = null;
                }
            }
            else if (immediate)
            {
                buildToken.SetKind(TokenKind.Text);
                buildToken.SetText(Guid.NewGuid().ToString());
                spec = null;
            }
        }
        else if (kind == 'T')
        {
            // For T, any format is accepted here. With '?', the token becomes Text holding the
            // current local time formatted during parsing, so "{T:yyyy?}" yields the four-digit
            // year as literal text.
            spec.SetName(StringResources.ix(-1656545789));
            if (!string.IsNullOrEmpty(resultString))
            {
                if (immediate)
                {
                    buildToken.SetKind(TokenKind.Text);
                    buildToken.SetText(DateTime.Now.ToString(resultString));
                    spec = null;
                }
            }
            else if (immediate)
            {
                buildToken.SetKind(TokenKind.Text);
                buildToken.SetText(DateTime.Now.ToString());
                spec = null;
            }
        }

        // spec is null for an immediate value, so such a Text token carries no spec.
        buildToken.SetSpec(spec);
        // Parse sets kind Spec before calling range, so kind None means the throwaway token from a
        // closing '/'. The group is still open at that point, so its segment is stored and a new
        // one starts holding this token.
        if (buildToken.GetKind() == TokenKind.None)
        {
            buildToken.SetKind(TokenKind.Spec);
            if (notSeparateLevel)
            {
                resultList.Add(result);
                result = new Segment();
                result.GetTokens().Add(buildToken);
                relation = true;
            }
        }
    }

    private void applyFlag(string pattern, bool group)
    {
        // With group false the flag goes to the last token in result.GetTokens(); with group true it
        // goes to the segment and no kind is checked. Email and Spec tokens accept no flag at all.
        Token tempToken = null;
        // c is the flag character at index; only that one character is consumed.
        char c = pattern[index];
        if (!group)
        {
            tempToken = result.GetTokens()[result.GetTokens().Count - 1];
            if (tempToken.GetKind() == TokenKind.Email || tempToken.GetKind() == TokenKind.Spec)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656547093), c, index));
            }
        }

        switch (c)
        {
            // 区分大小写
            case '^':
                // Case sensitivity is refused on Number, Chinese and Telephone tokens.
                if (!group)
                {
                    if (tempToken.GetKind() == TokenKind.Number
                            || tempToken.GetKind() == TokenKind.Chinese
                            || tempToken.GetKind() == TokenKind.Telephone)
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656547239), c, index));
                    }
                    tempToken.SetFlags(tempToken.GetFlags() | TokenFlags.CaseSensitive);
                }
                else
                {
                    result.SetFlags(result.GetFlags() | TokenFlags.CaseSensitive);
                }
                break;
            // 非匹配
            case '!':
                // Not is refused on Number, Chinese, Email and Telephone tokens.
                if (!group)
                {
                    if (tempToken.GetKind() == TokenKind.Number
                            || tempToken.GetKind() == TokenKind.Chinese
                            || tempToken.GetKind() == TokenKind.Email
                            || tempToken.GetKind() == TokenKind.Telephone)
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656547239), c, index));
                    }
                    tempToken.SetFlags(tempToken.GetFlags() | TokenFlags.Not);
                }
                else
                {
                    result.SetFlags(result.GetFlags() | TokenFlags.Not);
                }
                break;
            // 可有可无
            case '~':
                // Optional is refused on English, Email and Mobile tokens. Flags are combined with
                // OR, so "0~~" equals "0~", and "a^!" gives CaseSensitive together with Not.
                if (!group)
                {
                    if (tempToken.GetKind() == TokenKind.English
                            || tempToken.GetKind() == TokenKind.Email
                            || tempToken.GetKind() == TokenKind.Mobile)
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656547239), c, index));
                    }
                    tempToken.SetFlags(tempToken.GetFlags() | TokenFlags.Optional);
                }
                else
                {
                    result.SetFlags(result.GetFlags() | TokenFlags.Optional);
                }
                break;
        }
    }

    /// <summary>
    /// 量词
    /// </summary>
    /// <param name="pattern">pattern</param>
    private void quantity(string pattern)
    {
        // Reads a repeat count between '(' and ')' and stores it as min and max.
        Token tempToken;
        int min, max, store, ct;
        string quantityString;
        string[] quantity;
        int temp;
        bool flag = false;
        // store is the position of '(' for error messages.
        store = index;
        ct = 0;
        StringBuilder text_temp = new StringBuilder();
        tempToken = null;
        // Outside a group, the count goes to the last token, which must not be a standalone char
        // set such as one from a pattern starting with "{-".
        if (!notSeparateLevel)
        {
            tempToken = result.GetTokens()[result.GetTokens().Count - 1];
            if (tempToken.GetKind() == TokenKind.Spec && tempToken.GetSpec() != null && tempToken.GetSpec().IsStandalone())
            {
                throw new PatternSyntaxException(StringResources.ix(-1656546829));
            }
        }

        // Only digits and at most one comma may appear before ')'; a second comma or any other
        // character throws.
        while (!flag)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546872), store));
            }
            char nc = pattern[index];
            switch (nc)
            {
                case ',':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    if (pattern[index] == ',')
                    {
                        // 多个逗号
                        ct++;
                        if (ct > 1)
                        {
                            throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546952), index));
                        }
                    }
                    text_temp.Append(pattern[index]);
                    break;
                case ')':
                    flag = true;
                    break;
                default:
                    throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546995), pattern[index], index));
            }
        }

        min = 0;
        max = 0;
        quantityString = text_temp.ToString();
        // In the comma form, the part before the comma is min, or 0 if empty, and the part after
        // is max. "(2,5)" gives 2 to 5, "(,3)" gives 0 to 3, and a min above max throws.
        if (quantityString.Contains(StringResources.ix(-1656548908)))
        {
            quantity = quantityString.Split(new char[] { ',' });
            if (string.IsNullOrEmpty(quantity[0]))
            {
                min = 0;
            }
            else
            {
                min = int.Parse(quantity[0]);
            }
            max = int.Parse(quantity[1]);
            if (min > max)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656551780), store, index));
            }
        }
        else
        {
            // A single number sets both bounds, so "(3)" means exactly 3; "(0)" throws.
            temp = int.Parse(quantityString);
            if (temp == 0)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656551922), store, index));
            }
            min = temp;
            max = temp;
        }

        // Inside a group the count goes to the segment through result.SetMin and result.SetMax,
        // otherwise to the last token.
        if (notSeparateLevel)
        {
            result.SetMin(min);
            result.SetMax(max);
        }
        else
        {
            tempToken.SetMin(min);
            tempToken.SetMax(max);
        }
    }

    /// <summary>
    /// Reads literal text up to the ']' that matches the opening '['. Nested brackets are counted
    /// and kept in the text, so "[a[b]c]" gives "a[b]c" as depth goes 1, 2, 1, 0. An unclosed '['
    /// throws with its position.
    /// </summary>
    private void bracketText(ref Token buildToken, string pattern)
    {
        StringBuilder text_temp;
        int depth;
        bool flag = false;
        depth = 1;
        int store = index;
        text_temp = new StringBuilder();

        while (!flag)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656551522), store));
            }

            char nc = pattern[index];
            switch (nc)
            {
                case '[':
                    depth++;
                    text_temp.Append(pattern[index]);
                    break;
                // Escapes \n, \t, \] and \\ are accepted; any other escape throws.
                case '\\':
                    index++;
                    if (pattern[index] == 'n')
                    {
                        text_temp.Append(Environment.NewLine);
                    }
                    else if (pattern[index] == 't')
                    {
                        text_temp.Append('\t');
                    }
                    else if (pattern[index] == ']')
                    {
                        text_temp.Append(']');
                    }
                    else if (pattern[index] == '\\')
                    {
                        text_temp.Append('\\');
                    }
                    else
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546641), pattern[index], store));
                    }
                    break;
                case ']':
                    depth--;
                    if (depth == 0)
                    {
                        buildToken.SetText(text_temp.ToString());
                        flag = true;
                    }
                    else
                    {
                        text_temp.Append(pattern[index]);
                    }
                    break;
                default:
                    text_temp.Append(pattern[index]);
                    break;
            }
        }
    }

    /// <summary>
    /// Reads items between '#' characters, separated by unescaped commas. "#a,b#" gives "a" and
    /// "b", "##" gives one empty item, and "#a,#" gives "a" and an empty item.
    /// </summary>
    private void list(ref Token buildToken, string pattern)
    {
        StringBuilder text_temp;
        bool flag = false;
        int store = index;
        text_temp = new StringBuilder();
        // Items are appended to any list the token already has.
        if (buildToken.GetItems() == null)
        {
            buildToken.SetItems(new List<string>());
        }

        while (!flag)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656551630), store));
            }

            char nc = pattern[index];
            switch (nc)
            {
                // Escapes \n, \t, \#, \\ and \, put those characters inside an item.
                case '\\':
                    index++;
                    if (pattern[index] == 'n')
                    {
                        text_temp.Append(Environment.NewLine);
                    }
                    else if (pattern[index] == 't')
                    {
                        text_temp.Append('\t');
                    }
                    else if (pattern[index] == '#')
                    {
                        text_temp.Append('#');
                    }
                    else if (pattern[index] == '\\')
                    {
                        text_temp.Append('\\');
                    }
                    else if (pattern[index] == ',')
                    {
                        text_temp.Append(',');
                    }
                    else
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546641), pattern[index], store));
                    }
                    break;
                case ',':
                    buildToken.GetItems().Add(text_temp.ToString());
                    // Clears the builder so the next item starts empty.
                    text_temp.Length = 0;
                    break;
                case '#':
                    buildToken.GetItems().Add(text_temp.ToString());
                    flag = true;
                    break;
                default:
                    text_temp.Append(pattern[index]);
                    break;
            }
        }
    }

    /// <summary>
    /// 字符范围
    /// </summary>
    /// <param name="buildToken">buildToken</param>
    /// <param name="pattern">pattern</param>
    private void charRange(ref Token buildToken, string pattern)
    {
        // Reads character pairs up to '>'. "x-y" gives the pair (x, y), and a lone character x
        // gives (x, x), so "<a-z0>" gives (a, z) and (0, 0). Only \\ and \> are escapes, and
        // either may start a range.
        CharPair pair;
        char escapeChar;
        bool flag = false;
        int store = index;
        // Pairs are appended to any list the token already has.
        if (buildToken.GetPairs() == null)
        {
            buildToken.SetPairs(new List<CharPair>());
        }

        while (!flag)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656551580), store));
            }

            char nc = pattern[index];
            switch (nc)
            {
                case '\\':
                    index++;
                    if (pattern[index] == '\\')
                    {
                        escapeChar = '\\';
                    }
                    else if (pattern[index] == '>')
                    {
                        escapeChar = '>';
                    }
                    else
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546641), pattern[index], store));
                    }

                    // After an escape, index is still on the escaped character, so it becomes the
                    // first end; the character after '-' is the second end, taken as it stands.
                    if (pattern[index + 1] == '-')
                    {
                        pair = default(CharPair);
                        pair.SetFirst(pattern[index]);
                        index++;
                        index++;
                        pair.SetSecond(pattern[index]);
                        buildToken.GetPairs().Add(pair);
                    }
                    else
                    {
                        pair = default(CharPair);
                        pair.SetFirst(escapeChar);
                        pair.SetSecond(escapeChar);
                        buildToken.GetPairs().Add(pair);
                    }
                    break;
                case '>':
                    flag = true;
                    break;
                default:
                    if (pattern[index + 1] == '-')
                    {
                        pair = default(CharPair);
                        pair.SetFirst(pattern[index]);
                        index++;
                        index++;
                        pair.SetSecond(pattern[index]);
                        buildToken.GetPairs().Add(pair);
                    }
                    else
                    {
                        pair = default(CharPair);
                        pair.SetFirst(pattern[index]);
                        pair.SetSecond(pattern[index]);
                        buildToken.GetPairs().Add(pair);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reads a culture name up to the next '&amp;', trims and lowercases it, and requires
    /// CultureHelper.IsValid to accept it; "a&amp; EN-us &amp;" stores "en-us" on the English
    /// token. With group true, the name goes to the segment; otherwise a standalone spec token is
    /// refused.
    /// </summary>
    private void culture(string pattern, bool group)
    {
        Token tempToken;
        string cultureName;
        bool flag = false;
        int store = index;
        StringBuilder text_temp = new StringBuilder();
        tempToken = null;
        if (!group)
        {
            tempToken = result.GetTokens()[result.GetTokens().Count - 1];
            if (tempToken.GetKind() == TokenKind.Spec && tempToken.GetSpec().IsStandalone())
            {
                throw new PatternSyntaxException(StringResources.ix(-1656552300));
            }
        }

        while (!flag)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656552226), store));
            }
            if (pattern[index] == '&')
            {
                flag = true;
            }
            else
            {
                text_temp.Append(pattern[index]);
            }
        }

        cultureName = text_temp.ToString().Trim().ToLower();
        if (!CultureHelper.IsValid(cultureName))
        {
            throw new PatternSyntaxException(string.Format(StringResources.ix(-1656552352), cultureName, store));
        }
        if (group)
        {
            result.SetCultureName(cultureName);
        }
        else
        {
            tempToken.SetCultureName(cultureName);
        }
    }

    /// <summary>
    /// Reads text from '&gt;' up to the next unescaped '&lt;' and sets it as a Template spec on the
    /// last token. The text must contain a marker string from StringResources, or the parse fails.
    /// Standalone spec tokens are refused, and there is no group form of this modifier.
    /// </summary>
    private void category(string pattern)
    {
        StringBuilder text_temp;
        Token tempToken;
        int store;
        bool flag = false;
        string text;
        PatternSpec spec;
        store = index;
        text_temp = new StringBuilder();
        tempToken = result.GetTokens()[result.GetTokens().Count - 1];
        if (tempToken.GetKind() == TokenKind.Spec && tempToken.GetSpec() != null && tempToken.GetSpec().IsStandalone())
        {
            throw new PatternSyntaxException(StringResources.ix(-1656552042));
        }

        while (!flag)
        {
            index++;
            if (index >= pattern.Length)
            {
                throw new PatternSyntaxException(string.Format(StringResources.ix(-1656551973), store));
            }

            char nc = pattern[index];
            switch (nc)
            {
                // Escapes \n, \t, \< and \\ are accepted; any other escape throws.
                case '\\':
                    index++;
                    if (pattern[index] == 'n')
                    {
                        text_temp.Append(Environment.NewLine);
                    }
                    else if (pattern[index] == 't')
                    {
                        text_temp.Append('\t');
                    }
                    else if (pattern[index] == '<')
                    {
                        text_temp.Append('<');
                    }
                    else if (pattern[index] == '\\')
                    {
                        text_temp.Append('\\');
                    }
                    else
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656546641), pattern[index], store));
                    }
                    break;
                case '<':
                    text = text_temp.ToString();
                    if (!text.Contains(StringResources.ix(-1656546196)))
                    {
                        throw new PatternSyntaxException(string.Format(StringResources.ix(-1656552070), store));
                    }
                    spec = new PatternSpec();
                    spec.SetKind(SpecKind.Template);
                    spec.SetTemplate(text);
                    // The template becomes the last token's spec, so a later '>' on the same token
                    // sets it again.
                    tempToken.SetSpec(spec);
                    flag = true;
                    break;
                default:
                    text_temp.Append(pattern[index]);
                    break;
            }
        }
    }
}
