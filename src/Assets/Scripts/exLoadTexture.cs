/*
 * Starts the mesh with SampleTexture[1], then swaps the material's main texture on each mouse
 * click.
 */
using UnityEngine;

public class exLoadTexture : MonoBehaviour {

	public Texture2D[] SampleTexture = new Texture2D[11];
	public Texture2D SampleTexture2;
	int n = 0;
	MeshRenderer meshRenderer;
	// Use this for initialization
	void Start () {
		meshRenderer  = GetComponent <MeshRenderer>();
		 GetComponent <MeshRenderer> ().material.mainTexture = SampleTexture [1];
	}
	// Update is called once per frame
	void Update () {

	}

	void OnMouseDown ()
	{
		n++;
		GetComponent <MeshRenderer> ().material.mainTexture = SampleTexture [n];

		Debug.Log ("OnMouseDown");
		// After showing index 8, n resets to 0. Clicks therefore cycle through indices 1 to 8, and
		// slots 0, 9 and 10 are never shown.
		if (n > 7) {
			n = 0;
		}
	}

}
