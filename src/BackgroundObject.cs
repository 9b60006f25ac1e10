/*
 * Wraps this background piece sideways inside a 25.6-unit band. It also eases its height toward a
 * parallax offset, which is the player's height scaled by layer/10 and added to the piece's
 * starting height.
 */
using UnityEngine;
public class BackgroundObject : MonoBehaviour
{
    [SerializeField] private float layer;
    private GameObject player;
    private float y;
    private float xMin = -12.8f;
    private void Start()
    {
        player = GameManager.instance.player;
        y = transform.position.y;
    }

    private void Update()
    {
        if (transform.position.x < xMin)
        {
            transform.position += new Vector3(25.6f, 0);
        }
        if (transform.position.x > -xMin)
        {
            transform.position -= new Vector3(25.6f, 0);
        }
        Vector3 posTartget = transform.position;
        posTartget.y = player.transform.position.y * layer/10;
        // The offset is dropped whenever the player is below y 0. For example, layer 2 with the
        // player at -3 gives -0.6, and -0.6 × 2 is negative, so the offset becomes 0.
        if(posTartget.y * layer < 0)
        {
            posTartget.y = 0;
        }
        posTartget.y += y;
        transform.position = Vector3.Lerp(transform.position, posTartget, Time.smoothDeltaTime * 2);
    }
}
