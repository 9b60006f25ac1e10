/*
 * Groups the PET shop panel's scene references so ShopManager can fill in the prices, buttons,
 * stat bars and stat labels from one serialized field.
 */
using UnityEngine;

[System.Serializable]
public class PETObject
{
    public TextMesh textMeshCoinBuyPET;
    public SpriteRenderer spriteButtonSelect; 

    public GameObject buttonUpgradePET;
    public TextMesh textMeshCoinUpgrade;



    public GameObject Properties1PET;
    public GameObject Properties2PET;
    public GameObject Properties3PET;

    /// <summary>
    /// Preview bars that ShopManager scales to one level past the current one.
    /// </summary>
    public GameObject Properties1PETAfter;
    public GameObject Properties2PETAfter;
    public GameObject Properties3PETAfter;

    public GameObject Properties1PETUp;
    public GameObject Properties2PETUp;
    public GameObject Properties3PETUp;

    public TextMesh textParameterProperties1;
    public TextMesh textParameterProperties2;
    public TextMesh textParameterProperties3;

}
