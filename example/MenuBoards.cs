/*
 * Builds two boards that Scenes.Menu hands to MenuManager. The achievement board has one row per
 * mission index 0 to 6, each with its own ButtonClaim. The daily gift board gives its Gift
 * component the note, countdown text, wait colour and clock-warning popup as fields.
 */
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>The achievement board: a row per mission (MissionSetup 0..6) with its ButtonClaim.</summary>
    static GameObject AchivementBoard()
    {
        GameObject board = Obj("BoardAchivement", null, 0f, 0f, -4f, false);
        for (int i = 0; i < 7; i++)
        {
            // Rows step down 0.9 from y 2.7, so row 6 sits at -2.7. Every row's claim button is
            // named ButtonClaim, so Host.Find reaches one by ButtonClaim#2 and so on, or by a path
            // such as Mission3/ButtonClaim.
            GameObject row = Obj("Mission" + i, board, 0f, 2.7f - 0.9f * i);
            row.Add<MTGame.MissionSetup>(("indexMission", i), ("textName", Text("TextName", row, -4f)),
                ("textProgress", Text("TextProgress", row, 0f)), ("textReward", Text("TextReward", row, 2.5f)));
            Button("ButtonClaim", row, 4.5f, 0f, 1.5f, 0.8f);
        }
        board.Add<BoardAchivement>(("textCoin", Text("TextCoin", board, 3f, 3.5f)));
        Button("ButtonExitBoardAchivement", board, 7f, 4f);
        return board;
    }

    /// <summary>The daily gift board: the gift (a 3D box the mouse clicks), its note, countdown and the clock warning.</summary>
    static GameObject GiftBoard()
    {
        GameObject board = Obj("BoardGift", null, 0f, 0f, -4f, false);
        Color wait = new Color(0.5f, 0.5f, 0.5f, 1f);
        GameObject gift = Obj("Gift", board);
        gift.Add<BoxCollider>(("size", new Vector3(2f, 2f, 1f)), ("enabled", false));
        gift.Add<SpriteRenderer>(("color", wait));
        GameObject popup = Obj("PopupHack", board, 0f, 0f, -1f, false);
        Text("TextHack", popup, 0f, 0f, "Your clock was set back");
        gift.Add<Gift>(("objNote", Obj("Note", gift, 0.8f, 0.8f, 0f, false)), ("tex_Time", Text("TextTime", board, 0f, -1.5f)),
            ("colorWait", wait), ("objPobupHack", popup), ("hourTarget", 8), ("hourDegreaseVideo", 2));
        return board;
    }
}
