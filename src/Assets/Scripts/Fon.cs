/*
 * Each frame places the background by Main.numFloor and publishes its position in vecFon, which
 * Grid reads; other floor values keep the last position.
 */
using UnityEngine;

public class Fon : MonoBehaviour {
	public static Vector3 vecFon; 
	void Update () {
		switch(Main.numFloor)
		{
		case 0:
			transform.position = new Vector3 (0f, -Main.height[0], 0f);
			break;
		case 1:
			transform.position = new Vector3 (0f, -0.59f, 0f);
			break;
		case 10:
			transform.position = new Vector3 (0f, -0.59f, 0f);
			break;		
		}
		vecFon = transform.position;
	}
}
