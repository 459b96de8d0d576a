/*
 * Drives the scene camera of a floor-by-floor building editor and turns the mouse into hit points
 * and flags that other components read through static fields. Each frame Update fits the viewport
 * beside the menu panels, then either holds a top-down orthographic view or orbits a perspective
 * camera around the centre (cameraX0, cameraY0, cameraZ0). Middle-drag pans that centre, and a
 * cursor ray is then cast against a layer mask that RaycastChoice picks for the floor and tool.
 * RaycastBlock and RaycastFon publish vecPoint, vecNorm, nameBlock and deltaFon and hand over to
 * mouseStat, which sets and clears the shared Main click flags. In modify mode a press starts
 * DelayMove, which later tells a drag from a click.
 */
using System.Collections;
using UnityEngine;

public class Camera1 : MonoBehaviour
{
	/// <summary>
	/// Orbit measures right-drag rotation speed from these fractions of screen width and height;
	/// with both at 0.5 the speed grows with the cursor's distance from the screen centre.
	/// </summary>
	private float boardMax = 0.5f;

	private float boardMin = 0.5f;

	public float dAngle = 0.3f;

	/// <summary>
	/// Orbit radius, kept in [cameraRMin, cameraRMax] by Orbit.
	/// </summary>
	public float cameraR = 13f;

	/// <summary>
	/// Scroll gain: in 3D one scroll unit changes the radius by 10, and in 2D zoom uses cameraRK /
	/// 5 = 2 as a relative factor.
	/// </summary>
	private float cameraRK = 10f;

	private float cameraRMax = 45f;

	private float cameraRMin = 0.5f;

	public float deg2radY = 54f;

	/// <summary>
	/// Seconds DelayMove waits before checking whether the left button is still held.
	/// </summary>
	private float tDelayMoveEnable = 0.1f;

	public Vector3 temp;

	public float q;

	public float cameraDAnglX;

	public float cameraDAnglY;

	public float deg2radX;

	private bool fRaycastFonBegin;

	/// <summary>
	/// Layer mask set by RaycastChoice and used by RaycastBlock and Snap.
	/// </summary>
	private int maskBlock;

	public static float cameraAngleX = 3f;

	public static float cameraAngleY = 0f;

	public static float cameraAngleZ = 0f;

	public static float cameraX = 0f;

	public static float cameraY = 1.5f;

	public static float cameraZ = 0f;

	/// <summary>
	/// Orbit and pan centre, starting over the middle of the house footprint; MoveView shifts X and
	/// Z, and ChangeXYZ0 sets Y.
	/// </summary>
	public static float cameraX0 = Main.houseWidth / 2f;

	public static float cameraY0 = 1.5f;

	public static float cameraZ0 = Main.houseLenght / 2f;

	public static Vector2 mousePos;

	/// <summary>
	/// Name of the object under the cursor, or "-" after a miss; roof dragging and DelayMove only
	/// start when it is not "-".
	/// </summary>
	public static string nameBlock;
	
	private Vector3 projection;

	private Ray rayMouse;

	public float rBall;

	public float rotationDamp;

	public Vector3 vecLookAt;

	private Vector3 v0;

	private float h;

	private int cntMouseUp;

	public static bool fDelayBusy = false;

	public static bool fHitBlock = false;

	/// <summary>
	/// Set by DelayMove; while fModMoveEnable is true, Update raycasts the ground instead of blocks
	/// in modify mode.
	/// </summary>
	public static bool fModMoveEnable = false;

	public static bool fModMarkerEnable = false;

	public static bool fModMarkerMove = false;

	/// <summary>
	/// Presses at or left of this pixel column do not start drawing.
	/// </summary>
	public static int mouseBorderLeft = 150;

	public static int mouseBorderUp = 80;

	private Vector3 prevFon;

	private Vector3 currFon;

	/// <summary>
	/// Half of the ground-point movement since the press, because prevFon is not advanced during
	/// the drag: a move from (0,0,0) to (2,0,4) gives (1,0,2).
	/// </summary>
	public static Vector3 deltaFon;

	public static Vector3 vecNorm = new Vector3(0f, 0f, 0f);

	public static Vector3 vecPoint = new Vector3(0f, 0f, 0f);

