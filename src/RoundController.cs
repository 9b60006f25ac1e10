/*
 * Builds the movement roads at wake. It first clones the first child road numberRoadRandom times
 * with jittered points. Then every child's DrawPath computes its smoothed points and angles, and
 * the controller deactivates itself. Movers fetch these lists by road index through the static
 * instance; an index past the end gets an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundController : MonoBehaviour
{
    /*
     * RoundController: tạo mới đường move
     * -> DrawPath 
     * -> Tính toán đường CatmullRom và chi ra mảng điểm cho các đối tượng move
     * ==> EnemyManager la script khac class
     * 
     */
    public static RoundController instance;
    [SerializeField]
    private bool isMoveRacing;                                                  // method move
    [SerializeField]
    private int numberRoadRandom;
    [SerializeField]
    private float epsilon;
    [Range(0.001f, 1f)]
    [SerializeField]
    private float smootPoitMove=0.10f;

    /// <summary>
    /// Static and cleared on every wake, so the latest controller to wake decides the roads; index
    /// i follows child order.
    /// </summary>
    private static List<DrawPath> drawPathScript_Lis = new List<DrawPath>();

    void Awake()
    {
        // Only the first controller becomes the instance, but later ones still rebuild the shared
        // list.
        if (instance==null)
        {
            instance = this;
        }
        // Clones are added before the loop below, so they get paths too. Each clone copies child
        // 0, the original road.
        for (int i = 0; i < numberRoadRandom; i++)                              // random Enemy Road
        {
            CreatRandomRoads();
        }

        drawPathScript_Lis.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child must carry DrawPath, or the calls below fail.
            DrawPath drawPathScript = transform.GetChild(i).GetComponent<DrawPath>();

            drawPathScript.SetTypeMove(isMoveRacing);
            drawPathScript.SetSmootPoint(smootPoitMove);
            drawPathScript.DrawPathNew();
            drawPathScript_Lis.Add(drawPathScript);
        }
        // The computed lists stay available after the object is deactivated.
        gameObject.SetActive(false);
    }


	/// <summary>
	/// Lay mảng điểm cho moveCatmullRom
	/// </summary>
	/// <param name="i"></param>
	/// <returns></returns>
	public List<Vector3> GetPointOnRoad(int i)              // <-> MoveToList
    {
        // An index past the end gives a new empty list, so a mover's loop finishes at once.
        if (i < drawPathScript_Lis.Count)
        {
            return drawPathScript_Lis[i].pointMoves_Lis;
        }
        else
        {
            return new List<Vector3>();
        }
    }
    public List<float> GetRotateZ(int i)                    // <-> MoveToList
    {
        if (i < drawPathScript_Lis.Count)
        {
            return drawPathScript_Lis[i].angleZ_Lis;
        }
        else
        {
            return new List<float>();
        }
    }
    private void CreatRandomRoads()
    {
        if (gameObject.transform.childCount > 0)
        {
            GameObject firstRoad = gameObject.transform.GetChild(0).gameObject;                       // lay game object dau tien
            // The clone sits at the first road's position but takes the controller's rotation.
            GameObject road = Instantiate(firstRoad, firstRoad.transform.position, transform.rotation);
            road.transform.SetParent(transform);

            // tao  cong random
            for (int i = 0; i < road.transform.childCount; i++)
            {
                Vector3 pos = road.transform.GetChild(i).position;
                // Shifts x and y by up to plus or minus epsilon and keeps z, which drives scale
                // and colour in ObjMove. With epsilon 0.5, a point at (2, 1) ends within 1.5 to
                // 2.5 and 0.5 to 1.5.
                pos = new Vector3(pos.x + Random.Range(-epsilon, epsilon), pos.y + Random.Range(-epsilon, epsilon), pos.z);
                road.transform.GetChild(i).position = pos;
            }
        }
        else
        {
            print("Ban can Add Road (Co component class <DrawPath>) lam con cua doi tuong nay");
        }
    }
}
