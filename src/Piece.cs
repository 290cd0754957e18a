/*
 * Holds one board piece: the symbol drawn for it, its owner and its cell, which Launcher.Move
 * replaces by handing SetCell a new CellData.
 */
using System.Diagnostics;

public sealed class Piece
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string symbol;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int owner;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CellData cell;

    public Piece(string symbol)
    {
        this.symbol = symbol;
    }

    public Piece(string symbol, int owner)
        : this(symbol)
    {
        this.owner = owner;
    }

    public string GetSymbol()
    {
        return symbol;
    }

    /// <summary>
    /// Null until SetCell; Move reads the index of every listed piece's cell, so each piece needs
    /// one first.
    /// </summary>
    public CellData GetCell()
    {
        return cell;
    }

    public void SetCell(CellData value)
    {
        cell = value;
    }

    public int GetOwner()
    {
        // 1 is drawn blue, any other owner magenta; square markers have none (0).
        return owner;
    }
}
