using System;
using System.Collections.Generic;

internal sealed class Launcher
{
    public Launcher()
    {
    }

    private static void Main()
    {
        Console.Clear();
        BoardRenderer renderer = new BoardRenderer();
        renderer.DrawScreen();
        renderer.DrawInstructions();
        // Owner 1 on the filled squares of rows 1–3, owner 2 on those of rows 6–8, by the parity
        // rule of DrawCheckerboard; the colour tells the owners apart.
        List<Piece> pieces = new List<Piece>();
        for (int row = 1; row < 9; row++)
        {
            for (int column = 1; column < 9; column++)
            {
                if ((row < 4 || row > 5) && row % 2 != column % 2)
                {
                    Piece piece = new Piece(StringResources.ix(-1656548161), row < 4 ? 1 : 2);
                    piece.SetCell(new CellData(row * 10 + column, null, null));
                    pieces.Add(piece);
                }
            }
        }
        renderer.RedrawBoard(pieces);
        // Cleared once: ReadInput clears its own lines, so an error stays shown until the next
        // move is typed.
        renderer.ClearStatusArea();
        while (true)
        {
            try
            {
                Move(pieces, renderer.ReadInput(StringResources.ix(-1656548153)));
                renderer.RedrawBoard(pieces);
            }
            catch (BoardException e)
            {
                renderer.ShowError(e.Message);
            }
        }
    }

    /// <summary>
    /// Plays a move such as "32 43": the piece on row 3, column 2 goes to row 4, column 3. Throws
    /// BoardException, leaving the pieces as they were, when the move is not two cell indexes of
    /// two digits 1–8, the first cell is empty or the second is taken.
    /// </summary>
    internal static void Move(List<Piece> pieces, string move)
    {
        string[] cells = move.Split(' ');
        if (cells.Length != 2)
        {
            throw new BoardException();
        }
        foreach (string cell in cells)
        {
            if (cell.Length != 2 || cell[0] < '1' || cell[0] > '8' || cell[1] < '1' || cell[1] > '8')
            {
                throw new BoardException();
            }
        }
        int from = int.Parse(cells[0]);
        int to = int.Parse(cells[1]);
        Piece moving = pieces.Find(piece => piece.GetCell().GetIndex() == from);
        if (moving == null || pieces.Exists(piece => piece.GetCell().GetIndex() == to))
        {
            throw new BoardException();
        }
        moving.SetCell(new CellData(to, null, null));
    }
}
