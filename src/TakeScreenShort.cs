/*
 * Captures the screen to a PNG in the streaming assets folder, then overlays a tinted sprite sized
 * to the last camera's view for a set time before destroying its host object, which Take spawns on
 * demand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TakeScreenShort : MonoBehaviour
{
    public static TakeScreenShort instance = null;

    private void Awake()
    {
       instance = this;   
    }

    public static void Take(Color colorEffect, float timeEffect)
    {
        // Does anything only while no instance is registered; adding the component runs Awake,
        // which registers the new object.
        if (instance == null)
        {
            GameObject photo = new GameObject("Take Photo");
            TakeScreenShort takeSrc = photo.AddComponent<TakeScreenShort>();
            takeSrc.TakeScreen(colorEffect, timeEffect);
        }


       
    }

    public void TakeScreen(Color colorEffect, float timeEffect)
    {
        StartCoroutine(TakeCapture(colorEffect, timeEffect));
    }

    public IEnumerator TakeCapture(Color colorEffect, float timeEffect)
    {
        // Waits for rendering to finish so that ReadPixels copies the completed frame.
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        texture.Apply();
        byte[] bytes = texture.EncodeToPNG();
        Destroy(texture);
        string url = Application.streamingAssetsPath + "/screenShort.png";
        try
        {
            System.IO.File.WriteAllBytes(url, bytes);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }

        texture = new Texture2D(Screen.width, Screen.height);
        Camera cameraTake = Camera.allCameras[Camera.allCamerasCount - 1];

        // Sizes the sprite to the orthographic view height: with a 1080-pixel screen and size 5,
        // 108 pixels per unit gives 10 units, the full view.
        float pixelPerunit = texture.height / (2.0f * cameraTake.orthographicSize);
        gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height),
                                                             new Vector2(0.5f, 0.5f), pixelPerunit);
        GetComponent<SpriteRenderer>().sortingOrder = 100;
        GetComponent<SpriteRenderer>().color = colorEffect;

        Vector3 positon = cameraTake.transform.position;
        positon.z = 10;
        transform.position = positon;

        yield return new WaitForSeconds(timeEffect);

        Destroy(GetComponent<SpriteRenderer>().sprite);
        Destroy(texture);
        Destroy(gameObject);
   
    }

    

}
