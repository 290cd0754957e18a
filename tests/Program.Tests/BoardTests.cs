/*
 * Tests Launcher.Move on two pieces at cells 32 and 67, and BoardRenderer input and output with
 * Console redirected to in-memory streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class BoardTests
{
    private static List<Piece> Pieces()
    {
        Piece first = new Piece("x", 1);
        first.SetCell(new CellData(32, null, null));
        Piece second = new Piece("y", 2);
        second.SetCell(new CellData(67, null, null));
        return new List<Piece> { first, second };
    }

    [Fact]
    public void MoveTakesThePieceToItsNewCell()
    {
        List<Piece> pieces = Pieces();
        Launcher.Move(pieces, "32 43");
        Assert.Equal(43, pieces[0].GetCell().GetIndex());
    }

    /// <summary>
    /// Each case must throw and leave both pieces in place: 55 is empty, 67 is taken, 49 names
    /// column 9, and '32' is a single cell.
    /// </summary>
    [Theory]
    [InlineData("55 44")]
    [InlineData("32 67")]
    [InlineData("32 49")]
    [InlineData("32")]
    public void MoveTheBoardCannotTakeLeavesThePieces(string move)
    {
        List<Piece> pieces = Pieces();
        Assert.Throws<BoardException>(() => Launcher.Move(pieces, move));
        Assert.Equal(32, pieces[0].GetCell().GetIndex());
        Assert.Equal(67, pieces[1].GetCell().GetIndex());
    }

    [Fact]
    public void ReadInputRefusesAnEmptyLineAndDrawPiecesWritesSymbols()
    {
        // Saved and restored in finally, so later tests see the real console even when an
        // assertion throws.
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out;
        StringWriter output = new StringWriter();
        try
        {
            Console.SetIn(new StringReader("\nab\n"));
            Console.SetOut(output);
            BoardRenderer renderer = new BoardRenderer();
            // The empty first line is passed over and the next one comes back upper-cased, so 'ab'
            // returns as 'AB'.
            Assert.Equal("AB", renderer.ReadInput("?"));
            Assert.Contains(StringResources.ix(-1656547782), output.ToString());
            renderer.DrawPieces(Pieces());
        }
        finally
        {
            Console.SetIn(oldIn);
            Console.SetOut(oldOut);
        }
        Assert.Contains("x", output.ToString());
        Assert.Contains("y", output.ToString());
    }
}
