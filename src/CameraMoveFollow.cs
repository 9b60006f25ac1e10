/*
 * Eases the camera's height toward the player's height at a rate of speedMoveFollow times frame
 * time, with x pinned at 0. Both game-over branches apply the same easing.
 */
using UnityEngine;

public class CameraMoveFollow : MonoBehaviour
{
    private GameObject player;
    [SerializeField] private float speedMoveFollow = 1;
    private void Start()
    {
        player = GameManager.instance.player;
    }

    private void Update()
    {
        if (player != null)
        {
            Vector3 posTartget = transform.position;
            posTartget.y = player.transform.position.y;
            posTartget.x = 0;
            if (!GameManager.instance.gameOver)
            {
                transform.position = Vector3.Lerp(transform.position, posTartget, speedMoveFollow * Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, posTartget, speedMoveFollow * Time.deltaTime);
            }
            // While play goes on, the camera never rests below y 0. After game over it may follow
            // the player lower.
            if(transform.position.y < 0 && !GameManager.instance.gameOver)
            {
                posTartget.y = 0;
                transform.position = posTartget;
            }
        }
    }
}
