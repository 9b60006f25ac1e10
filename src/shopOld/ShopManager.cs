/*
 * Runs a shop screen as a singleton set in Awake; it hides itself in Start until OpenShop is
 * called and handles clicks from an OnButton control. A ButtonChange-tagged tab gets its label
 * highlighted, its item box shown and handed to the ScrollViewVertical, and the choose marker
 * moved onto it, while the oldButton setter restores the previous tab. Button-tagged buttons
 * either log a message or load the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace shopOld
{
    public class ShopManager : MonoBehaviour
    {
        [SerializeField] ScrollViewVertical scrollView;
        [SerializeField] GameObject choose;
        [SerializeField] GameObject buttonDefault;
        GameObject OldButton;
        public static ShopManager instance = null;
        [SerializeField] Color colorChoose = new Color();
        [SerializeField] Color colorDefault = new Color();

        /// <summary>
        /// Setting resets the current tab's colour and hides its box before storing the new one, so
        /// the backing field must already hold a button.
        /// </summary>
        GameObject oldButton
        {
            get { return OldButton; }
            set
            {
                OldButton.GetComponent<LableManager>().nameMesh.color = colorDefault;
                OldButton.GetComponent<LableManager>().boxItems.SetActive(false);
                OldButton = value;
            }
        }

        void Awake()
        {
            instance = this;
        }
        // Use this for initialization
        void Start()
        {
            gameObject.SetActive(false);
            OnButton onButton = OnButton.CreateButtonControl();
            onButton.onClick += OnClick;
            // Written to the backing field so the setter does not touch the still-null previous
            // button.
            OldButton = buttonDefault;
        }
        public void OpenShop()
        {
            gameObject.SetActive(true);
        }

        private void OnClick(GameObject button)
        {
            if (button.tag == "ButtonChange")
            {
                if (button != oldButton)
                {
                    button.GetComponent<LableManager>().nameMesh.color = colorChoose;
                    GameObject boxItems = button.GetComponent<LableManager>().boxItems;
                    boxItems.SetActive(true);
                    // Assigning restarts scrolling with this box at its start position.
                    scrollView.scrollView = boxItems;
                    Vector3 pos = button.transform.position;
                    // Keeps the marker's own depth so only x and y follow the button.
                    pos.z = choose.transform.position.z;
                    choose.transform.position = pos;
                    oldButton = button;
                }
            }
            else
            if (button.tag == "Button")
            {
                if (button.name == "ButtonMoreGame")
                {
                    OnMoreGame();
                }
                else if (button.name == "ButtonBack")
                {
                    OnBack();
                }
            }
        }
        void OnMoreGame()
        {
            Debug.Log("MoreGame");
        }
        void OnBack()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        }
    }
}
