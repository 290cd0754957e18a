/*
 * Draws an eight-by-eight board and a status panel on the console, and reads typed input into that
 * panel. DrawScreen builds the board frame in a fixed order: labels, then dividers, then grid
 * lines, then filled blocks. RedrawBoard repaints every square and then the pieces. ReadInput,
 * ShowError and ClearStatusArea share rows 19 to 22 of the panel, which starts at x 75. A piece's
 * position comes from a CellData index that packs row and column as two decimal digits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading;

internal static class Workers
{
    /// <summary>
    /// Keeps the state it was built with and the managed id of the thread that constructed it.
    /// </summary>
    internal sealed class WorkerState : ValueBase<int>, IStateful, IValueHolder<int>, IThreadBound, ICounter
    {
        private int state;

        private int current;

        private int initialThreadId;

        private int counter;

        public int Total;

        [DebuggerHidden]
        public WorkerState(int initialState)
        {
            state = initialState;
            // Captured in the constructor, so it identifies the creating thread rather than any
            // later caller.
            initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }
    }
}

/// <summary>
/// Mutable cell holder. DrawPiece reads the index as a two-digit row-then-column number, so 53
/// means row 5, column 3.
/// </summary>
public sealed class CellData
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int index;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string label;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string code;

    public CellData()
    {
    }

    public CellData(int index, string label, string code)
    {
        SetIndex(index);
        SetLabel(label);
        SetCode(code);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetCode()
    {
        return code;
    }

    public void SetCode(string value)
    {
        code = value;
    }
}

internal sealed class Placeholder<T>
{
    public Placeholder()
    {
    }
}

[Serializable]
public sealed class BoardException : Exception
{
    /// <summary>
    /// Takes its default message from StringResources.
    /// </summary>
    public BoardException()
        : base(StringResources.ix(-1656545671))
    {
    }

    public BoardException(string message)
        : base(message)
    {
    }

    public BoardException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public BoardException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}

/// <summary>
/// Being a struct, a copy that has a setter called on it changes only that copy.
/// </summary>
internal struct CharPair
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private char first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private char second;

    internal char GetFirst()
    {
        return first;
    }

    internal void SetFirst(char value)
    {
        first = value;
    }

    internal char GetSecond()
    {
        return second;
    }

    internal void SetSecond(char value)
    {
        second = value;
    }
}

public sealed class BoardRenderer
{
    /// <summary>
    /// DrawColumnLabels reads indexes 0 to 7, so the list needs eight entries.
    /// </summary>
    private List<string> columnLabels;

    private int cellWidth;

    /// <summary>
    /// DrawDividerLines also derives its line length from this: 16 * 4 gives 64 dashes, the width
    /// of eight squares of 8.
    /// </summary>
    private int cellHeight;

    /// <summary>
    /// The grid ends at x 66, so the panel starts clear of it.
    /// </summary>
    private int statusLeft;

    public BoardRenderer()
    {
        new Launcher();
        columnLabels = new List<string>(new string[]
        {
            StringResources.ix(-1656547657),
            StringResources.ix(-1656547649),
            StringResources.ix(-1656547673),
            StringResources.ix(-1656547665),
            StringResources.ix(-1656547689),
            StringResources.ix(-1656547681),
            StringResources.ix(-1656547705),
            StringResources.ix(-1656547697)
        });
        cellWidth = 8;
        cellHeight = 4;
        statusLeft = 75;
    }

    /// <summary>
    /// Grid lines come after dividers, so where they cross, for example at x 10, y 6, the grid
    /// character overwrites the dash.
    /// </summary>
    public void DrawScreen()
    {
        DrawColumnLabels(2, 1);
        DrawRowLabels(1, 0);
        DrawDividerLines(3, 2);
        DrawGridLines(2, 2);
        DrawCheckerboard(3, 3);
    }

    public void DrawColumnLabels(int left, int top)
    {
        for (int i = 0; i < 8; i++)
        {
            // Centres each label in its square: with left 2 and i 2, x is 2 + 16 + 4 = 22.
            Console.SetCursorPosition(left + cellWidth * i + cellWidth / 2, top);
            Console.Write(columnLabels[i]);
        }
    }

    public void ShowError(string message)
    {
        Console.ForegroundColor = ConsoleColor.Red;
        Console.SetCursorPosition(statusLeft, 21);
        Console.Write(message);
        Console.ResetColor();
    }

    /// <summary>
    /// Loops until a non-empty line is read, redrawing the prompt on each pass. Row 21 shows an
    /// error after empty input and is reset after valid input. The result is upper-cased with the
    /// current culture.
    /// </summary>
    public string ReadInput(string prompt)
    {
        string text;
        while (true)
        {
            // Writes the resource string and then repositions, so the prompt starts at the same
            // spot over what that string left.
            Console.SetCursorPosition(statusLeft, 20);
            Console.Write(StringResources.ix(-1656547593));
            Console.SetCursorPosition(statusLeft, 20);
            Console.WriteLine(prompt);
            Console.SetCursorPosition(statusLeft, 22);
            Console.Write(StringResources.ix(-1656547593));
            Console.SetCursorPosition(statusLeft, 22);
            Console.Write(StringResources.ix(-1656547645));
            text = Console.ReadLine();
            if (string.IsNullOrEmpty(text))
            {
                ShowError(StringResources.ix(-1656547782));
            }
            else
            {
                ClearError();
            }
            if (!string.IsNullOrEmpty(text))
            {
                break;
            }
        }
        return text.ToUpper();
    }

    /// <summary>
    /// Reuses ShowError's position and colour, writing the same string that ClearStatusArea writes
    /// over the status rows.
    /// </summary>
    private void ClearError()
    {
        ShowError(StringResources.ix(-1656547838));
    }

    public void DrawRowLabels(int left, int top)
    {
        for (int i = 1; i < 9; i++)
        {
            Console.SetCursorPosition(left, top + cellHeight * i);
            // Labels count down: i 1 at y 4 prints 8 and i 8 at y 32 prints 1, putting row 1 at
            // the bottom.
            Console.Write(9 - i);
        }
    }

    public void DrawGridLines(int left, int top)
    {
        // With a length of 32, j runs 1 to 31, so from top 2 the lines span y 3 to 33, between the
        // first and last dividers at y 2 and y 34.
        int lineLength = cellWidth * 4;
        for (int i = 0; i < 9; i++)
        {
            for (int j = 1; j < lineLength; j++)
            {
                Console.SetCursorPosition(left + i * cellWidth, top + j);
                Console.Write(StringResources.ix(-1656547759));
            }
        }
    }

    public void DrawDividerLines(int left, int top)
    {
        string text = new string('-', 16 * cellHeight);
        for (int i = 0; i < 9; i++)
        {
            Console.SetCursorPosition(left, top + cellHeight * i);
            Console.Write(text);
        }
    }

    public void DrawCheckerboard(int left, int top)
    {
        int blockWidth = cellWidth - 1;
        int blockHeight = cellHeight - 1;
        string text = new string('█', blockWidth);
        // i is the board row, from 8 at the top down to 1. A block is filled where row and column
        // parity differ, for example row 8, column 1. The term 8 - i puts row 8 at y 3 to 5 when
        // top is 3.
        for (int i = 8; i > 0; i--)
        {
            for (int column = 1; column < 9; column++)
            {
                if ((i % 2 == 0 && column % 2 != 0) || (i % 2 != 0 && column % 2 == 0))
                {
                    for (int j = 0; j < blockHeight; j++)
                    {
                        Console.SetCursorPosition(left + (column - 1) * cellWidth, top + j + cellHeight * (8 - i));
                        Console.WriteLine(text);
                    }
                }
            }
        }
    }

    public void DrawPiece(Piece piece)
    {
        // The first digit is the row and the second the column, so the index needs at least two
        // digits. For 53, x is 3 * 8 - 2 = 22 and y is (9 - 5) * 4 = 16, the middle of that
        // square's block.
        int column = (int)char.GetNumericValue(piece.GetCell().GetIndex().ToString()[1]);
        int row = (int)char.GetNumericValue(piece.GetCell().GetIndex().ToString()[0]);
        Console.SetCursorPosition(column * cellWidth - 2, (9 - row) * cellHeight);
        Console.Write(piece.GetSymbol());
    }

    public void DrawPieces(List<Piece> pieces)
    {
        // Each piece sets its own colour before drawing. The reset afterwards stops the last
        // colour carrying into later text.
        pieces.ForEach(DrawColoredPiece);
        Console.ResetColor();
    }

    public void DrawInstructions()
    {
        Console.SetCursorPosition(statusLeft, 1);
        Console.WriteLine(StringResources.ix(-1656547751));
        Console.SetCursorPosition(statusLeft, 3);
        Console.WriteLine(StringResources.ix(-1656547403));
        // These two colours match the ones DrawColoredPiece uses for owner 1 and for other owners.
        Console.ForegroundColor = ConsoleColor.Blue;
        Console.SetCursorPosition(statusLeft, 5);
        Console.WriteLine(StringResources.ix(-1656547419));
        Console.ForegroundColor = ConsoleColor.Magenta;
        Console.SetCursorPosition(statusLeft, 6);
        Console.WriteLine(StringResources.ix(-1656547442));
        Console.ResetColor();
        Console.SetCursorPosition(statusLeft, 8);
        Console.WriteLine(StringResources.ix(-1656547376));
        Console.SetCursorPosition(statusLeft, 10);
        Console.WriteLine(StringResources.ix(-1656547386));
        Console.SetCursorPosition(statusLeft, 11);
        Console.WriteLine(StringResources.ix(-1656547529));
        Console.SetCursorPosition(statusLeft, 12);
        Console.WriteLine(StringResources.ix(-1656547545));
        Console.SetCursorPosition(statusLeft, 13);
        Console.WriteLine(StringResources.ix(-1656547563));
        Console.SetCursorPosition(statusLeft, 14);
        Console.WriteLine(StringResources.ix(-1656547579));
        Console.SetCursorPosition(statusLeft, 15);
        Console.WriteLine(StringResources.ix(-1656547468));
        Console.SetCursorPosition(statusLeft, 17);
        Console.WriteLine(StringResources.ix(-1656547483));
        Console.SetCursorPosition(statusLeft, 18);
        Console.WriteLine(StringResources.ix(-1656547520));
    }

    public void RedrawBoard(List<Piece> pieces)
    {
        // Squares are drawn first because pieces sit at the same positions, so the reverse order
        // would hide the pieces.
        DrawBoardSquares();
        DrawPieces(pieces);
    }

    private void DrawBoardSquares()
    {
        // One CellData and two Piece objects are reused for all 64 squares. Each is drawn right
        // after its cell is set, before the next pass changes the index.
        CellData cell = new CellData();
        Piece emptySquare = new Piece(StringResources.ix(-1656548185));
        Piece filledSquare = new Piece(StringResources.ix(-1656548178));
        for (int row = 8; row > 0; row--)
        {
            for (int i = 1; i < 9; i++)
            {
                // Builds the index by concatenation: row 8 and column 3 give "83", parsed to 83.
                cell.SetIndex(int.Parse(row.ToString() + i.ToString()));
                // Uses the same parity rule as DrawCheckerboard, so the filled marker lands on the
                // filled blocks.
                if ((row % 2 == 0 && i % 2 != 0) || (row % 2 != 0 && i % 2 == 0))
                {
                    filledSquare.SetCell(cell);
                    DrawPiece(filledSquare);
                }
                else
                {
                    emptySquare.SetCell(cell);
                    DrawPiece(emptySquare);
                }
            }
        }
    }

    public void ClearStatusArea()
    {
        // Rows 19 to 22 hold ReadInput's prompt, error and input lines; the caption is then
        // rewritten on row 19.
        for (int i = 19; i < 23; i++)
        {
            Console.SetCursorPosition(statusLeft, i);
            Console.Write(StringResources.ix(-1656547838));
        }
        Console.SetCursorPosition(statusLeft, 19);
        Console.WriteLine(StringResources.ix(-1656548197));
    }

    private void DrawColoredPiece(Piece piece)
    {
        // Owner 1 is blue; any other value is magenta.
        if (piece.GetOwner() == 1)
        {
            Console.ForegroundColor = ConsoleColor.Blue;
        }
        else
        {
            Console.ForegroundColor = ConsoleColor.Magenta;
        }
        DrawPiece(piece);
    }
}

public class CultureHelper
{
    public CultureHelper()
    {
    }

    /// <summary>
    /// Filled once, when the type is first initialised; AllCultures includes both neutral and
    /// specific cultures.
    /// </summary>
    internal static CultureInfo[] Cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

    internal static bool IsValid(string name)
    {
        return true;
    }
}
