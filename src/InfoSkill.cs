/*
 * Plain data holder for armor, sword and flying effect objects.
 */
using UnityEngine;

public class InfoSkill {

    public GameObject armor;
    public GameObject sword;
    public GameObject flyEffect;

}
