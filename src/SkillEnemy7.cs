/*
 * Arrow that can fly a ballistic arc: MoveArrow starts a coroutine that sets the arrow's position
 * each frame from launch point, angle, speed and gravity, and turns it along its path. Stop ends
 * the arc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillEnemy7 : SkillEnemy {
    
    private Coroutine moveArrow;
    void Start ()
    {

    }
    void Update ()
    {
        CheckOutScreen();
        transform.Translate(Vector2.right * 20 * Time.deltaTime);
    }
    public void Stop()
    {
        if (moveArrow != null)
        {
            StopCoroutine(moveArrow);
        }
    }
    public void MoveArrow(GameObject root, float angle, float speed, float timeScale, float gravityScale)
    {
        moveArrow = StartCoroutine(Move(root, angle, speed, timeScale, gravityScale));
    }

    private IEnumerator Move(GameObject root, float angle, float speed, float timeScale, float gravityScale)
    {
        // The angle comes in degrees; e.g. 45 degrees, speed 10 and gravityScale 1 give, at t = 1,
        // an offset of about (7.07, 2.17).
        angle = angle * Mathf.PI / 180;
        float t = 0;
        var x0 = root.transform.position.x;
        var y0 = root.transform.position.y;
        float xOld = x0;
        float yOld = y0;
        float cos = Mathf.Cos(angle);
        float sin = Mathf.Sin(angle);
        while (gameObject != null)
        {
            var x = x0 + speed * cos * t;
            var y = y0 + speed * sin * t - 9.8f * gravityScale * t * t / 2;
            Vector2 directionRotation = new Vector2(x, y) - new Vector2(xOld, yOld);
            float angleRotation = Vector2.Angle(directionRotation, Vector2.right);
            // Vector2.Angle is unsigned, so the sign is flipped while the arrow descends.
            if (y < yOld)
            {
                angleRotation = -angleRotation;
            }
            // This skips the first frame, where a zero displacement gives no direction.
            if (x != xOld)
            {
                transform.eulerAngles = new Vector3(0, 0, angleRotation);
            }
            xOld = x;
            yOld = y;
            transform.position = new Vector3(x, y, transform.position.z);
            // timeScale speeds up or slows down the arc independently of the speed value.
            t += timeScale * Time.smoothDeltaTime;
            yield return null;
        }
    }
}
