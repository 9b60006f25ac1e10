using UnityEngine;

[System.Serializable ]
public partial class CoolDownEffect : MonoBehaviour{

	public Texture2D ProgressUpdate (float progress, Color overlayColor)
	{
		Texture2D progTex = new Texture2D(tex.width,tex.height);
		
		Vector2 center = new Vector2( Mathf.Ceil(progTex.width/2), Mathf.Ceil(progTex.height/2));
		for (int y=0; y < progTex.height; y++)
		{
			for (int x=0; x < progTex.width; x++)
			{
				// atan2 returns negative values for half of the circle;
				// wrapping them makes the animation flow smoothly in the clockwise direction
				float angle= Mathf.Atan2 (x - center.x, y - center.y) * Mathf.Rad2Deg;
				if (angle < 0)
					angle += 360;
				
				Color color= tex.GetPixel(x,y);
				if (angle <= (progress * 360f))
				{
					color = new Color( (color.r * color.a * (1-overlayColor.a) + overlayColor.r * overlayColor.a ),
					                   (color.g * color.a * (1-overlayColor.a) + overlayColor.g * overlayColor.a ),
					                   (color.b * color.a * (1-overlayColor.a) + overlayColor.b * overlayColor.a)
					                   );
					progTex.SetPixel(x,y, color);
				}
				else
				{
					progTex.SetPixel(x,y, color);
				}

					
			}
		}
		progTex.Apply();
		return progTex;
	}
	public void Start()
	{
		progTex = ProgressUpdate(progress, color);
	}
	public void Update()
	{
		// The texture is rebuilt only when progress has changed.
		if (oldProg != progress )
		{	
		Destroy(progTex);
		progTex = ProgressUpdate(progress, color);
			oldProg = progress;
		}
	}
	public void OnGUI()
	{
		GUIStyle buttonStyle = new GUIStyle("button");

		buttonStyle.padding = new RectOffset(0,0,0,0); //center the image
		
		GUI.Button(new Rect(10, 10, 32, 32), progTex, buttonStyle);
	}
}
