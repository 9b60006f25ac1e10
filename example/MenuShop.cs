using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>The shop: tags, panels, carousels and property rows.</summary>
    static GameObject ShopBoard()
    {
        return Obj("Shop", null, 0f, 0f, -3f, false);
    }
}
