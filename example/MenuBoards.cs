using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>The achievement board with its mission rows.</summary>
    static GameObject AchivementBoard()
    {
        GameObject board = Obj("BoardAchivement", null, 0f, 0f, -4f, false);
        board.Add<BoardAchivement>(("textCoin", Text("TextCoin", board, 3f, 3.5f)));
        Button("ButtonExitBoardAchivement", board, 7f, 4f);
        return board;
    }

    /// <summary>The daily gift board.</summary>
    static GameObject GiftBoard()
    {
        return Obj("BoardGift", null, 0f, 0f, -4f, false);
    }
}
