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

    public string gd()
    {
        return symbol;
    }

    public CellData ku()
    {
        return cell;
    }

    public void gc(CellData value)
    {
        cell = value;
    }

    public int kv()
    {
        // 1 is drawn blue, any other owner magenta; square markers have none (0).
        return owner;
    }
}
