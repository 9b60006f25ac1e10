/*
 * Holds the item box and name text that ShopManager shows and recolours for a shop tab.
 */
using UnityEngine;

namespace shopOld
{
    public class LableManager : MonoBehaviour
    {
        public GameObject boxItems;
        public TextMesh nameMesh;
    }

}
