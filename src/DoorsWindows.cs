/*
 * Keeps one door or window in a house editor in step with the shared Main arrays, using slot num,
 * so other code can save, reload and lay it out. Start takes the next element slot and then does
 * one of three things: restores a loaded transform, drops the element at the pointer, or, in
 * "menuMaster", places it on a wall through ResizeWindow or ResizeDoor. Each frame Update handles
 * mouse resizing and moving on the current floor, deletion, relayout when Main's house sizes or
 * per-wall counts change, and 2D/3D view switches. SaveData writes the transform back after
 * changes, and Height supplies the vertical coordinate for each view mode.
 */
using System;
using UnityEngine;

public class DoorsWindows : MonoBehaviour
{
	private int direction;

	/// <summary>
	/// Wall number 1–4, copied from Main.elementOnWall on the first layout call; 0 means not yet
	/// assigned. Wall 1 lies at z=0, wall 2 at z=houseLenght, wall 3 at x=houseWidth and wall 4 at
	/// x=0.
	/// </summary>
	private int elementOnWall;

	/// <summary>
	/// Height uses this flag and f2DBegin to spot the first call after a view switch, so the 3D
	/// height is captured or restored once per switch.
	/// </summary>
	private bool f3DBegin = true;

	private bool f2DBegin = false;

	/// <summary>
	/// Main.f3D as seen on the last frame; when it differs, Update repositions the element for the
	/// new view.
	/// </summary>
	private bool f3DPrev;

	/// <summary>
	/// Set before Destroy so that SaveData no longer overwrites the zeroed scale that marks the
	/// slot as removed.
	/// </summary>
	private bool fDestroy = false;

	private bool fModBegin = false;

	private bool fMod;

	/// <summary>
	/// True from a mouse press on this element until any mouse release; while it is set, Update
	/// applies the drag each frame.
	/// </summary>
	private bool fKey = false;

	/// <summary>
	/// Floor index; it indexes Main.height and the per-floor count arrays, and floors 0–4 pick the
	/// render layer.
	/// </summary>
	private int floor = 1;

	/// <summary>
	/// Subtracted in Height's floor-sum branch; dragging vertically in 3D lowers it by the same
	/// amount the element rises.
	/// </summary>
	private float height0;

	/// <summary>
	/// The y kept for 3D view; Height stores it when 2D view begins and restores it when 3D view
	/// returns.
	/// </summary>
	private float height3D = 0f;

	private float houseLenght;

	private float houseWidth;

	private int num;

	/// <summary>
	/// Nonzero for elements of an added building; their layout is then restored from the stored
	/// arrays by ResizeAddBuilding instead of being computed.
	/// </summary>
	private int numAddBuilding;

	/// <summary>
	/// Per-wall door and window counts last seen by needResize; a mismatch with Main triggers a
	/// relayout.
	/// </summary>
	private int numDoorSide;

	private int numWindowSide;

	/// <summary>
	/// This element's 1-based position among the openings of its kind on its wall, taken from
	/// Main.nw or Main.nd.
	/// </summary>
	private int numMaster;

	/// <summary>
	/// In ResizeWindow this holds the gap between openings; in ResizeDoor it holds the total
	/// opening count on the wall.
	/// </summary>
	private float kChunk;

	/// <summary>
	/// World units per pixel of mouse movement: a 20-pixel drag changes scale or position by 1
	/// unit.
	/// </summary>
	private float kMouse = 0.05f;

	private float overWall = 0.0001f;

	private float left;

	private float right;

	private float up;

	private float bottom;

	private Vector3 vecModBegin;

	private Vector3 vecModDirect;

	private Vector3 vecMouse0;

	private Vector3 vecParentPrev;

	private Vector3 vecParentD;

	/// <summary>
	/// "-" means no collider has been touched yet, so the first trigger contact sets the parent.
	/// </summary>
	private string parent = "-";

	private string sMenu = "  ";

	private string sType = " ";

	private float width;

