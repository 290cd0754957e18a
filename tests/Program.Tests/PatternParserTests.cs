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
        return Assert.Single(Assert.Single(Parse(pattern)).kp());
    }

    [Fact]
    public void TokenCharactersGiveTheirKinds()
    {
        List<Token> tokens = Assert.Single(Parse("a09@.+%*")).kp();
        Assert.Equal(new[] { TokenKind.English, TokenKind.Number, TokenKind.Chinese, TokenKind.Email,
            TokenKind.Url, TokenKind.Mobile, TokenKind.Telephone, TokenKind.Punctuation },
            tokens.Select(token => token.kb()));
    }

    [Fact]
    public void LiteralsListsRangesAndSpecs()
    {
        Assert.Equal(TokenKind.Text, Single("[a[b]c]").kb());
        Assert.Equal(new[] { "a", "", "b" }, Single("#a,,b#").lt());
        Token range = Single("<a-z0>");
        Assert.Equal(TokenKind.CharRange, range.kb());
        Assert.Equal(new[] { "az", "00" }, range.lu().Select(pair => $"{pair.GetFirst()}{pair.GetSecond()}"));
        Token named = Single("{name}");
        Assert.Equal(TokenKind.Spec, named.kb());
        Assert.Equal("name", named.lv().lm());
        Assert.Equal(TokenKind.Text, Single("{G?}").kb());
        Assert.True(Single("{-abc}").lv().lo());
        Token attached = Single("a{-xy}");
        Assert.Equal(TokenKind.English, attached.kb());
        Assert.False(attached.lv().lo());
    }

    [Fact]
    public void GroupsAndFlags()
    {
        Assert.Equal(3, Parse("aa/0/a").Count);
        Assert.Equal(TokenFlags.CaseSensitive, Assert.Single(Parse("/a0/^")).fv());
        Assert.Equal(TokenFlags.CaseSensitive | TokenFlags.Not, Single("a^!").lq());
        PatternParser reused = new PatternParser();
        reused.Parse("/a");
        reused.Parse("/a0/^");
        Assert.Equal(TokenFlags.CaseSensitive, Assert.Single(reused.GetSegments()).fv());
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
        Assert.Throws<PatternSyntaxException>(() => new PatternParser().Parse(pattern));
    }
}
