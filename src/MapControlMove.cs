/*
 * During play, scrolls five scene layers left each frame, each at its own multiple of the shared
 * run speed, which gives a parallax depth.
 */
using UnityEngine;
public class MapControlMove : MonoBehaviour
{
    [SerializeField] private GameObject background, mountain, item, road,Tableau;

    private void Start()
    {

    }
    private void Update()
    {
        if (GameManager.gameState == GameManager.GameState.play)
        {
            MapMove();
        }
    }

    private void MapMove()
    {
        float speed = GameManager.instance.speedRun;
        background.transform.Translate(Vector2.left * speed * Time.smoothDeltaTime);
        // The multipliers are mountain 1.5x, item 2x, road 2.5x and Tableau 3x (speed +
        // speed/0.5). For example, at speed 4 the road moves 10 units per second.
        mountain.transform.Translate(Vector2.left * (speed + speed / 2) * Time.smoothDeltaTime);
        item.transform.Translate(Vector2.left * (speed + speed) * Time.smoothDeltaTime);
        road.transform.Translate(Vector2.left * (speed + speed * 1.5f) * Time.smoothDeltaTime);
        Tableau.transform.Translate(Vector2.left * (speed + speed / 0.5f) * Time.smoothDeltaTime);
    }
}
