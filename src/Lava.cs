/*
 * Lava piece that slides left at 15 units per second until it passes a random drop column. When it
 * touches the road bottom it shakes the camera, turns kinematic and is parented to the road. It is
 * removed once its y or x falls below -10.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    public float xDrop;
    private bool onRoad;
    void OnEnable()
    {
        onRoad = false;
        // This is the integer overload, so the max is exclusive and the drop point is -4 to 1.
        xDrop = Random.Range(-4, 2);
    }
    private void Update()
    {
        if (transform.position.y < -10 || transform.position.x < -10)
        {
            MyLib.DestroyGameObject(gameObject);
        }
        if (transform.position.x > xDrop && !onRoad)
        {
            transform.Translate(Vector2.left * Time.deltaTime * 15);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "RoadBottom")
        {
            AudioManager.PlayStatic("Boom");
            onRoad = true;
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<Animator>().Play("Collision");
            G_Camera.instance.Vibrate(0.2f, 1f);
            transform.SetParent(GameManager.instance.parentRoad.transform);
        }
    }
}