	public static Vector3 vecPointPrev = new Vector3(0f, 0f, 0f);

	private Vector3 prev;

	private Vector3 curr;

	private Vector3 delta;

	private void Start()
	{
		rotationDamp = 1.1f;
		mouseBorderUp = Screen.height - 80;
		cameraAngleX = 13f;
		cameraAngleY = 320f;
		cameraAngleZ = -4.38f;
		GetComponent<Camera>().orthographicSize = 10f;
	}

	/// <summary>
	/// Viewport example: a 1920-pixel screen with a 300-pixel left panel gives viewWidth 1620/1920
	/// = 0.84375 and x = 0.15625, so the view sits right of the left panel and below the top panel.
	/// </summary>
	private void Update()
	{
		float viewWidth = 0f;
		float viewHeight = 0f;
		float leftWidth = 0f;
		float topHeight = 0f;
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		if (Menu.sMenutype == "menuMaster")
		{
			leftWidth = Menu.menuMasterLeftWidth;
			topHeight = Menu.menuMasterTopHeight;
			viewWidth = (screenWidth - leftWidth) / screenWidth;
			viewHeight = (screenHeight - topHeight) / screenHeight;
			GetComponent<Camera>().rect = new Rect(1f - viewWidth, 0f, viewWidth, viewHeight);
		}
		else
		{
			leftWidth = Menu.menuLeftWidth;
			topHeight = Menu.menuTopHeight;
			viewWidth = (screenWidth - leftWidth) / screenWidth;
			viewHeight = (screenHeight - topHeight) / screenHeight;
			GetComponent<Camera>().rect = new Rect(1f - viewWidth, 0f, viewWidth, viewHeight);
		}
		// In 2D the camera ends up above the centre with Euler angles (90, -90, 0), looking
		// straight down.
		if (!Main.f3D)
		{
			if (Mathf.Abs(transform.position.x - cameraX0) > 0.1f && Mathf.Abs(transform.position.z - cameraZ0) > 0.1f)
			{
				transform.position = Vector3.Slerp(transform.position, new Vector3(cameraX0, cameraY, cameraZ0), 40f);
			}
			else
			{
				transform.position = new Vector3(cameraX0, cameraY, cameraZ0);
				transform.eulerAngles = new Vector3(90f, -90f, 0f);
			}
			// Zoom is relative to the current size: size 10 with scroll 0.1 becomes 10 - 2 = 8,
			// then it is kept in [2, 48].
			GetComponent<Camera>().orthographicSize -= cameraRK / 5f * GetComponent<Camera>().orthographicSize * Input.GetAxis("Mouse ScrollWheel");
			if (GetComponent<Camera>().orthographicSize > 48f)
			{
				GetComponent<Camera>().orthographicSize = 48f;
			}
			if (GetComponent<Camera>().orthographicSize < 2f)
			{
				GetComponent<Camera>().orthographicSize = 2f;
			}
			GetComponent<Camera>().orthographic = true;
		}
		else
		{
			GetComponent<Camera>().orthographic = false;
			// In the work menu the orbit height follows the active floor before Orbit places the
			// camera.
			if (Menu.sMenutype == "menuWork")
			{
				ChangeXYZ0();
			}
			Orbit();
		}
		MoveView();
		// The ray is rebuilt after the camera moved this frame; vecPoint starts as the forward
		// direction and is replaced by a hit point if a raycast below hits.
		rayMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
		vecPoint = transform.TransformDirection(Vector3.forward);
		// Must run before any RaycastBlock or Snap, since it sets maskBlock.
		RaycastChoice();
		if (Main.numFloor < 10)
		{
			// Add mode: walls hover over blocks while no stroke is active and follow the ground
			// once a 3D stroke has ended; type 300 always uses the ground. In 2D the ground is
			// also cast, which lets Snap run.
			if (Main.operation == "add")
			{
				if (Menu.typeWall != 300)
				{
					if (!Main.fLMB && !Main.fLMBEnd)
					{
						RaycastBlock();
					}
					else if (Main.fLMBEnd && Main.f3D)
					{
						RaycastFon(Main.maskFon);
					}
				}
				else
				{
					RaycastFon(Main.maskFon);
				}
				if (!Main.f3D)
				{
					RaycastFon(Main.maskFon);
				}
			}
			if (Main.operation == "mod")
			{
				if (fModMoveEnable)
				{
					RaycastFon(Main.maskFon);
				}
				else
				{
					RaycastBlock();
				}
			}
			if (Main.operation == "del")
			{
				RaycastBlock();
			}
		}
		// Floor 10 is the roof; the rest of Update handles only the roof.
		if (Main.numFloor != 10)
		{
			return;
		}
		if (Main.operation == "add")
		{
			RaycastFon(Main.maskRoofFon);
		}
		if (Main.operation == "mod")
		{
			// While the button is up, hovering picks a roof block; release clears the Roof move
			// flags; holding with a block picked drags a point over the roof ground mask.
			if (!Input.GetKey(KeyCode.Mouse0))
			{
				RaycastBlock();
			}
			if (Input.GetKeyUp(KeyCode.Mouse0))
			{
				Roof.fMoveKonek = false;
				Roof.fMoveKraj = false;
				Roof.fMovePoint = false;
			}
			if (Input.GetKey(KeyCode.Mouse0) && nameBlock != "-")
			{
				Roof.fMovePoint = true;
				RaycastFon(Main.maskRoofFon);
			}
		}
	}

