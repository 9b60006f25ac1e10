/*
 * On enable, shows as many child stars as the static countStar; 2 shows the first two children. It
 * saves that count for the current map when it beats the stored one.
 */
using UnityEngine;

public class StarManager : MonoBehaviour
{
    public static int countStar;

    private void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < countStar);
        }
        if (countStar > SaveData.GetStar(GameManager.mapIndex))
        {
            SaveData.SetStar(GameManager.mapIndex, countStar);
        }
    }
}
