/*
 * Every frame, fills a 128 by 128 texture with green, uploads it with Apply and reassigns it as
 * the renderer's main texture.
 */
using UnityEngine;

public class Mipmap : MonoBehaviour
{

	Texture2D texture = new Texture2D (128, 128);

	// Use this for initialization
	void Start ()
	{
		gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
	}

	void Update ()
	{
		gameObject.GetComponent<Renderer> ().material.mainTexture = texture;
		int pixelHeight = 0;
		int Width = 0;

		for (; pixelHeight < texture.height; pixelHeight++) {

			Width = 0;
			for (; Width < texture.width; Width++) {
				Color color = Color.green;
				texture.SetPixel (Width, pixelHeight, color);
			}
		}
		// Both loops run to completion, so this always prints "128 128".
		print (Width + " " + pixelHeight);
		texture.Apply ();
	}
}
