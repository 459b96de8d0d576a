/*
 * Shows two translucent cube handles at the ends of the selected wall block while the mod
 * operation has markers enabled, and lets the user drag either one to reshape the wall. Update
 * builds the cubes once, destroys them when markers are turned off, and keeps them on the block
 * ends unless one is hovered or the mouse button is held. When moving is enabled, it writes the
 * midpoint, length and yaw between the handles back into Main's block fields. Height and Layer
 * place the handles on the current floor.
 */
using UnityEngine;

public class Marker: MonoBehaviour {

	/// <summary>
	/// Added to the wall width on both horizontal axes so the handle encloses the wall, and added
	/// ten times over on the vertical axis.
	/// </summary>
	public static float dWidth = 0.05f;
	float alpha = 0.5f;
	/// <summary>
	/// Set once the handles exist, so Update builds them only once per enable; cleared when markers
	/// are turned off.
	/// </summary>
	bool fCreate;
	public GameObject MarkerLeft;
	public GameObject MarkerRight;
	Shader shTransparentDiffuse;
	/// <summary>
	/// Grid density copied from Main in Start; dragged positions are rounded to steps of 1/snap.
	/// </summary>
	float snap;

	void Awake () {

		shTransparentDiffuse = Shader.Find("Transparent/Diffuse");

	}
	void Start () {

		snap = Main.snap;

	}
	void Update () {
		if (Main.operation == "mod" && Camera1.fModMarkerEnable && !fCreate) {
			fCreate = true;

			MarkerLeft = GameObject.CreatePrimitive (PrimitiveType.Cube);
			MarkerLeft.layer = Layer ();
			MarkerLeft.transform.localScale = new Vector3 (Main.wallWidth + dWidth, Main.height [Main.numFloor] + dWidth * 10, Main.wallWidth + dWidth);
			MarkerLeft.name = "MarkerLeft";
			MarkerLeft.GetComponent<Renderer> ().material.SetColor ("_Color", new Color (0.4f, 0.4f, 1f, alpha));
			MarkerLeft.GetComponent<Renderer> ().material.shader = shTransparentDiffuse;

			MarkerRight = GameObject.CreatePrimitive (PrimitiveType.Cube);
			MarkerRight.layer = Layer ();
			MarkerRight.transform.localScale = new Vector3 (Main.wallWidth + dWidth, Main.height [Main.numFloor] + dWidth * 10, Main.wallWidth + dWidth);
			MarkerRight.name = "MarkerRight";
			MarkerRight.GetComponent<Renderer> ().material.SetColor ("_Color", new Color (0.4f, 0.4f, 1f, alpha));
			MarkerRight.GetComponent<Renderer> ().material.shader = shTransparentDiffuse;

		}
		// Runs on every frame that markers are off, so the handles are rebuilt fresh on the next
		// enable.
		if (!Camera1.fModMarkerEnable) {
			fCreate = false;
			Destroy (MarkerLeft);
			Destroy (MarkerRight);
		}
		if (fCreate) {

			if (Menu.typeWall < 100) {

				// The wall direction is the yaw plus 90 degrees; offsetting the block centre by
				// half its length along sin and cos of it puts the two handles at opposite ends.
				float rotate = (Main.aVecBlockRotate [Main.numBlockCurrSelect].y + 90) * Mathf.Deg2Rad;

				// A hovered handle or a held button leaves the handle where the user is dragging
				// it instead of pulling it back to the block end.
				if (Camera1.nameBlock != MarkerLeft.name && !Main.fLMBMod) {
					MarkerLeft.transform.position = new Vector3 (Main.aVecBlock [Main.numBlockCurrSelect].x + Main.aVecBlockScale [Main.numBlockCurrSelect].x / 2 * Mathf.Sin (rotate), Main.aVecBlock [Main.numBlockCurrSelect].y, Main.aVecBlock [Main.numBlockCurrSelect].z + Main.aVecBlockScale [Main.numBlockCurrSelect].x / 2 * Mathf.Cos (rotate));
					MarkerLeft.transform.eulerAngles = Main.aVecBlockRotate [Main.numBlockCurrSelect];
				}
				if (Camera1.nameBlock != MarkerRight.name && !Main.fLMBMod) {
					MarkerRight.transform.position = new Vector3  (Main.aVecBlock [Main.numBlockCurrSelect].x - Main.aVecBlockScale [Main.numBlockCurrSelect].x / 2 * Mathf.Sin (rotate), Main.aVecBlock [Main.numBlockCurrSelect].y, Main.aVecBlock [Main.numBlockCurrSelect].z - Main.aVecBlockScale [Main.numBlockCurrSelect].x / 2 * Mathf.Cos (rotate));
					MarkerRight.transform.eulerAngles = Main.aVecBlockRotate [Main.numBlockCurrSelect];
				}
			}
			if (Camera1.nameBlock == MarkerLeft.name || Camera1.nameBlock == MarkerRight.name) {

				if (Camera1.nameBlock == MarkerLeft.name) {
					if (Main.fLMBMod) {
						Camera1.fModMarkerMove = true;
						// Snaps the hit point to the grid: with snap 10, x 1.234 becomes
						// Round(12.34)/10 = 1.2.
						MarkerLeft.transform.position = new Vector3 (Mathf.Round (Camera1.vecPoint.x * snap) / snap, Height (), Mathf.Round (Camera1.vecPoint.z * snap) / snap);
					} // LMB
					Pointer.vecPosition = MarkerLeft.transform.position;
				}
				if (Camera1.nameBlock == MarkerRight.name) {
					if (Main.fLMBMod) {
						Camera1.fModMarkerMove = true;
						MarkerRight.transform.position = new Vector3 (Mathf.Round (Camera1.vecPoint.x * snap) / snap, Height (), Mathf.Round (Camera1.vecPoint.z * snap) / snap);
					} // LMB
					Pointer.vecPosition = MarkerRight.transform.position;
				}

				Main.typeCursor = "Kraj";

				if (Camera1.fModMarkerEnable && Camera1.fModMoveEnable) {

					Main.vecBlock = new Vector3 ((MarkerLeft.transform.position.x + MarkerRight.transform.position.x) / 2, Height (), (MarkerLeft.transform.position.z + MarkerRight.transform.position.z) / 2);
					Main.vecBlockScale = new Vector3 (Vector3.Distance (MarkerLeft.transform.position, MarkerRight.transform.position), Main.height [Main.numFloor], Main.wallWidth);

					print ("Main.vecBlockScale " + Main.vecBlockScale.x + "vecBlock" + Main.vecBlock.x + " " + Main.vecBlock.z);

					Vector3 vecPointA = (MarkerLeft.transform.position - MarkerRight.transform.position).normalized;
					// Vector3.Angle is unsigned (0 to 180), so the sign comes from x; for example,
					// direction (1,0,0) gives 90 and a yaw of 180.
					float angle = Vector3.Angle (Vector3.forward, new Vector3 (vecPointA.x, 0, vecPointA.z));
					if (vecPointA.x <= 0)
						angle = -angle;
					Main.vecBlockRotate = new Vector3 (0, angle + 90, 0);

					MarkerLeft.transform.eulerAngles = Main.vecBlockRotate;
					MarkerRight.transform.eulerAngles = Main.vecBlockRotate;
				}
			} else if (Main.typeCursor == "Kraj" && !Main.fLMBMod) {
				// Resets only the cursor that this script set, and not during a drag.
				Main.typeCursor = "-";
			}
		}
	}
	/// <summary>
	/// Returns the mid-height of the current floor: floors 1 through numFloor summed, minus half
	/// the current one. Heights 3 and 3 on floor 2 give 6 - 1.5 = 4.5; on floor 0 the loop is
	/// skipped, giving minus half its height.
	/// </summary>
	float Height() {
		
		float height = 0;
		for (int i = 1; i <= Main.numFloor; i++)
			height += Main.height [i];
		height -= Main.height [Main.numFloor] / 2;
		return height;

	}
	/// <summary>
	/// Maps floors 0 to 3 to Main's layers; any other floor number yields layer 0.
	/// </summary>
	int Layer() {

		int layer = 0;
		if (Main.numFloor == 0)
			layer = Main.layerFundament;
		if (Main.numFloor == 1)
			layer = Main.layerFloor1;
		if (Main.numFloor == 2)
			layer = Main.layerFloor2;
		if (Main.numFloor == 3)
			layer = Main.layerFloor3;
		return layer;

	}
}
