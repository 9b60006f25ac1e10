/*
 * Picks a map theme from 1 to 5 on Awake and skins every background layer with sprites loaded from
 * Resources. The static oldMap survives scene reloads, so the same map is never chosen twice in a
 * row. Assigning MapIndex is what triggers the sprite swap.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneSetup : MonoBehaviour
{
    #region Design Pattern
    public static SceneSetup setUp = null;
    private void Awake()
    {
        setUp = this;

        List<int> numberRandom = new List<int>();
        numberRandom.Add(1);
        numberRandom.Add(2);
        numberRandom.Add(3);
        numberRandom.Add(4);
        numberRandom.Add(5);
        // On the first load oldMap is 0, so nothing is removed and all five maps are possible;
        // after that four remain, e.g. a previous map 3 leaves 1, 2, 4 and 5.
        numberRandom.Remove(oldMap);
        oldMap = numberRandom[Random.Range(0, numberRandom.Count)];
        MapIndex = oldMap;
    }
    #endregion
    [SerializeField]
    private GameObject[] backGround;
    [SerializeField]
    private GameObject[] moutain;
    [SerializeField]
    private GameObject[] itemInviroment1;
    [SerializeField]
    private GameObject[] itemInviroment2;
    [SerializeField]
    private GameObject[] frontOfGround;
    public static int oldMap;
    public int mapIndex = 1;
    public int MapIndex
    {
        get { return mapIndex; }
        set
        {
            mapIndex = value;
            SetUp();
        }
    }
    private void SetUp()
    {

        SetBackground();
        SetMoutain();
        SetItemInviroment();
        SetFrontOfGround();
    }
    private void SetItem(GameObject[] items, string name)
    {
        // The path joins folder, layer name and map number, e.g. MapGame/Moutain2, and one sprite
        // is shared by every renderer in the array.
        Sprite sprite = Resources.Load<Sprite>("MapGame/" + name + MapIndex);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }
    private void SetBackground()
    {
        SetItem(backGround, "Background");
    }
    private void SetMoutain()
    {
        SetItem(moutain, "Moutain");
    }
    private void SetItemInviroment()
    {
        SetItem(itemInviroment1, "ItemInviroment1");
        SetItem(itemInviroment2, "ItemInviroment2");
    }
    private void SetFrontOfGround()
    {
        SetItem(frontOfGround, "FrontOfGround");
    }
}
