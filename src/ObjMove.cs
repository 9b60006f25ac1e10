/*
 * Moves an object along a road from RoundController, one stored point at a time, inside a
 * coroutine. At each point it scales the object and sets its sprite colours from its z position,
 * and turns it toward that point's stored angle. Move starts a run on a given road and shifts the
 * sorting order. SetSpeed restarts the run on roadIndex whenever the speed changes, and stops it
 * below 0.01. Only one coroutine handle is kept, and each start stops the previous run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjMove : MonoBehaviour 
{
    [SerializeField]
    [Range(0,8)]
    private float speedMove;                                       //  day -> speed

    [SerializeField]
    [Range(0, 8)]
    private float speedRotate;
    public int roadIndex;
    
    public bool speedByScale;                                   
    public bool alPhaByScale;

    private Coroutine moveByLis_Cor;                                  //script move
    private float speedOld;
    /// <summary>
    /// Makes sure the flip at the fixed point happens only once per run; it is cleared when the run
    /// ends.
    /// </summary>
    private bool changeDirection;
    /// <summary>
    /// Scale taken at start; each point multiplies it by z.
    /// </summary>
    public Vector3 scaleRoot;

	private void Start () 
	{
        scaleRoot = transform.localScale;
    }

    /// <summary>
    /// -> EnemyScript.cs
    /// </summary>
    /// <param name="speed_Float"></param>
    public void SetSpeed(float speed_Float)              
    {
        // Restarts only on a real change at or above 0.01. A restart begins again from the first
        // point of the road, not from where the object stands.
        if (speed_Float!=speedOld && speed_Float >= 0.01f)
        {
            if (moveByLis_Cor!=null)
            {
                StopCoroutine(moveByLis_Cor);
                moveByLis_Cor = null;
            }
           // Uses the roadIndex field, not the road last passed to Move.
           int index = roadIndex;
            moveByLis_Cor=StartCoroutine(MoveByList(RoundController.instance.GetPointOnRoad(index), RoundController.instance.GetRotateZ(index), speed_Float));
        }
        else if(speed_Float<0.01f && moveByLis_Cor!=null)           // <0.01 , neu khac null thi dung
        {
            StopCoroutine(moveByLis_Cor);
            moveByLis_Cor = null;
        }
        // Recorded even when nothing was started, so calling again with the same speed does
        // nothing.
        speedOld = speed_Float;
    }
    public void StopMove()
    {
        if (moveByLis_Cor != null)
        {
            StopCoroutine(moveByLis_Cor);
        }
        speedOld = 0;
    }

    /// <summary>
    /// tai nha may
    /// -> EnemyManager
    /// </summary>
    /// <param name="roadIndex"></param>
    /// <param name="speedMove"></param>
    /// <param name="layer"></param>
    /// <param name="speedByScale"></param>
    public void Move(int roadIndex, float speedMove, int layer, bool speedByScale)   // tai nha may
    {
        this.speedByScale = speedByScale;
        if (moveByLis_Cor != null)
        {
            StopCoroutine(moveByLis_Cor);
        }
        // Adds to the sorting order of the first child and all its descendants, so repeated calls
        // add up.
        ChangeLayer(transform.GetChild(0).gameObject, layer);
        moveByLis_Cor = StartCoroutine(MoveByList(RoundController.instance.GetPointOnRoad(roadIndex), RoundController.instance.GetRotateZ(roadIndex), speedMove));

    }

	private IEnumerator MoveByList(List<Vector3> pos_Lis, List<float> rotateZ_lis, float speed)          // move
    {

        // Speed is raised to at least 1 and cut to a whole step. For example, 2.7 visits every
        // second point and 0.5 visits every point.
        speed = speed > 1 ? speed : 1;
        int speedInt = (int)speed;
     
        for (int i = 0; i < pos_Lis.Count; i = i + speedInt)
        {
            // Once per run, on reaching a point within 0.1 of this fixed position: lowers the
            // sorting order by 60, switches to z-based stepping and flips the vertical scale.
            if (Vector3.Distance(pos_Lis[i], new Vector3(-14, 3, 0.5f)) < 0.1f && !changeDirection)
            {
                ChangeLayer(transform.GetChild(0).gameObject, -60);
                changeDirection = true;
                speedByScale = true;
                scaleRoot.y = -scaleRoot.y;
            }

            Vector3 scale = scaleRoot;
          
            if (speedByScale)
            {
                // Step size comes from depth. For example, z of 0.5 gives 5 times 3, so 15 points
                // per step.
                speedInt = (int)(transform.position.z * 10) * 3;
            }
	
            // Moves 0.1 units per frame. MoveTowards lands exactly on the target once within one
            // step, so the loop ends.
            while (transform.position != pos_Lis[i])
            {
                transform.position = Vector3.MoveTowards(transform.position, pos_Lis[i], 0.1f);
                yield return null;
            }
            // Size follows depth; z of 0.5 gives half the root scale.
            transform.localScale = scale * transform.position.z;

            // Brightness is twice z and alpha three times that, or a fixed 1 when alPhaByScale is
            // off.
            float a = transform.position.z * 2;
           
            if (!alPhaByScale)
                a = 1;
            Color color = new Color(a, a, a, a * 3);
            ChangeColor(transform.GetChild(0).gameObject, color);

            // Turns only part of the way toward the stored angle at each point, scaled by frame
            // time and speedRotate.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, rotateZ_lis[i]), Time.deltaTime * speedRotate);

            yield return null;
        }

        changeDirection = false;
    }
    /// <summary>
    /// Walks the whole hierarchy recursively, adding layer to every SpriteRenderer found.
    /// </summary>
    public static void ChangeLayer(GameObject target, int layer)
    {
        if (target.GetComponent<SpriteRenderer>() != null)
        {
            SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
            sprite.sortingOrder += layer;
        }
        if (target.transform.childCount > 0)
        {
            for (int i = 0; i < target.transform.childCount; i++)
            {
                ChangeLayer(target.transform.GetChild(i).gameObject, layer);
            }
        }
    }
    private void ChangeColor(GameObject target, Color color)
    {
        if (target.GetComponent<SpriteRenderer>() != null)
        {
            target.GetComponent<SpriteRenderer>().color = color;
        }
        if (target.transform.childCount > 0)
        {
            for (int i = 0; i < target.transform.childCount; i++)
            {
                  ChangeColor(target.transform.GetChild(i).gameObject, color);
            }
        }
    }
}