	/// <summary>
	/// Floor 0 uses fundament masks, 1 to 4 use floor masks and 10 uses the roof mask; type 300
	/// switches to plate masks, and mod or del with types 100 to 299 switches to door and window
	/// masks. Any other floor keeps the last mask.
	/// </summary>
	private void RaycastChoice()
	{
		switch (Main.numFloor)
		{
		case 0:
			maskBlock = Main.maskFundament;
			if (Menu.typeWall == 300)
			{
				maskBlock = Main.maskMinus1;
			}
			if ((Main.operation == "mod" || Main.operation == "del") && Menu.typeWall >= 100 && Menu.typeWall < 300)
			{
				maskBlock = Main.maskDoorWindow0;
			}
			break;
		case 1:
			maskBlock = Main.maskFloor1;
			if (Menu.typeWall == 300)
			{
				maskBlock = Main.maskPlate1;
			}
			if ((Main.operation == "mod" || Main.operation == "del") && Menu.typeWall >= 100 && Menu.typeWall < 300)
			{
				maskBlock = Main.maskDoorWindow1;
			}
			break;
		case 2:
			maskBlock = Main.maskFloor2;
			if (Menu.typeWall == 300)
			{
				maskBlock = Main.maskPlate2;
			}
			if ((Main.operation == "mod" || Main.operation == "del") && Menu.typeWall >= 100 && Menu.typeWall < 300)
			{
				maskBlock = Main.maskDoorWindow2;
			}
			break;
		case 3:
			maskBlock = Main.maskFloor3;
			if (Menu.typeWall == 300)
			{
				maskBlock = Main.maskPlate3;
			}
			if ((Main.operation == "mod" || Main.operation == "del") && Menu.typeWall >= 100 && Menu.typeWall < 300)
			{
				maskBlock = Main.maskDoorWindow3;
			}
			break;
		case 4:
			maskBlock = Main.maskFloor4;
			if (Menu.typeWall == 300)
			{
				maskBlock = Main.maskPlate4;
			}
			if ((Main.operation == "mod" || Main.operation == "del") && Menu.typeWall >= 100 && Menu.typeWall < 300)
			{
				maskBlock = Main.maskDoorWindow4;
			}
			break;
		case 10:
			maskBlock = Main.maskRoofBlock;
			break;
		}
	}

	/// <summary>
	/// Casts up to 100 units. On a hit, add mode stores the block name as parentPrev. On a miss
	/// mouseStat is not called, so presses and releases over empty space are not handled here.
	/// </summary>
	private void RaycastBlock()
	{
		RaycastHit hitInfo;
		if (Physics.Raycast(rayMouse, out hitInfo, 100f, maskBlock))
		{
			fHitBlock = true;
			vecPoint = hitInfo.point;
			nameBlock = hitInfo.transform.name;
			Main.vecBlockRotate = Main.aVecBlockRotate[Main.numBlockCurr];
			if (Main.operation == "add")
			{
				Main.parentPrev = nameBlock;
			}
			vecNorm = hitInfo.normal;
			// Only the axis counts: a normal of (0,0,-1) becomes (0,0,1).
			vecNorm = new Vector3(Mathf.Abs(vecNorm.x), Mathf.Abs(vecNorm.y), Mathf.Abs(vecNorm.z));
			mouseStat();
		}
		else
		{
			fHitBlock = false;
			nameBlock = "-";
		}
	}

