using System.Collections.Generic;
using UnityEngine;


public class DrawPath : MonoBehaviour
{
    private bool isMoveRacing;
    private float smootPoitMove;
    [SerializeField]
    private Color pathColor;

    private List<float> lisAngle = new List<float>();//Từ điểm đầu đến điểm j [] angle[j-1] = angle j
    private List<Vector3> lisPointSmoot = new List<Vector3>(); //Danh sach tuong ung voi angle
    private List<Vector3> lisPointMove = new List<Vector3>();

    /// <summary>
    /// Script khac lay pos, rotateZ, de move
    /// </summary>
    public List<Vector3> pointMoves_Lis
    {
        get {
            return lisPointSmoot;
        }
    }
    public List<float> angleZ_Lis
    {
        get
        {
            return lisAngle;
        }
    }
    /// <summary>
    /// -> RoundCotroll
    /// </summary>
    /// <param name="isTypeMove"></param>
    public void SetTypeMove(bool isTypeMove)
    {
        isMoveRacing = isTypeMove;
    }
    /// <summary>
    /// -> RoundCotroll
    /// </summary>
    /// <param name="smoot"></param>
    public void SetSmootPoint(float smoot)
    {
        smootPoitMove = smoot;
    }
    /// <summary>
    ///  ->RoundController
    /// </summary>
    public void DrawPathNew()
    {
        DrawPathHelper(ChildsToPosArray(), pathColor, true);
    }

    private void OnDrawGizmos()
    {
    }
    /// <summary>
    /// Chuyển mảng đường thẳng điểm đo được làm mảng cho đừng cong Catmullret
    /// </summary>
    /// <returns></returns>
    private Vector3[] ChildsToPosArray()       // tu diem truoc phai move den sau
    {
        List<Vector3> pts = new List<Vector3>();
        if (transform.childCount < 2)                           // neu khac child thi gen 2 diem cho di chuyen
        {
            GameObject pointH = new GameObject("Point1");
            pointH.transform.SetParent(transform);          // diem dau
            GameObject pointT = new GameObject("Point2");
            pointT.transform.SetParent(transform);          // diem cuoi
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            pts.Add(transform.GetChild(i).position);                   // vi tri child
        }
        return pts.ToArray();
    }
    /// <summary>
    /// đường cong CatmullRom
    /// </summary>
    /// <param name="path">mảng điểm đầu vào</param>
    /// <param name="color">màu đường</param>
    /// <param name="isPlayGame"></param>
    private void DrawPathHelper(Vector3[] path, Color color, bool isPlayGame)
    {
        Vector3[] vector3s = PathControlPointGenerator(path);  // mảng điểm tạo đường cong --> lưu vào mảng ::vvv
        lisPointMove.Clear();                      //  new list

        //Line Draw
        Vector3 prevPt = Interp(vector3s, 0);
        lisPointMove.Add(prevPt);
        Gizmos.color = color;
        int SmoothAmount = path.Length * 20;
        for (int i = 1; i <= SmoothAmount; i++)                      // i : id point see more
        {
            float pm = (float)i / SmoothAmount;                     // lay Point
            Vector3 currPt = Interp(vector3s, pm);
            lisPointMove.Add(currPt);

            if (!isPlayGame)                                                 // tạo path ra ngoài
                Gizmos.DrawLine(currPt, prevPt);                      // nối điểm              

            prevPt = currPt;
        }
        //alter path
        if (isPlayGame)
        {
            lisPointSmoot.Clear();
            lisAngle.Clear();
            for (int i = 0; i < lisPointMove.Count - 1; i++)
            {
                Vector3 posNow = lisPointMove[i];
                lisPointSmoot.Add(posNow);                                                                         // add Point

                float angle = Mathf.Atan2(lisPointMove[i + 1].y - posNow.y, lisPointMove[i + 1].x - posNow.x) * 180 /
                              Mathf.PI;                                                                            //add Angle
                lisAngle.Add(angle);
                float angleT = angle;

                float d;                                                        // speed
                if (isMoveRacing)
                {
                    d = Vector2.Distance(lisPointMove[i], lisPointMove[i + 1]) / (smootPoitMove *
                        (100));
                }
                else
                {
                    d = smootPoitMove;
                }

                while (posNow != lisPointMove[i + 1])
                {
                    posNow = Vector3.MoveTowards(posNow, lisPointMove[i + 1], d);

                    float angle1 = Mathf.Atan2(lisPointMove[i + 1].y - posNow.y, lisPointMove[i + 1].x - posNow.x) *
                                   180 / Mathf.PI;                                                                //add Angle


                    if (angle1 != 0 && angle1 != 90 && angle1 != -90 && angle1 != 180 && angle1 != 270 && angle1 != 360)
                    {
                        lisAngle.Add(angle1);
                    }
                    else
                    {
                        lisAngle.Add(angleT);
                    }

                    lisPointSmoot.Add(posNow);                                                                        // add Point
                    angleT = angle1;
                }
            }
        }
    }
    /// <summary>
    /// math Catmullret
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private Vector3[] PathControlPointGenerator(Vector3[] path)
    {
        //Create and store path points:
        Vector3[] vector3S;
        int offset = 2;
        vector3S = new Vector3[path.Length + offset];
        System.Array.Copy(path, 0, vector3S, 1, path.Length);

        //populate start and end control points:
        vector3S[0] = vector3S[1] + (vector3S[1] - vector3S[2]);
        vector3S[vector3S.Length - 1] = vector3S[vector3S.Length - 2] + (vector3S[vector3S.Length - 2] - vector3S[vector3S.Length - 3]);

        bool backToStart = vector3S[1] == vector3S[vector3S.Length - 2];

        //is this a closed, continuous loop? yes? well then so let's make a continuous Catmull-Rom spline!
        if (backToStart)
        {
            Vector3[] newVectors = new Vector3[vector3S.Length];
            System.Array.Copy(vector3S, newVectors, vector3S.Length);
            newVectors[0] = newVectors[newVectors.Length - 3];
            newVectors[newVectors.Length - 1] = newVectors[2];
            vector3S = new Vector3[newVectors.Length];
            System.Array.Copy(newVectors, vector3S, newVectors.Length);
        }

        return (vector3S);
    }

    private Vector3 Interp(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - currPt;

        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];

        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }

    private void DrawPoint()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.GetChild(i).position, 0.2f);
        }
    }
}
