/*
 * Fields of a partial cool-down effect: a texture, a 0–1 progress slider, a color, and a private
 * cached texture and progress.
 */
using UnityEngine;

public partial class CoolDownEffect
{
	public Texture2D tex;
	[Range(0, 1)]
	public float progress;
	public Color color;
	private Texture2D progTex;
	private float oldProg;
}