	private void RaycastFon(int MaskLayerFon)
	{
		RaycastHit hitInfo;
		if (Physics.Raycast(rayMouse, out hitInfo, 100f, MaskLayerFon))
		{
			vecPoint = hitInfo.point;
			// mouseStat sets fRaycastFonBegin on a modify press, so the first hit resets both
			// points and deltaFon starts at zero.
			if (fRaycastFonBegin)
			{
				fRaycastFonBegin = false;
				currFon = hitInfo.point;
				prevFon = hitInfo.point;
			}
			if (Input.GetKey(KeyCode.Mouse0))
			{
				currFon = hitInfo.point;
				deltaFon = (currFon - prevFon) * 0.5f;
			}
			if (Main.operation == "add" && !Main.f3D)
			{
				Snap();
			}
			mouseStat();
		}
	}

	/// <summary>
	/// A middle press records the ground point. Each held frame moves the centre against the cursor
	/// by half the step: the point moving +2 in x moves the centre -1. prev then advances, so the
	/// steps do not accumulate.
	/// </summary>
	private void MoveView()
	{
		RaycastHit hitInfo;
		if (Input.GetKeyDown(KeyCode.Mouse2) && Physics.Raycast(rayMouse, out hitInfo, 100f, Main.maskFon))
		{
			curr = hitInfo.point;
			prev = hitInfo.point;
		}
		if (Input.GetKey(KeyCode.Mouse2) && Physics.Raycast(rayMouse, out hitInfo, 100f, Main.maskFon))
		{
			curr = hitInfo.point;
			delta = -(curr - prev) * 0.5f;
			cameraX0 += delta.x;
			cameraZ0 += delta.z;
			prev = curr;
		}
	}

	/// <summary>
	/// Floor 0 looks at height 0, floor 1 at 3, and the roof at 3 above the first floor's height;
	/// other floors keep the last value.
	/// </summary>
	private void ChangeXYZ0()
	{
		switch (Main.numFloor)
		{
		case 0:
			cameraY0 = 0f;
			break;
		case 1:
			cameraY0 = 3f;
			break;
		case 10:
			cameraY0 = Main.height[1] + 3f;
			break;
		}
	}

	private void Orbit()
	{
		// Scroll 0.1 brings the camera 1 unit closer.
		cameraR -= cameraRK * Input.GetAxis("Mouse ScrollWheel");
		if (cameraR > cameraRMax)
		{
			cameraR = cameraRMax;
		}
		if (cameraR < cameraRMin)
		{
			cameraR = cameraRMin;
		}
		cameraDAnglX = 0f;
		cameraDAnglY = 0f;
		vecLookAt = new Vector3(cameraX0, cameraY0, cameraZ0);
		mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// With the right button held, the turn rate is proportional to the cursor's offset times
		// deltaTime. Pitch only moves up while it is below 86 and only down while it is above 3.
		if (Input.GetKey(KeyCode.Mouse1))
		{
			if (mousePos.x < boardMin * Screen.width)
			{
				cameraDAnglY = (mousePos.x - boardMin * Screen.width) * Time.deltaTime;
			}
			if (mousePos.x > boardMax * Screen.width)
			{
				cameraDAnglY = (mousePos.x - boardMax * Screen.width) * Time.deltaTime;
			}
			if (mousePos.y < boardMin * Screen.height && cameraAngleX > 3f)
			{
				cameraDAnglX = (mousePos.y - boardMin * Screen.height) * Time.deltaTime;
			}
			if (mousePos.y > boardMax * Screen.height && cameraAngleX < 86f)
			{
				cameraDAnglX = (mousePos.y - boardMax * Screen.height) * Time.deltaTime;
			}
		}
		cameraAngleX += cameraDAnglX * dAngle;
		cameraAngleY += cameraDAnglY * dAngle;
		if (cameraAngleX < -360f)
		{
			cameraAngleX += 360f;
		}
		if (cameraAngleY < -360f)
		{
			cameraAngleY += 360f;
		}
		if (cameraAngleX > 360f)
		{
			cameraAngleX -= 360f;
		}
		if (cameraAngleY > 360f)
		{
			cameraAngleY -= 360f;
		}
		transform.eulerAngles = new Vector3(cameraAngleX, cameraAngleY, cameraAngleZ);
		// Reads the angles back from the transform, which Unity returns in [0, 360), before
		// placing the camera on a sphere of radius cameraR.
		deg2radX = transform.eulerAngles.x * Mathf.Deg2Rad;
		deg2radY = transform.eulerAngles.y * Mathf.Deg2Rad;
		// Pitch 0, yaw 0 and radius 13 put the camera at (X0 + 13, Y0, Z0); LookAt then aims it at
		// the centre.
		cameraX = cameraX0 + cameraR * Mathf.Cos(deg2radX) * Mathf.Cos(deg2radY);
		cameraY = cameraY0 + cameraR * Mathf.Sin(deg2radX);
		cameraZ = cameraZ0 + cameraR * Mathf.Cos(deg2radX) * Mathf.Sin(deg2radY);
		transform.position = new Vector3(cameraX, cameraY, cameraZ);
		transform.LookAt(vecLookAt);
		if (Mathf.Abs(cameraDAnglY) > 0.1)
		{
			cameraDAnglY /= rotationDamp;
		}
		else
		{
			cameraDAnglY = 0f;
		}
		if (cameraAngleX > 5f && cameraAngleX < 80f)
		{
			cameraDAnglX /= rotationDamp;
		}
		else
		{
			cameraDAnglX = 0f;
		}
	}