	private void Start()
	{
		sMenu = Menu.sMenutype;
		// Main.numElement is incremented right after being read, so each new instance gets the
		// next slot.
		num = Main.numElement;
		Main.numElement++;
		numAddBuilding = Main.numAddBuilding;
		if (Menu.sMenutype == "menuWork")
		{
			if (Main.fLoad)
			{
				transform.position = Main.aVecElement[num];
				transform.localScale = Main.aVecElementScale[num];
				transform.eulerAngles = Main.aVecElementRotate[num];
				floor = Main.aElementFloor[num];
				// Codes 100–199 mean window and 200–299 mean door; any other code leaves sType as
				// " ", which SaveData later stores as a door (200).
				if (Main.aElementType[num] >= 100 && Main.aElementType[num] < 200)
				{
					sType = "window";
				}
				if (Main.aElementType[num] >= 200 && Main.aElementType[num] < 300)
				{
					sType = "door";
				}
			}
			else
			{
				floor = Main.numFloor;
				transform.position = new Vector3(Pointer.vecPosition.x, Height(), Pointer.vecPosition.z);
				transform.localScale = Main.aVecElementScale[num];
				Main.aVecElementRotate[num] = Main.vecElementRotate;
				transform.eulerAngles = Main.vecElementRotate;
				SaveData();
				Main.aElementFloor[num] = floor;
			}
		}
		if (Menu.sMenutype == "menuMaster")
		{
			if (numAddBuilding == 0)
			{
				floor = Main.numFloor;
			}
			else
			{
				floor = Main.aElementFloor[num];
			}
			houseLenght = Main.houseLenght;
			houseWidth = Main.houseWidth;
			Main.aElementFloor[num] = floor;
			// The window branch overwrites the stored type with 100, so the door test below can
			// then pass only through Menu.typeWall, and at most one branch runs.
			if ((Menu.typeWall >= 100 && Menu.typeWall < 200) || (Main.aElementType[num] >= 100 && Main.aElementType[num] < 200))
			{
				sType = "window";
				Main.aElementType[num] = 100;
				if (numAddBuilding == 0)
				{
					ResizeWindow();
				}
				else
				{
					ResizeAddBuilding();
				}
				SaveData();
			}
			if ((Menu.typeWall >= 200 && Menu.typeWall < 300) || (Main.aElementType[num] >= 200 && Main.aElementType[num] < 300))
			{
				sType = "door";
				Main.aElementType[num] = 200;
				if (numAddBuilding == 0)
				{
					ResizeDoor();
				}
				else
				{
					ResizeAddBuilding();
				}
				SaveData();
			}
		}
		// Records the element's top and bottom y as they are at start-up.
		up = transform.position.y + transform.localScale.y / 2f;
		bottom = transform.position.y - transform.localScale.y / 2f;
		Main.vecParent = Main.vecBlock;
		name = "DoorWin" + Convert.ToString(num);
		// Floors 0–4 each get their own layer; any other floor keeps the prefab's layer.
		if (floor == 0)
		{
			gameObject.layer = Main.layerDoorWindow0;
		}
		if (floor == 1)
		{
			gameObject.layer = Main.layerDoorWindow1;
		}
		if (floor == 2)
		{
			gameObject.layer = Main.layerDoorWindow2;
		}
		if (floor == 3)
		{
			gameObject.layer = Main.layerDoorWindow3;
		}
		if (floor == 4)
		{
			gameObject.layer = Main.layerDoorWindow4;
		}
		SaveData();
		// Added-building elements are moved by that building's origin when Main.fAddBuildingMove
		// is set.
		if (numAddBuilding > 0 && Main.fAddBuildingMove)
		{
			transform.position = Main.aVecBlock[num] + Main.aVecBuilding0[numAddBuilding];
		}
		Main.fLMBEnd = false;
		f3DPrev = Main.f3D;
		// In 3D the stored position is used as is; in 2D x and z are kept and y comes from
		// Height().
		if (f3DPrev)
		{
			transform.position = Main.aVecElement[num];
		}
		else
		{
			transform.position = new Vector3(Main.aVecElement[num].x, Height(), Main.aVecElement[num].z);
		}
		Main.fLoadPart = false;
	}

