/*
 * Parses sample patterns with PatternParser and checks the segments and tokens it builds: the kind
 * each token character gives, literals, lists, ranges and specs, groups and flags, and patterns
 * that must raise PatternSyntaxException.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using تلامس_السقف;

public class PatternParserTests
{
    private static List<Segment> Parse(string pattern)
    {
        PatternParser parser = new PatternParser();
        Assert.True(parser.Parse(pattern));
        return parser.GetSegments();
    }

    private static Token Single(string pattern)
    {
        return Assert.Single(Assert.Single(Parse(pattern)).GetTokens());
    }

    [Fact]
    public void TokenCharactersGiveTheirKinds()
    {
        // Each character is its own token, in order: a English, 0 Number, 9 Chinese, @ Email, .
        // Url, + Mobile, % Telephone, * Punctuation.
        List<Token> tokens = Assert.Single(Parse("a09@.+%*")).GetTokens();
        Assert.Equal(new[] { TokenKind.English, TokenKind.Number, TokenKind.Chinese, TokenKind.Email,
            TokenKind.Url, TokenKind.Mobile, TokenKind.Telephone, TokenKind.Punctuation },
            tokens.Select(token => token.GetKind()));
    }

    [Fact]
    public void LiteralsListsRangesAndSpecs()
    {
        // The inner brackets stay inside one Text token instead of ending it.
        Assert.Equal(TokenKind.Text, Single("[a[b]c]").GetKind());
        Assert.Equal(new[] { "a", "", "b" }, Single("#a,,b#").GetItems());
        Token range = Single("<a-z0>");
        Assert.Equal(TokenKind.CharRange, range.GetKind());
        Assert.Equal(new[] { "az", "00" }, range.GetPairs().Select(pair => $"{pair.GetFirst()}{pair.GetSecond()}"));
        Token named = Single("{name}");
        Assert.Equal(TokenKind.Spec, named.GetKind());
        Assert.Equal("name", named.GetSpec().GetName());
        Assert.Equal(TokenKind.Text, Single("{G?}").GetKind());
        Assert.True(Single("{-abc}").GetSpec().IsStandalone());
        Token attached = Single("a{-xy}");
        Assert.Equal(TokenKind.English, attached.GetKind());
        Assert.False(attached.GetSpec().IsStandalone());
    }

    [Fact]
    public void GroupsAndFlags()
    {
        // 'aa', the group '0' and 'a' become three segments.
        Assert.Equal(3, Parse("aa/0/a").Count);
        Assert.Equal(TokenFlags.CaseSensitive, Assert.Single(Parse("/a0/^")).GetFlags());
        Assert.Equal(TokenFlags.CaseSensitive | TokenFlags.Not, Single("a^!").GetFlags());
        // A second Parse on the same parser starts over: the first call, an unclosed group whose
        // result goes unchecked, leaves no segment behind.
        PatternParser reused = new PatternParser();
        reused.Parse("/a");
        reused.Parse("/a0/^");
        Assert.Equal(TokenFlags.CaseSensitive, Assert.Single(reused.GetSegments()).GetFlags());
    }

    [Theory]
    [InlineData("0^")]
    [InlineData("@!")]
    [InlineData("a~")]
    [InlineData("{name}^")]
    [InlineData("a(0)")]
    [InlineData("a(1,2,3)")]
    [InlineData("b")]
    [InlineData("[abc")]
    [InlineData("#a")]
    [InlineData("{x")]
    [InlineData("\\q")]
    public void BadPatternsAreRejected(string pattern)
    {
        // Each must throw: flags on a number, email, English or spec token, a zero or three-part
        // count, the letter b, an unclosed bracket, list or brace, and a backslash before q.
        Assert.Throws<PatternSyntaxException>(() => new PatternParser().Parse(pattern));
    }
}