	/// <summary>
	/// On release in add mode, walls (&lt;100) and communications (400 to 449) are committed only
	/// if the pointer's x scale exceeds 0.1, otherwise the stroke is cancelled. Then all drag flags
	/// are reset. On press, drawing starts only when idle, with no menu choice open, and with the
	/// cursor inside the view and below floor 10.
	/// </summary>
	private void mouseStat()
	{
		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			cntMouseUp++;
			if (Main.operation == "add" && !Main.fPlate)
			{
				if (Menu.typeWall < 100 || (Menu.typeWall >= 400 && Menu.typeWall < 450))
				{
					if (Pointer.vecScale.x > 0.1)
					{
						if (Menu.typeWall < 100)
						{
							Main.fBlockCreate = true;
						}
						if (Menu.typeWall >= 400 && Menu.typeWall < 450)
						{
							Main.fCommunicationCreate = true;
						}
						print("");
					}
					else
					{
						Main.fLMBEnd = false;
					}
					if (Main.numFloor == 10)
					{
						Main.fLMB = false;
						Main.fLMBBegin = false;
					}
				}
				if (Menu.typeWall >= 100 && Menu.typeWall < 300)
				{
					Main.fLMBEnd = false;
					print("--------fLMBEnd=false----------");
				}
				print("GetKeyUpfLMB:" + Main.fLMB + " fL MBEn d:" + Main.fLMBEnd + " fPl ate:" + Main.fPlate + " fHelp:" + Main.fHelp);
			}
			if (Main.operation == "mod")
			{
				// The selection survives the release while the property panel is open.
				if (!Menu.fProperty)
				{
					Main.nameModify = "-";
					Main.parentPrev = "-";
					Main.parentNext = "-";
					Main.parent = "-";
				}
				Main.fMouseDoorWindows = false;
				Main.fLMBMod = false;
			}
			else
			{
				fModMarkerEnable = false;
			}
			Main.fLMB = false;
			Main.fLMBElement = false;
			Main.fLMBBegin = false;
			fModMarkerMove = false;
			fModMoveEnable = false;
			Main.fMouseClickOnBlock = false;
		}
		if (!Input.GetKeyDown(KeyCode.Mouse0))
		{
			return;
		}
		if (Main.operation == "add" && !Main.fLMB && !Main.fLMBEnd && !Main.fPlate && !Main.fHelp && Menu.mWallBrickChoice == 0 && Menu.mWallChoice == 0 && Input.mousePosition.x > mouseBorderLeft && Input.mousePosition.y < Screen.height - Menu.menuTopHeight && Main.numFloor < 10)
		{
			if (Menu.typeWall < 100 || (Menu.typeWall >= 400 && Menu.typeWall < 440))
			{
				Main.fLMB = true;
				Main.fLMBBegin = true;
				Main.fLMBElement = false;
				Main.fLMBMod = false;
			}
			if (Menu.typeWall >= 100 && Menu.typeWall < 300)
			{
				Main.fLMBElement = true;
				Main.fLMB = false;
				Main.fLMBBegin = true;
				Main.fLMBMod = false;
			}
		}
		if (Main.operation == "mod")
		{
			if (nameBlock != "-")
			{
				// Lets DelayMove decide between drag and click.
				StartCoroutine(DelayMove());
			}
			fRaycastFonBegin = true;
			Main.fLMBMod = true;
			Main.fLMB = false;
			Main.fLMBBegin = false;
		}
	}

	/// <summary>
	/// Opens the property flag, waits, then treats a still-held button as a drag, with the marker
	/// only for the "Kraj" cursor, and a released button as a click that shows the marker without
	/// moving.
	/// </summary>
	private IEnumerator DelayMove()
	{
		Menu.fProperty = true;
		yield return new WaitForSeconds(tDelayMoveEnable);
		if (Input.GetKey(KeyCode.Mouse0))
		{
			if (Main.typeCursor == "Kraj")
			{
				fModMoveEnable = true;
				fModMarkerEnable = true;
			}
			else
			{
				fModMoveEnable = true;
				fModMarkerEnable = false;
			}
		}
		else
		{
			fModMoveEnable = false;
			fModMarkerEnable = true;
		}
		fDelayBusy = false;
	}

	/// <summary>
	/// From the cursor at mid-height of the floor, casts four horizontal rays at 0, 90, 180 and 270
	/// degrees, up to 10 units each. For each hit it casts back against the hit normal up to 3
	/// units. When that also hits, it marks the pointer as near and copies the wall's rotation and
	/// the hit point, unless a stroke has ended. A later direction overwrites an earlier one.
	/// </summary>
	private void Snap()
	{
		Vector3 origin = new Vector3(vecPoint.x, Height(), vecPoint.z);
		RaycastHit hitInfo;
		Pointer.fNear = false;
		for (int i = 0; i < 4; i++)
		{
			Vector3 direction = new Vector3(Mathf.Cos(i * 90 * Mathf.Deg2Rad), 0f, Mathf.Sin(i * 90 * Mathf.Deg2Rad));
			if (!Physics.Raycast(origin, direction, out hitInfo, 10f, maskBlock))
			{
				continue;
			}
			Vector3 normal = hitInfo.normal;
			Vector3 end = new Vector3(Mathf.Cos((Pointer.vecRotation.y + 90f) * Mathf.Deg2Rad), origin.y, Mathf.Sin((Pointer.vecRotation.y + 90f) * Mathf.Deg2Rad));
			Debug.DrawLine(end, origin, new Color(1f, 0.7f, 0.8f));
			if (Physics.Raycast(origin, new Vector3(-normal.x, 0f, -normal.z), out hitInfo, 3f, maskBlock))
			{
				Pointer.fNear = true;
				print("GetKeyDown+90fLMB:" + Main.fLMB + " fLMBEnd:" + Main.fLMBEnd + " fPlate:" + Main.fPlate + " fHelp:" + Main.fHelp + " P.vecSc:" + Pointer.vecScale);
				if (!Main.fLMBEnd)
				{
					Pointer.vecRotation = hitInfo.transform.eulerAngles;
					Pointer.vecPosition = hitInfo.point;
				}
				Debug.DrawLine(end, origin, new Color(0.8f, 0.7f, 1f));
			}
		}
	}

	/// <summary>
	/// Middle of the current floor: with heights 3 and 3 on floor 2, the total is 6 - 1.5 = 4.5. On
	/// floor 0 the loop adds nothing, giving minus half of height[0].
	/// </summary>
	private float Height()
	{
		float total = 0f;
		for (int i = 1; i <= Main.numFloor; i++)
		{
			total += Main.height[i];
		}
		return total - Main.height[Main.numFloor] / 2f;
	}

	private void OnTriggerEnter(Collider other)
	{
	}
}