	private void OnTriggerEnter(Collider col)
	{
		// Only the first collider becomes the parent. Its index in Main.aBlockName is stored, and
		// if names repeat the last match wins.
		if (parent == "-")
		{
			parent = col.name;
			vecParentD = col.transform.position - transform.position;
			for (int i = 0; i < Main.num; i++)
			{
				if (parent == Main.aBlockName[i])
				{
					Main.aElementParent[num] = i;
				}
			}
		}
		if (Main.operation == "mod" && Menu.typeWall >= 100 && Menu.typeWall < 200)
		{
			vecParentD = col.transform.position - transform.position;
			print("M od vecParentD " + vecParentD);
		}
	}

	private void Update()
	{
		if (sMenu != Menu.sMenutype)
		{
			sMenu = Menu.sMenutype;
		}
		if (Main.operation == "mod")
		{
			// Clicks count only when the mouse is right of Camera1.mouseBorderLeft and below
			// Camera1.mouseBorderUp.
			if (Input.mousePosition.x > Camera1.mouseBorderLeft && Input.mousePosition.y < Camera1.mouseBorderUp)
			{
				if (Input.GetKeyDown(KeyCode.Mouse0) && name == Camera1.nameBlock)
				{
					Main.numElementCurr = num;
					Main.nameModify = name;
				}
				if (Input.GetKey(KeyCode.Mouse0) && name == Main.nameModify)
				{
					// While the target is held, any negative scale from dragging is turned
					// positive on each axis.
					transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y), Mathf.Abs(transform.localScale.z));
				}
			}
			// Once the button is up, the target snaps back to its stored transform, so only
			// changes that passed through SaveData remain.
			if (!Input.GetKey(KeyCode.Mouse0) && name == Main.nameModify)
			{
				transform.position = Main.aVecElement[num];
				transform.localScale = Main.aVecElementScale[num];
				transform.eulerAngles = Main.aVecElementRotate[num];
			}
		}
		// Deletion zeroes the stored scale to mark the slot as removed and clears its parent, and
		// fDestroy stops later writes to it.
		if (Main.operation == "del" && Camera1.nameBlock == name && Input.GetKeyDown(KeyCode.Mouse0))
		{
			print("Del Input.GetKeyDownWin");
			fDestroy = true;
			Main.aVecElementScale[num] = Vector3.zero;
			Main.aElementParent[num] = 0;
			Destroy(gameObject);
		}
		// Dragging is allowed only for elements on the floor being edited, and not in "show" mode.
		if (floor == Main.numFloor)
		{
			if (Main.operation != "show")
			{
				if (name == Camera1.nameBlock && Input.GetKeyDown(KeyCode.Mouse0))
				{
					// Records the press position, the hit point and the hit normal with x and z
					// swapped, then sets fKey so later frames apply the drag.
					vecMouse0 = Input.mousePosition;
					vecModBegin = Camera1.vecPoint;
					vecModDirect = Camera1.vecNorm;
					float z = vecModDirect.z;
					vecModDirect.z = vecModDirect.x;
					vecModDirect.x = z;
					fKey = true;
				}
				// A release anywhere ends the drag and saves the result.
				if (Input.GetKeyUp(KeyCode.Mouse0))
				{
					fKey = false;
					SaveData();
				}
				if (fKey)
				{
					if (Menu.typeMod == 0)
					{
						// Scale grows by the per-frame mouse delta times kMouse; for example, 40
						// px to the right widens it by 2 units. vecMouse0 is reset each frame, so
						// deltas never add up twice.
						transform.localScale = new Vector3(transform.localScale.x + (Input.mousePosition.x - vecMouse0.x) * kMouse, transform.localScale.y + (Input.mousePosition.y - vecMouse0.y) * kMouse, transform.localScale.z);
						vecMouse0 = Input.mousePosition;
					}
					if (Menu.typeMod == 1)
					{
						// Moves along the wall, with angle = yaw + 90°. At yaw 0, sin = 1 and cos
						// ≈ 0, so horizontal mouse motion changes x only; at yaw 90, sin ≈ 0 and
						// cos = −1, so it moves along −z.
						float angle = (transform.eulerAngles.y + 90f) * Mathf.Deg2Rad;
						if (Main.f3D)
						{
							height0 -= (Input.mousePosition.y - vecMouse0.y) * kMouse;
							transform.position = new Vector3(transform.position.x + (Input.mousePosition.x - vecMouse0.x) * kMouse * Mathf.Sin(angle), transform.position.y + (Input.mousePosition.y - vecMouse0.y) * kMouse, transform.position.z + (Input.mousePosition.x - vecMouse0.x) * kMouse * Mathf.Cos(angle));
						}
						else
						{
							// In 2D, vertical mouse motion drives z (scaled by cos) rather than
							// height, and y is recomputed by Height().
							transform.position = new Vector3(transform.position.x + (Input.mousePosition.x - vecMouse0.x) * kMouse * Mathf.Sin(angle), Height(), transform.position.z + (Input.mousePosition.y - vecMouse0.y) * kMouse * Mathf.Cos(angle));
						}
						vecMouse0 = Input.mousePosition;
					}
					// Because the typeMod branches above already reset vecMouse0, these cursor
					// resizes see a zero delta in frames where typeMod is 0 or 1.
					if (Main.typeCursor == "vert")
					{
						transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y + (Input.mousePosition.y - vecMouse0.y) * kMouse, transform.localScale.z);
						vecMouse0 = Input.mousePosition;
					}
					if (Main.typeCursor == "hor")
					{
						transform.localScale = new Vector3(transform.localScale.x + (Input.mousePosition.x - vecMouse0.x) * kMouse, transform.localScale.y, transform.localScale.z);
						vecMouse0 = Input.mousePosition;
					}
					SaveData();
				}
			}
		}
		// During a load that deletes old content, every element that is not an added building
		// marks its slot removed and destroys itself.
		if (Main.fLoad && Main.fLoadDelete && !Main.fAddBuilding)
		{
			print("fElementLoadDelete " + num);
			Main.aVecElementScale[num] = Vector3.zero;
			Destroy(gameObject);
		}
		if (Menu.sMenutype == "menuMaster")
		{
			// A relayout runs when the cached house length, house width or wall width, or the x
			// scale compared with Main's window sizes in metres (/1000), differs from Main.
			if (houseLenght != Main.houseLenght || houseWidth != Main.houseWidth || width != Main.wallWidth || transform.localScale.x != Main.windowWidth / 1000f || transform.localScale.x != Main.windowHeight / 1000f)
			{
				houseLenght = Main.houseLenght;
				houseWidth = Main.houseWidth;
				width = Main.wallWidth;
				if (numAddBuilding == 0)
				{
					if (sType == "window")
					{
						ResizeWindow();
					}
					else
					{
						ResizeDoor();
					}
				}
				else
				{
					ResizeAddBuilding();
				}
			}
			// Unity's Destroy takes effect at the end of the frame, so needResize and
			// ColoringTexturing still run this frame after a destroy.
			needDestroy();
			needResize();
		}
		if (f3DPrev != Main.f3D)
		{
			f3DPrev = Main.f3D;
			if (f3DPrev)
			{
				transform.position = Main.aVecElement[num];
			}
			else
			{
				transform.position = new Vector3(Main.aVecElement[num].x, Height(), Main.aVecElement[num].z);
			}
		}
		ColoringTexturing();
	}

	private void ColoringTexturing()
	{
		// Elements on the current floor are white, and a hovered one is tinted by operation: green
		// for add, blue for mod, red for del. Other floors get alpha Main.transparent except in
		// "menuMaster", and "show" forces opaque white.
		if (floor == Main.numFloor)
		{
			GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
			if (Camera1.nameBlock == name)
			{
				if (Main.operation == "add")
				{
					GetComponent<Renderer>().material.SetColor("_Color", new Color(0.8f, 1f, 0.8f, 1f));
				}
				if (Main.operation == "mod")
				{
					GetComponent<Renderer>().material.SetColor("_Color", new Color(0.8f, 0.8f, 1f, 1f));
				}
				if (Main.operation == "del")
				{
					GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 0.8f, 0.8f, 1f));
				}
			}
		}
		else if (Menu.sMenutype != "menuMaster")
		{
			GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, Main.transparent));
		}
		if (Main.operation == "show")
		{
			GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
		}
	}

	/// <summary>
	/// On the first call it takes its wall and slot from Main. The gap is (wall length − total door
	/// width − total window width − wallWidth) / (openings + 1). Example: wall 10, one 1000 mm
	/// door, two 1500 mm windows, wallWidth 0.5 gives (10 − 4.5)/4 = 1.375. Window 1 (≤ 2/2) gets x
	/// = 0.25 + 1.375 + 1.5 − 0.75 = 2.375, and window 2 gets 0.25 + 4.125 + 3 − 0.75 + 1 = 7.625,
	/// with the door between them.
	/// </summary>
	private void ResizeWindow()
	{
		if (elementOnWall == 0)
		{
			elementOnWall = Main.elementOnWall;
			Main.aElementWall[num] = elementOnWall;
			numMaster = Main.nw;
		}
		if (elementOnWall == 1)
		{
			kChunk = (Main.houseWidth - (Main.aNumDoor[floor, elementOnWall] * Main.doorWidth / 1000f + Main.aNumWindow[floor, elementOnWall] * Main.windowWidth / 1000f + Main.wallWidth * 1f)) / (Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall] + 1);
			float x = Main.wallWidth + kChunk * numMaster + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f;
			if (numMaster <= Main.aNumWindow[floor, elementOnWall] / 2)
			{
				x = Main.wallWidth / 2f + kChunk * numMaster + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f;
			}
			if (numMaster > Main.aNumWindow[floor, elementOnWall] / 2)
			{
				x = Main.wallWidth / 2f + kChunk * (numMaster + Main.aNumDoor[floor, elementOnWall]) + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f + Main.doorWidth / 1000f * Main.aNumDoor[floor, elementOnWall];
			}
			transform.eulerAngles = new Vector3(0f, 0f, 0f);
			// Windows sit a tenth of the floor height above Height(); doors sit the same amount
			// below it.
			transform.position = new Vector3(x, Height() + Main.height[floor] / 10f, 0f);
		}
		if (elementOnWall == 2)
		{
			kChunk = (Main.houseWidth - (Main.aNumDoor[floor, elementOnWall] * Main.doorWidth / 1000f + Main.aNumWindow[floor, elementOnWall] * Main.windowWidth / 1000f + Main.wallWidth * 1f)) / (Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall] + 1);
			float x = 1f;
			if (numMaster <= Main.aNumWindow[floor, elementOnWall] / 2)
			{
				x = Main.wallWidth / 2f + kChunk * numMaster + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f;
			}
			if (numMaster > Main.aNumWindow[floor, elementOnWall] / 2)
			{
				x = Main.wallWidth / 2f + kChunk * (numMaster + Main.aNumDoor[floor, elementOnWall]) + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f + Main.doorWidth / 1000f * Main.aNumDoor[floor, elementOnWall];
			}
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			transform.position = new Vector3(x, Height() + Main.height[floor] / 10f, Main.houseLenght);
		}
		if (elementOnWall == 3)
		{
			kChunk = (Main.houseLenght - (Main.aNumDoor[floor, elementOnWall] * Main.doorWidth / 1000f + Main.aNumWindow[floor, elementOnWall] * Main.windowWidth / 1000f + Main.wallWidth * 1f)) / (Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall] + 1);
			float z = 1f;
			if (numMaster <= Main.aNumWindow[floor, elementOnWall] / 2)
			{
				z = Main.wallWidth / 2f + kChunk * numMaster + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f;
			}
			if (numMaster > Main.aNumWindow[floor, elementOnWall] / 2)
			{
				z = Main.wallWidth / 2f + kChunk * (numMaster + Main.aNumDoor[floor, elementOnWall]) + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f + Main.doorWidth / 1000f * Main.aNumDoor[floor, elementOnWall];
			}
			transform.eulerAngles = new Vector3(0f, 90f, 0f);
			transform.position = new Vector3(Main.houseWidth, Height() + Main.height[floor] / 10f, z);
		}
		if (elementOnWall == 4)
		{
			kChunk = (Main.houseLenght - (Main.aNumDoor[floor, elementOnWall] * Main.doorWidth / 1000f + Main.aNumWindow[floor, elementOnWall] * Main.windowWidth / 1000f + Main.wallWidth * 1f)) / (Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall] + 1);
			float z = 1f;
			if (numMaster <= Main.aNumWindow[floor, elementOnWall] / 2)
			{
				z = Main.wallWidth / 2f + kChunk * numMaster + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f;
			}
			if (numMaster > Main.aNumWindow[floor, elementOnWall] / 2)
			{
				z = Main.wallWidth / 2f + kChunk * (numMaster + Main.aNumDoor[floor, elementOnWall]) + Main.windowWidth / 1000f * numMaster - Main.windowWidth / 2000f + Main.doorWidth / 1000f * Main.aNumDoor[floor, elementOnWall];
			}
			transform.eulerAngles = new Vector3(0f, -90f, 0f);
			transform.position = new Vector3(0f, Height() + Main.height[floor] / 10f, z);
		}
		// Sizes come from millimetres (/1000). The depth is wallWidth + 0.1, so the block sticks
		// out of both wall faces.
		transform.localScale = new Vector3(Main.windowWidth / 1000f, Main.windowHeight / 1000f, Main.wallWidth + 0.1f);
		SaveData();
	}

	/// <summary>
	/// Doors are spaced evenly: wall length / (openings + 1) × (windows/2 + numMaster), where
	/// windows/2 uses integer division. Example: wall 10, one door and two windows gives 10/4 × (1
	/// + 1) = 5, the centre of the wall.
	/// </summary>
	private void ResizeDoor()
	{
		if (elementOnWall == 0)
		{
			elementOnWall = Main.elementOnWall;
			numMaster = Main.nd;
			Main.aElementWall[num] = elementOnWall;
		}
		float z;
		if (elementOnWall == 1)
		{
			kChunk = Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall];
			z = Main.houseWidth / (kChunk + 1f) * (Main.aNumWindow[floor, elementOnWall] / 2 + numMaster);
			transform.eulerAngles = new Vector3(0f, 0f, 0f);
			transform.position = new Vector3(z, Height() - Main.height[floor] / 10f, 0f);
		}
		if (elementOnWall == 2)
		{
			kChunk = Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall];
			z = Main.houseWidth / (kChunk + 1f) * (Main.aNumWindow[floor, elementOnWall] / 2 + numMaster);
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
			transform.position = new Vector3(z, Height() - Main.height[floor] / 10f, Main.houseLenght);
		}
		if (elementOnWall == 3)
		{
			kChunk = Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall];
			z = Main.houseLenght / (kChunk + 1f) * (Main.aNumWindow[floor, elementOnWall] / 2 + numMaster);
			transform.eulerAngles = new Vector3(0f, 90f, 0f);
			transform.position = new Vector3(Main.houseWidth, Height() - Main.height[floor] / 10f, z);
		}
		if (elementOnWall == 4)
		{
			kChunk = Main.aNumDoor[floor, elementOnWall] + Main.aNumWindow[floor, elementOnWall];
			z = Main.houseLenght / (kChunk + 1f) * (Main.aNumWindow[floor, elementOnWall] / 2 + numMaster);
			transform.eulerAngles = new Vector3(0f, -90f, 0f);
			transform.position = new Vector3(0f, Height() - Main.height[floor] / 10f, z);
		}
		transform.localScale = new Vector3(Main.doorWidth / 1000f, Main.doorHeight / 1000f, Main.wallWidth + 0.1f);
		SaveData();
	}

	/// <summary>
	/// Added-building elements skip computed layout and reapply their stored transform.
	/// </summary>
	private void ResizeAddBuilding()
	{
		transform.position = Main.aVecElement[num];
		transform.localScale = Main.aVecElementScale[num];
		transform.eulerAngles = Main.aVecElementRotate[num];
	}

	/// <summary>
	/// If the slot number is above Main's current count for its kind and wall, the count has
	/// shrunk. The method records the new count in the Prev array, zeroes the stored scale and
	/// destroys the element; for example, going from 3 windows to 2 removes numMaster 3.
	/// </summary>
	private void needDestroy()
	{
		if (sType == "window")
		{
			if (elementOnWall == 1 && numMaster > Main.aNumWindow[floor, elementOnWall])
			{
				Main.aNumWindowPrev[floor, elementOnWall] = Main.aNumWindow[floor, elementOnWall];
				fDestroy = true;
				Main.aVecElementScale[num] = Vector3.zero;
				print("scale " + num + ": " + Main.aNumWindow[floor, elementOnWall]);
				Destroy(gameObject);
			}
			if (elementOnWall == 2 && numMaster > Main.aNumWindow[floor, elementOnWall])
			{
				Main.aNumWindowPrev[floor, elementOnWall] = Main.aNumWindow[floor, elementOnWall];
				fDestroy = true;
				Main.aVecElementScale[num] = Vector3.zero;
				print("scale " + num + ": " + Main.aVecElementScale[num]);
				Destroy(gameObject);
			}
			if (elementOnWall == 3 && numMaster > Main.aNumWindow[floor, elementOnWall])
			{
				Main.aNumWindowPrev[floor, elementOnWall] = Main.aNumWindow[floor, elementOnWall];
				fDestroy = true;
				Main.aVecElementScale[num] = Vector3.zero;
				print("Destroy W right scale " + num + ": " + Main.aVecElementScale[num]);
				Destroy(gameObject);
			}
			if (elementOnWall == 4 && numMaster > Main.aNumWindow[floor, elementOnWall])
			{
				Main.aNumWindowPrev[floor, elementOnWall] = Main.aNumWindow[floor, elementOnWall];
				fDestroy = true;
				Main.aVecElementScale[num] = Vector3.zero;
				print("Dest roy W left scale " + num + ": " + Main.aVecElementScale[num]);
				Destroy(gameObject);
			}
		}
		if (sType == "door")
		{
			if (elementOnWall == 1 && numMaster > Main.aNumDoor[floor, elementOnWall])
			{
				Main.aNumDoorPrev[floor, elementOnWall] = Main.aNumDoor[floor, elementOnWall];
				fDestroy = true;
				Main.aVecElementScale[num] = Vector3.zero;
				print("Dest roy front " + numMaster + " aNumDo: " + Main.aNumDoor[floor, elementOnWall]);
				Destroy(gameObject);
			}
			if (elementOnWall == 2 && numMaster > Main.aNumDoor[floor, elementOnWall])
			{
				Main.aNumDoorPrev[floor, elementOnWall] = Main.aNumDoor[floor, elementOnWall];
				fDestroy = true;
				Main.aVecElementScale[num] = Vector3.zero;
				print("Des troy rear scale " + num + ": " + Main.aVecElementScale[num]);
				Destroy(gameObject);
			}
			if (elementOnWall == 3 && numMaster > Main.aNumDoor[floor, elementOnWall])
			{
				Main.aNumDoorPrev[floor, elementOnWall] = Main.aNumDoor[floor, elementOnWall];
				fDestroy = true;
				print("Destroy Right scale " + num + ": " + Main.aVecElementScale[num]);
				Main.aVecElementScale[num] = Vector3.zero;
				Destroy(gameObject);
			}
			if (elementOnWall == 4 && numMaster > Main.aNumDoor[floor, elementOnWall])
			{
				Main.aNumDoorPrev[floor, elementOnWall] = Main.aNumDoor[floor, elementOnWall];
				fDestroy = true;
				print("Dest roy L num " + num + " numMaster: " + numMaster + " aNumDo " + Main.aNumDoor[floor, elementOnWall]);
				Main.aVecElementScale[num] = Vector3.zero;
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Relays out only when the door or window count on its wall differs from the cached pair.
	/// While elementOnWall is 0 no branch matches, thanks to &amp;&amp; short-circuiting, and the
	/// arrays are not indexed.
	/// </summary>
	private void needResize()
	{
		if (sType == "window")
		{
			if (elementOnWall == 1 && (numWindowSide != Main.aNumWindow[floor, elementOnWall] || numDoorSide != Main.aNumDoor[floor, elementOnWall]))
			{
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeWindow();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
			if (elementOnWall == 2 && (numWindowSide != Main.aNumWindow[floor, elementOnWall] || numDoorSide != Main.aNumDoor[floor, elementOnWall]))
			{
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeWindow();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
			if (elementOnWall == 3 && (numWindowSide != Main.aNumWindow[floor, elementOnWall] || numDoorSide != Main.aNumDoor[floor, elementOnWall]))
			{
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeWindow();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
			if (elementOnWall == 4 && (numWindowSide != Main.aNumWindow[floor, elementOnWall] || numDoorSide != Main.aNumDoor[floor, elementOnWall]))
			{
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeWindow();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
		}
		if (sType == "door")
		{
			if (elementOnWall == 1 && (numDoorSide != Main.aNumDoor[floor, elementOnWall] || numWindowSide != Main.aNumWindow[floor, elementOnWall]))
			{
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeDoor();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
			if (elementOnWall == 2 && (numDoorSide != Main.aNumDoor[floor, elementOnWall] || numWindowSide != Main.aNumWindow[floor, elementOnWall]))
			{
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeDoor();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
			if (elementOnWall == 3 && (numDoorSide != Main.aNumDoor[floor, elementOnWall] || numWindowSide != Main.aNumWindow[floor, elementOnWall]))
			{
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeDoor();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
			if (elementOnWall == 4 && (numDoorSide != Main.aNumDoor[floor, elementOnWall] || numWindowSide != Main.aNumWindow[floor, elementOnWall]))
			{
				numDoorSide = Main.aNumDoor[floor, elementOnWall];
				numWindowSide = Main.aNumWindow[floor, elementOnWall];
				if (numAddBuilding == 0)
				{
					ResizeDoor();
				}
				else
				{
					ResizeAddBuilding();
				}
			}
		}
	}

	private void SaveData()
	{
		if (!fDestroy)
		{
			// The stored y is replaced by Height(), which reads the previously stored y to choose
			// its mode. Every sType other than "window" is stored as a door (200).
			Main.aVecElement[num] = new Vector3(transform.position.x, Height(), transform.position.z);
			Main.aVecElementScale[num] = transform.localScale;
			Main.aVecElementRotate[num] = transform.eulerAngles;
			if (sType == "window")
			{
				Main.aElementType[num] = 100;
			}
			else
			{
				Main.aElementType[num] = 200;
			}
		}
	}

	private float Height()
	{
		// If the stored y is 0 or the menu is "menuMaster", the result is the sum of heights of
		// floors 1..floor, minus half the current floor and height0. With heights 3 and 3 on floor
		// 2 that gives 6 − 1.5 = 4.5. Floor 0 gives −height[0]/2.
		float sum = 0f;
		if (Main.aVecElement[num].y == 0f || Menu.sMenutype == "menuMaster")
		{
			for (int i = 1; i <= floor; i++)
			{
				sum += Main.height[i];
			}
			sum -= Main.height[floor] / 2f + height0;
		}
		else
		{
			// In 3D the held y is returned. On the first 3D call after 2D, the y captured when 2D
			// began is restored and stored. f3DBegin starts true, so no restore happens before any
			// switch.
			if (Main.f3D)
			{
				if (!f3DBegin)
				{
					f3DBegin = true;
					f2DBegin = false;
					transform.position = new Vector3(transform.position.x, height3D, transform.position.z);
					Main.aVecElement[num] = transform.position;
				}
				height3D = transform.position.y;
			}
			else if (!f2DBegin)
			{
				f2DBegin = true;
				f3DBegin = false;
				height3D = transform.position.y;
			}
			for (int j = 1; j <= floor; j++)
			{
				sum += Main.height[j];
			}
			if (Main.f3D)
			{
				sum = height3D;
			}
			else
			{
				// In 2D the result is the floor sum plus twice the current floor's height; for
				// example, heights 3 and 3 on floor 1 with numFloor 1 give 3 + 6 = 9.
				sum += 2f * Main.height[Main.numFloor];
			}
		}
		return sum;
	}

	private void OnGUI()
	{
	}
}
