/*
 * Builds the main menu scene. It makes the persistent audio and video objects on the first build,
 * a camera, the Top and Bottom bars, the middle play buttons with MultiScreen anchors, the level
 * map, the exit and warning boards, and a clear black cover. Most objects made here go to one
 * MenuManager at the end as named fields, and the shop, achievement and gift boards are built
 * while that field list is being evaluated. OnOffButton and Find are small helpers for the
 * builder.
 */
using Spine.Unity;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>The main menu: its buttons, the map board, settings and the boards; the shop, the
    /// achievement board and the gift board come from their own builders.</summary>
    static void Menu()
    {
        Persistent();
        GameObject cam = Camera("Main Camera", 0f, 0f);
        cam.Add<MultiScreen>();
        Obj("Background", null, 0f, 0f, 10f).Add<MultiScreen>(("isBG", true));

        // Buttons are made as children of Top or Bottom, so their x and y are offsets from those
        // parents at y 4.3 and -4.3.
        GameObject menu = Obj("MenuManager");
        GameObject top = Obj("Top", menu, 0f, 4.3f);
        GameObject bottom = Obj("Bottom", menu, 0f, -4.3f);
        top.Add<MultiScreen>(("UI", true), ("anchor", Anchor.Top), ("cameraLookAt", cam));
        bottom.Add<MultiScreen>(("UI", true), ("anchor", Anchor.Bottom), ("cameraLookAt", cam));

        SkeletonAnimation knight = Obj("Knight", menu, -4f, -1f).Add<SkeletonAnimation>(("loop", true));
        knight.AnimationName = "animation1";
        GameObject[] pets = new GameObject[4];
        for (int i = 0; i < pets.Length; i++)
        {
            // Four pet objects, PET0 to PET3, are made at the same spot and passed to MenuManager
            // as one array.
            pets[i] = Obj("PET" + i, menu, -2f, 0.5f, 0f, false);
        }

        Sprite stateBack = Blank("StateBack"), stateExit = Blank("StateExit");
        GameObject buttonBack = Button("ButtonExit", top, -8f, 0f);
        Obj("Icon", buttonBack).Add<SpriteRenderer>(("sprite", stateExit));
        GameObject buttonSetting = Button("ButtonSetting", bottom, -8f, 0f);
        Obj("Settings", buttonSetting).Add<Animator>();
        GameObject buttonAudio = OnOffButton("ButtonAudio", bottom, -8f, 1.2f);
        GameObject buttonSound = OnOffButton("ButtonSound", bottom, -8f, 2.4f);

        GameObject buttonAds = Button("ButtonNoAds", top, 7.5f, 0f);
        GameObject warningNoAds = Obj("WarningNoAds", buttonAds, 0.4f, 0.4f);
        GameObject buttonRestore = Button("ButtonRestoreNoAds", top, 6f, 0f);
        Button("ButtonShare", top, -6.5f, 0f);
        Button("ButtonLeaderBoard", top, -5f, 0f);
        Button("ButtonRotation", top, -3.5f, 0f);

        Button("ButtonAchivement", bottom, -4.5f, 0f);
        // Find here is the local helper, a direct-child lookup under Bottom, so ButtonAchivement
        // must already exist; a missing name ends in a null reference.
        GameObject warningClaim = Obj("WarningClaim", Find(bottom, "ButtonAchivement"), 0.4f, 0.4f);
        GameObject buttonGift = Button("ButtonGift", bottom, -3f, 0f);
        Button("ButtonShop", bottom, 2f, 0f);
        Button("ButtonHero", bottom, 3.5f, 0f);
        Button("ButtonPET", bottom, 5f, 0f);
        // ShopBoard later finds WarningFreeGem by name across the whole scene and adds a
        // SpriteRenderer to it, so this object must exist before the MenuManager field list below
        // is evaluated.
        GameObject warningFreeGem = Obj("WarningFreeGem", Find(bottom, "ButtonShop"), 0.4f, 0.4f);
        GameObject maskFreeGem = Obj("MaskFreeGem", Find(bottom, "ButtonShop"), 0f, 0f, -0.1f, false);

        GameObject buttonStart = Button("ButtonPlay", menu, 4f, 0.5f, 3f, 1.2f);
        GameObject buttonEndLess = Button("ButtonPlayEndLess", menu, 4f, -1.2f, 3f, 1.2f);
        buttonStart.Add<MultiScreen>(("UI", true), ("anchor", Anchor.Middle), ("cameraLookAt", cam));
        buttonEndLess.Add<MultiScreen>(("UI", true), ("anchor", Anchor.Middle), ("cameraLookAt", cam));

        GameObject map = Obj("ScrollMap", null, 0f, 0f, -1f, false);
        for (int i = 1; i <= 5; i++)
        {
            // Five lands run on a diagonal in steps of 2.5: i = 1 gives (-5, -5), i = 3 gives the
            // centre and i = 5 gives (5, 5), with mapIndex 1 to 5. All are named Land, a name
            // Host.Clickable accepts, so Host tells them apart as Land#2 to Land#5.
            Button("Land", map, 2.5f * (i - 3), 2.5f * (i - 3), 2f, 1.5f).Add<MapManager>(("mapIndex", i));
        }
        ScrollMap scrollMap = map.Add<ScrollMap>(("cameraControl", cam), ("yMax", 2f), ("yMin", -6f));

        GameObject boardExit = Obj("BoardExit", null, 0f, 0f, -5f, false);
        Text("TextExit", boardExit, 0f, 1f, "Exit game?");
        Button("ButtonExitYES", boardExit, -1.5f, -1f, 2f, 1f);
        Button("ButtonExitNO", boardExit, 1.5f, -1f, 2f, 1f);
        GameObject warning = Obj("Warning", null, 0f, 0f, -6f, false);
        Text("TextWarning", warning, 0f, 0f, "Purchase failed");

        // Black sits at z -9, nearest the camera at -10, and starts fully transparent.
        GameObject black = Obj("Black", null, 0f, 0f, -9f);
        black.Add<SpriteRenderer>(("color", new Color(0f, 0f, 0f, 0f)));

        Obj("Purchaser").Add<Purchaser>(("allProductID", new[] { "crazyknigh.gems100", "crazyknigh.gems500", "crazyknigh.gems1200" }));

        // C# evaluates these arguments left to right, so AchivementBoard, ShopBoard and GiftBoard
        // run only after every object above exists; ShopBoard needs that for Main Camera and
        // WarningFreeGem.
        menu.Add<MenuManager>(
            ("black", black), ("menuSkeleton", knight), ("pets", pets), ("scrollMap", scrollMap),
            ("buttonStart", buttonStart), ("buttonEndLess", buttonEndLess), ("buttonBack", buttonBack),
            ("stateBack", stateBack), ("stateExit", stateExit), ("boardExit", boardExit),
            ("boardAchivement", AchivementBoard()), ("shop", ShopBoard()), ("boardGift", GiftBoard()),
            ("buttonAds", buttonAds), ("buttonRestore", buttonRestore), ("warningNoAds", warningNoAds),
            ("buttonRewardGift", buttonGift), ("warningFreeGem", warningFreeGem), ("maskFreeGem", maskFreeGem),
            ("warningClaim", warningClaim), ("warning", warning), ("buttonSound", buttonSound), ("buttonAudio", buttonAudio));
    }

    /// <summary>A button whose first child shows "on" and second "off".</summary>
    static GameObject OnOffButton(string name, GameObject parent, float x, float y)
    {
        GameObject button = Button(name, parent, x, y);
        // Order matters: On is child 0 and Off is child 1.
        Obj("On", button).Add<SpriteRenderer>();
        Obj("Off", button).Add<SpriteRenderer>();
        return button;
    }

    static GameObject Find(GameObject parent, string name) => parent.transform.Find(name).gameObject;
}
