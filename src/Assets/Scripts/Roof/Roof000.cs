/*
 * Builds an editable roof over a house model from two point sets and turns them into a textured
 * mesh. The aKonek spheres (vecKonek) sit at height0 plus the roof height, in pairs joined by a
 * `line` cube. The aKraj cubes (vecKraj) sit at height0 minus roofDown and are joined by
 * `lineKraj` cubes. Each frame Update polls static state on Main and Menu to start creation,
 * resizing or loading coroutines, or to drag a picked point in "mod" mode. The neighbour tables
 * from CalcNear4Point or CalcNear1Point drive both DrawLineKraj and DrawTriangles. Most fields are
 * public static, so other scripts share these counts and positions.
 */
using UnityEngine;
using System.Collections;

public class Roof000 : MonoBehaviour
{
	/// <summary>
	/// Bounds the second index of every [roofMax, pointMax] array and the length of the per-point
	/// neighbour arrays, so point indices run 0..7.
	/// </summary>
	static int pointMax = 8;
	/// <summary>
	/// Bounds the first index of the per-roof arrays, so numRoof must stay in 0..2.
	/// </summary>
	static int roofMax = 3;
	/// <summary>
	/// Yaw in degrees of the current pair line, made signed by the dir.x test wherever it is
	/// computed. CreatePointsValmovaya rotates it by 90 to place corners.
	/// </summary>
	float angleLine;
	/// <summary>
	/// Alpha that OpacityDimension gives every point marker.
	/// </summary>
	float alpha = 0.3f;
	/// <summary>
	/// Per-roof offset. Only CreateRoof2Skatnaya writes and reads it.
	/// </summary>
	public static Vector3[] aBasePoint = new Vector3[roofMax];
	public static bool[] afPointNear = new bool[pointMax];
	float[] aRoofHeight = new float[ 10];
	float[] aRoofWidth = new float[ 10];
	float[] aRoofLength = new float[ 10];
	/// <summary>
	/// For each aKraj index, the index of its nearest other aKraj point. DrawLineKraj draws an edge
	/// from each point to this one and to aPointNearMore.
	/// </summary>
	public static int[] aPointNearLess = new int[pointMax];
	/// <summary>
	/// For each aKraj index, its second-nearest aKraj point, meaning the nearest one that is not
	/// aPointNearLess.
	/// </summary>
	public static int[] aPointNearMore = new int[pointMax];
	/// <summary>
	/// For each aKraj index, the mesh vertex index of its nearest aKonek point. This is offset past
	/// all aKraj vertices because DrawTriangles stores aKonek vertices after them.
	/// </summary>
	public static int[] aPointNearKonek = new int[pointMax];
	/// <summary>
	/// For each aKonek index, the other member of its pair: even i pairs with i + 1 and odd i with
	/// i - 1.
	/// </summary>
	public static int[] aPointNearKonekKonek = new int[pointMax];
	bool fChangeWall;
	bool fFirstEnter;
	bool fFirstEnterLoadTexture;
	/// <summary>
	/// Set elsewhere. Together with Main.fLoad it makes Update rebuild the roof from the static
	/// arrays; Update clears it first, so only one LoadRoof starts.
	/// </summary>
	public static bool fLoadRoof = false;
	/// <summary>
	/// fMoveKonek and fMoveKraj tell which kind of point is being dragged. FindMovePoint sets them,
	/// and while either is true Update calls MovePoint every frame.
	/// </summary>
	public static bool fMoveKonek = false;
	public static bool fMoveKraj = false;
	public static bool fMovePoint = false;
	public static bool fMovePointKraj = false;
	/// <summary>
	/// When false in the work menu with Main.numFloor 10, DrawTriangles zeroes the triangle list
	/// instead of building faces.
	/// </summary>
	public static bool fShowRoof = true;
	GameObject[,] aKonek = new GameObject[roofMax, pointMax];
	GameObject[,] aKraj = new GameObject[roofMax, pointMax];
	public Color colorFon = new Color(0.2f, 0.5f, 0.6f, 0.5f);
	int floorMaxPrev;
	int floorPrev;

	bool fMouseDown;
	float height;
	public static float height0;
	float houseLenght;
	float houseWidth;
	/// <summary>
	/// Pair line cubes, indexed by pair number (aKonek index / 2).
	/// </summary>
	GameObject[,] line = new GameObject[roofMax, pointMax];
	GameObject[,] lineKraj = new GameObject[roofMax, pointMax];
	/// <summary>
	/// lineKrajBegin and lineKrajEnd hold the two aKraj indices joined by edge line k, as
	/// DrawLineKraj writes them. DrawTriangles builds faces from them.
	/// </summary>
	public static int[,] lineKrajBegin = new int[roofMax, pointMax];
	public static int[,] lineKrajEnd = new int[roofMax, pointMax];
	/// <summary>
	/// Surface area summed by DrawTriangles, counting one face of each two-sided triangle.
	/// </summary>
	public static float roofArea = 0;
	/// <summary>
	/// Per-roof point counts. Creation coroutines briefly hold the last index instead of the count
	/// while CalcNear4Point runs.
	/// </summary>
	public static int[] numKonekPoint = new int[11];
	public static int numKonekPointPrev = 0;
	public static int[] numKrajPoint = new int[11];
	public static int numKrajPointPrev = 0;
	/// <summary>
	/// Index of the point being dragged, within aKonek or aKraj depending on fMoveKonek and
	/// fMoveKraj.
	/// </summary>
	public static int numMove = 0;
	public static int numRoof = 1;
	public static int numRoofMax = 1;
	string menuType;
	int matPrev = 1;
	public Material matRoof;
	int[] numLineKraj = new int[11];
	int[] numLineKonek = new int[11];
	/// <summary>
	/// Marker scale outside Main.numFloor 10. scalePointWork is used at numFloor 10, per
	/// OpacityDimension.
	/// </summary>
	public static Vector3 scalePointMaster = new Vector3(0.01f, 0.01f, 0.01f);
	public static Vector3 scalePointWork = new Vector3(0.5f, 0.5f, 0.5f);
	Vector3 scaleLine = new Vector3(0.01f, 0.01f, 0.01f);
	/// <summary>
	/// Grid divisor for dragged points: each coordinate is rounded to a multiple of 1/5. For
	/// example, 2.37 * 5 = 11.85, which rounds to 12, giving 2.4.
	/// </summary>
	float round = 5f;
	float rNear;
	float roofDown;
	/// <summary>
	/// Last frame's Main.operation, so the "show" refresh runs only on the frame that operation
	/// changes to "show".
	/// </summary>
	string operationPrev = "-";
	/// <summary>
	/// The fixed end of the pair line being drawn or dragged. MovePoint and DrawLine measure the
	/// line from it.
	/// </summary>
	Vector3 vecKonekDown;
	Vector3 vecAngle;
	/// <summary>
	/// Position and rotation that Update copies to this object every frame, outside "show" for the
	/// position.
	/// </summary>
	public static Vector3 vecRoof;
	public static Vector3 vecRoofAng;
	Vector3 vecLine;

	Vector3 vecScale;
	public static Vector3[,] vecKonek = new Vector3[roofMax, pointMax];
	Vector3[,] vecLineRotateKraj = new Vector3[roofMax, pointMax];
	Vector3[,] vecLineRotateKonek = new Vector3[roofMax, pointMax];
	public static Vector3[,] vecKraj = new Vector3[roofMax, pointMax];
	/// <summary>
	/// Evaluated once when the component is created, so later screen resizes do not change the
	/// click area in CreatePoints.
	/// </summary>
	int MenuHeight = Screen.height - 95;
	float wallWidth;
	bool[] fTriangle = new bool[10];
	/// <summary>
	/// Created once by DrawTriangles on first use. The mesh lives on this separate object, so
	/// moving this component's transform does not move the rendered roof.
	/// </summary>
	GameObject cover;
	Mesh mesh;
	MeshFilter meshFilter;
	MeshRenderer meshRenderer;
	MeshCollider meshCollider;

	// Use this for initialization
	void Start()
	{
		floorPrev = Main.numFloor;
		floorMaxPrev = Main.numFloorMax;
		// -1 makes floorPrev differ from the current floor, so the floor-change checks in Update
		// fire once the work menu is active.
		if( Menu.sMenutype == "menuMaster")floorPrev = -1;
		GetComponent<Renderer>().material.SetColor("_Color", colorFon);
		CalcHeightRoof();
		menuType = Menu.sMenutype;
	}
	
	// Update is called once per frame
	void Update()
	{
		if( Main.fSiteRoof == true)
		{
			// With Main.numFloor 10, the points are shown at work size and the mesh follows
			// material changes; otherwise the object is parked at y -30.
			if( Main.numFloor == 10)
			{
				// Marker size and alpha are refreshed only on the frame the floor changes while in
				// the work menu.
				if( floorPrev != Main.numFloor && Menu.sMenutype == "menuWork"){floorPrev = Main.numFloor;OpacityDimension();}
				// A new material index needs a rebuild because DrawTriangles is where the texture
				// is assigned.
				if( matPrev != Menu.typeMaterialRoof){matPrev = Menu.typeMaterialRoof;DrawTriangles();}
				CalcHeightRoof();
			}
			else
			{
				vecRoof = new Vector3(0, -30, 0);
				// The rebuild also runs when switching from the master menu to the work menu,
				// detected through the menuType copy kept from the previous frame.
				if((floorPrev != Main.numFloor && Menu.sMenutype == "menuWork") || (menuType == "menuMaster" && Menu.sMenutype == "menuWork")){menuType = Menu.sMenutype;floorPrev = Main.numFloor;OpacityDimension();DrawTriangles();}
			}
			
			menuType = Menu.sMenutype;
			if( Main.operation == "add" || Main.operation == "show")vecRoofAng = new Vector3(0, 0, 0);
			if( Main.operation == "mod" && Main.numFloor == 10)
			{
				// Picking runs only while nothing is being dragged. Once a point is found, the
				// drag branch takes over on later frames.
				if(!fMoveKonek && !fMoveKraj && fMovePoint)FindMovePoint();
				// MovePoint rewrites the dragged point and its lines before DrawTriangles reads
				// them, so the mesh follows the cursor in the same frame.
				if( fMoveKonek == true || fMoveKraj == true){MovePoint();DrawTriangles();}
				if( Menu.typeDirect == 0)Vertical();
				else vecRoofAng = Vector3.zero;
			}
			
			if( Main.fCreateRoof == true)
			{
				// The dimensions are copied before clearing the flag so the master-menu change
				// checks below do not start a ResizeRoof against the roof being created.
				houseLenght = Main.houseLenght;
				houseWidth = Main.houseWidth;
				aRoofWidth[1] =  Main.aRoofWidth[1];
				aRoofLength[1] =  Main.aRoofLength[1];
				aRoofHeight[1] =  Main.aRoofHeight[1];
				roofDown = Main.roofDown;
				
				// The flag is cleared before the coroutine starts so creation runs once per
				// request. DeleteRoof must run first because creation overwrites the object
				// arrays.
				Main.fCreateRoof = false;
				DeleteRoof();
				StartCoroutine(CreateRoofValmovaya());
			}
			//Вычисление высот из основного меню
			if( Menu.sMenutype == "menuMaster")
			{
				// Reset on every master-menu frame, so the floor comparison below is against -1.
				floorPrev = -1;
				CalcHeightRoof();
				// A change in house size, wall width or base height sets fChangeWall, so
				// ResizeRoof derives the roof size from the walls. For example, length 10 and wall
				// 0.4 give a roof length of 11.4.
				if( houseLenght != Main.houseLenght ||  houseWidth != Main.houseWidth || wallWidth != Main.wallWidth || height0 != Main.aRoofHeight0[1])
				{
					fChangeWall = true;
					houseLenght = Main.houseLenght;
					houseWidth = Main.houseWidth;
					wallWidth = Main.wallWidth;
					height0 = Main.aRoofHeight0[1];
					StartCoroutine(ResizeRoof());
				}
				// A direct edit of the roof size or drop keeps Main's values; ResizeRoof then
				// repositions the points from them.
				if( aRoofWidth[1] !=  Main.aRoofWidth[1] || aRoofLength[1] !=  Main.aRoofLength[1] ||
				   aRoofHeight[1] !=  Main.aRoofHeight[1] || roofDown !=  Main.roofDown)
				{
					fChangeWall = false;
					aRoofWidth[1] =  Main.aRoofWidth[1];
					aRoofLength[1] =  Main.aRoofLength[1];
					aRoofHeight[1] =  Main.aRoofHeight[1];
					roofDown = Main.roofDown;
					StartCoroutine(ResizeRoof());
				}
				if(floorPrev != Main.numFloorMax)
				{
					floorPrev = Main.numFloorMax;
					fChangeWall = false;
					aRoofWidth[1] =  Main.aRoofWidth[1];
					aRoofLength[1] =  Main.aRoofLength[1];
					aRoofHeight[1] =  Main.aRoofHeight[1];
					roofDown = Main.roofDown;
					StartCoroutine(ResizeRoof());
				}
				
				// Runs once, after Main reports its price data is read, so the texture is applied
				// in the master menu.
				if( fFirstEnterLoadTexture == false && Main.fPriceReadComplete == true)
				{
					fFirstEnterLoadTexture = true;
					DrawTriangles();
				}
			}
			//Чтение из файла
			if( Main.fLoad == true && fLoadRoof == true)
			{
				fLoadRoof = false;
				DeleteRoof();
				StartCoroutine(LoadRoof());
				
			}
			// In "show" the object is moved far below, but the mesh on `cover` stays in place. The
			// markers and mesh are refreshed only on entering "show".
			if( Main.operation == "show")
			{
				transform.position = new Vector3(0,-100f,0);
				if( operationPrev != Main.operation){OpacityDimension();DrawTriangles();}
			}
			else transform.position = vecRoof;
			
			operationPrev = Main.operation;
			
			// Applied last, after Vertical or MovePoint may have changed vecRoofAng this frame.
			transform.eulerAngles = vecRoofAng;
		}
	}
	
	/// <summary>
	/// Mouse input for placing points in "add" mode. Pressing places an aKonek point or, when
	/// Menu.typeRoof is 2, an aKraj point. Holding stretches the pair line to the cursor. Releasing
	/// completes the first pair and starts the corner build.
	/// </summary>
	void CreatePoints()
	{
		if( Main.operation == "add")
		{
			if( Input.GetKeyDown(KeyCode.Mouse0))
			{
				// Clicks left of x 120 or above MenuHeight are ignored.
				if( Input.mousePosition.x > 120f && Input.mousePosition.y < MenuHeight)
				{
					fMouseDown = true;
					if( Menu.typeRoof == 1 || Menu.typeRoof == 10)
					{
						// At most pointMax - 4 = 4 aKonek points can exist before a press adds
						// another.
						if( numKonekPoint[numRoof] < pointMax - 4)
						{
							aKonek[numRoof, numKonekPoint[numRoof]] = GameObject.CreatePrimitive( PrimitiveType.Sphere);
							aKonek[numRoof, numKonekPoint[numRoof]].transform.position = Camera1.vecPoint;
							aKonek[numRoof, numKonekPoint[numRoof]].transform.localScale = scalePointMaster;
							aKonek[numRoof, numKonekPoint[numRoof]].layer = Main.layerRoofBlock;
							aKonek[numRoof, numKonekPoint[numRoof]].name = "aKonek"+ numKonekPoint[numRoof];
							// The press point becomes the fixed end of the line stretched while
							// the button is held.
							vecKonekDown = Camera1.vecPoint;
							
							vecKonek[numRoof, numKonekPoint[numRoof]] = aKonek[numRoof, numKonekPoint[numRoof]].transform.position;
							
							aPointNearKonekKonek[numKonekPoint[numRoof]] = numKonekPoint[numRoof] + 1;
							
							numKonekPoint[numRoof]++;
							numLineKonek[numRoof] = System.Convert.ToInt16( numKonekPoint[numRoof] / 2);
							line[numRoof, numLineKonek[numRoof]] = GameObject.CreatePrimitive( PrimitiveType.Cube);
							line[numRoof, numLineKonek[numRoof]].layer = Main.layerRoofLine;
							line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90,0,0);
						}
					}
					if( Menu.typeRoof == 2)
					{
						// Order matters. AddKrajPoint and CalcNear1Point use the current count as
						// the new point's index, so the count is raised only afterwards.
						vecKraj[numRoof, numKrajPoint[numRoof]] = Camera1.vecPoint;
						AddKrajPoint();
						CalcNear1Point();
						DrawLineKraj();
						DrawTriangles();
						numKrajPoint[numRoof]++;
					}
				}
			}
			// While the button is held, the pair line runs from vecKonekDown to the cursor. It
			// sits at the midpoint, is turned to the signed yaw angleLine, and has a y scale of
			// half the distance.
			if( Input.GetKey(KeyCode.Mouse0) && Menu.typeRoof == 1)
				if( Input.mousePosition.x > Camera1.mouseBorderLeft && Input.mousePosition.y < Camera1.mouseBorderUp)
			{
				Vector3 forward;
				forward = transform.forward;
				vecLine = (vecKonekDown + Camera1.vecPoint) / 2f;
				line[numRoof, numLineKonek[numRoof]].transform.position = new Vector3( vecLine.x, Camera1.vecPoint.y, vecLine.z);
				Vector3 dir = (vecKonekDown - Camera1.vecPoint).normalized; // direction
				float direc = Vector3.Dot(dir, transform.forward); // direction
				angleLine = Vector3.Angle(forward, Camera1.vecPoint - vecKonekDown);
				// Both clauses together reduce to dir.x >= 0. Vector3.Angle is unsigned (0..180),
				// so this test makes the yaw signed.
				if( (dir.x >= 0 && dir.z <= 0) || (dir.x >= 0 && dir.z >= 0)) angleLine = -angleLine;
				line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90,angleLine, 0);
				line[numRoof, numLineKonek[numRoof]].transform.localScale = new Vector3(0.1f, Vector3.Distance(vecKonekDown, Camera1.vecPoint) / 2 , 0.1f);
			}
			
			if( Input.GetKeyUp(KeyCode.Mouse0))
			{
				if( fMouseDown == true && Menu.typeRoof == 1)
				{
					// The release adds the second end only while fewer than two aKonek points
					// exist, so only the first pair is completed here.
					if( numKonekPoint[numRoof] < 2)
					{
						aKonek[numRoof, numKonekPoint[numRoof]] = GameObject.CreatePrimitive( PrimitiveType.Sphere);
						aKonek[numRoof, numKonekPoint[numRoof]].transform.position = Camera1.vecPoint;
						aKonek[numRoof, numKonekPoint[numRoof]].transform.localScale = scalePointMaster;
						aKonek[numRoof, numKonekPoint[numRoof]].layer = Main.layerRoofBlock;
						aKonek[numRoof, numKonekPoint[numRoof]].name = "aKonek"+ numKonekPoint[numRoof];
						vecKonek[numRoof, numKonekPoint[numRoof]] = aKonek[numRoof, numKonekPoint[numRoof]].transform.position;
						aPointNearKonekKonek[numKonekPoint[numRoof]] = numKonekPoint[numRoof] - 1;
						print("GetKeyUp");
						
						// A release within 1 unit of the press point discards both points and
						// their line, so a plain click does not create a pair.
						if( Vector3.Distance(aKonek[numRoof, numKonekPoint[numRoof]].transform.position, aKonek[numRoof, numKonekPoint[numRoof] - 1].transform.position) < 1)
						{
							Destroy( aKonek[numRoof, numKonekPoint[numRoof]]);
							Destroy( aKonek[numRoof, numKonekPoint[numRoof] - 1]);
							Destroy( line[numRoof, numLineKonek[numRoof]].gameObject);
							numKonekPoint[numRoof]--;
							numLineKonek[numRoof]--;
						}
						else
						{
							// Counting the second point first matters because
							// CreatePointsValmovaya reads the pair at count - 2 and count - 1.
							numKonekPoint[numRoof]++;
							
							StartCoroutine( CreatePointsValmovaya());
						}
					}
				}
				
				fMouseDown = false;
				DrawTriangles();
			}
		}
	}
	
	/// <summary>
	/// Recomputes every neighbour table for all aKraj points. Both loops are inclusive, so
	/// numKrajPoint and numKonekPoint must hold the last index, as the creation coroutines arrange.
	/// The strict &lt; comparison lets the lower index win ties: in a square, corner 0 gets 1 as
	/// Less and 3 as More. In a rectangle with corners 0..3 in order, every corner's two nearest
	/// are its two sides, never the diagonal.
	/// </summary>
	void CalcNear4Point()
	{
		float distance = 400000;
		
		aPointNearLess[0] = 0;
		
		afPointNear[0] = true;
		
		for( int n = 0;n <= numKrajPoint[numRoof];n++)
		{
			// The first pass finds each point's nearest other aKraj point.
			rNear = 400000;
			for( int m = 0;m <= numKrajPoint[numRoof];m++)
			{
				if( n != m)
				{
					distance = Vector3.Distance( vecKraj[numRoof, n], vecKraj[numRoof, m]);
					if( distance < rNear)
					{
						rNear = distance;
						aPointNearLess[n] = m;
					}
				}
			}
		}
		
		// The second pass finds the nearest point that is not the one from the first pass, which
		// makes it the second-nearest.
		distance = 400000;
		for( int n = 0;n <= numKrajPoint[numRoof];n++)
		{
			rNear = 400000;
			for( int m = 0;m <= numKrajPoint[numRoof];m++)
			{
				if( n != m)
				{
					distance = Vector3.Distance( vecKraj[numRoof, n], vecKraj[numRoof, m]);
					if( distance < rNear && aPointNearLess[n] != m)
					{
						rNear = distance;
						aPointNearMore[n] = m;
					}
				}
			}
			
			rNear = 400000;
			for( int m = 0;m <= numKonekPoint[numRoof];m++)
			{
				distance = Vector3.Distance( vecKraj[numRoof, n], vecKonek[numRoof, m]);
				if( distance < rNear)
				{
					rNear = distance;
					// Adding numKrajPoint + 1 (the aKraj count) turns aKonek index m into its mesh
					// vertex index. In the default roof, corners 0 and 1 lie closer to aKonek 0,
					// giving 4, and corners 2 and 3 get 5.
					aPointNearKonek[n] = m + numKrajPoint[numRoof] + 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Neighbour search for one new aKraj point whose index is numKrajPoint[numRoof] (not yet
	/// counted), against points 0..count-1. Outside the master menu it also splices the new point
	/// into the existing outline.
	/// </summary>
	void CalcNear1Point()
	{
		float distance = 400000;
		
		aPointNearLess[numKrajPoint[numRoof]] = 0;
		
		rNear = 400000;
		for( int m = 0;m < numKrajPoint[numRoof];m++)
		{
			distance = Vector3.Distance( vecKraj[numRoof, numKrajPoint[numRoof]], vecKraj[numRoof, m]);
			if( distance < rNear)
			{
				rNear = distance;
				aPointNearLess[numKrajPoint[numRoof]] = m;
			}
		}
		
		rNear = 400000;
		for( int m = 0;m < numKrajPoint[numRoof];m++)
		{
			distance = Vector3.Distance( vecKraj[numRoof, numKrajPoint[numRoof]], vecKraj[numRoof, m]);
			if( distance < rNear && aPointNearLess[numKrajPoint[numRoof]] != m)
			{
				rNear = distance;
				aPointNearMore[numKrajPoint[numRoof]] = m;
			}
		}
		
		rNear = 400000;
		for( int m = 0;m < numKonekPoint[numRoof];m++)
		{
			distance = Vector3.Distance( vecKraj[numRoof, numKrajPoint[numRoof]], vecKonek[numRoof, m]);
			if( distance < rNear)
			{
				rNear = distance;
				// The vertex index uses count + 1 because the new point will add one aKraj vertex
				// ahead of the aKonek vertices.
				aPointNearKonek[numKrajPoint[numRoof]] = m + numKrajPoint[numRoof] + 1;
			}
		}
		
		// Every older point's aKonek vertex index moves up by one, since the new aKraj vertex is
		// inserted before all aKonek vertices.
		for( int n = 0;n < numKrajPoint[numRoof];n++)aPointNearKonek[n]++;
		
		if( Menu.sMenutype != "menuMaster")
		{
			int less = aPointNearLess[numKrajPoint[numRoof]];
			int more = aPointNearMore[numKrajPoint[numRoof]];
			// Any reference between the new point's two neighbours is redirected to the new point.
			// For example, with edge 0–1 and new point 4 (less 0, more 1), aPointNearMore[1] == 0
			// becomes 4, so edge 0–1 turns into 0–4 and 4–1.
			if( aPointNearMore[more] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearMore[more] == aPointNearMore[numKrajPoint[numRoof]]) {aPointNearMore[more] = numKrajPoint[numRoof];}
			if( aPointNearMore[less] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearMore[less] == aPointNearMore[numKrajPoint[numRoof]]) {aPointNearMore[less] = numKrajPoint[numRoof];}
			
			if( aPointNearLess[more] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearLess[more] == aPointNearMore[numKrajPoint[numRoof]]) {aPointNearLess[more] = numKrajPoint[numRoof];}
			if( aPointNearLess[less] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearLess[less] == aPointNearMore[numKrajPoint[numRoof]]) {aPointNearLess[less] = numKrajPoint[numRoof];}
		}
		
		for( int p = 0;p < numKrajPoint[numRoof];p++)
		{
			print ("1P n" + p + " NearKonek " +  aPointNearKonek[p] + "  NearM " + aPointNearMore[p] + "  NearL " + aPointNearLess[p]);
		}
	}
	
	
	/// <summary>
	/// Stacks the floor heights into the roof base. For example, heights 3 and 2.8 with numFloorMax
	/// 2 give height0 5.8. The flagged case also clears Main.fNextFloor, raises the roof to height0
	/// and removes any rotation. The master menu recomputes height0 but parks the object at y -35.
	/// </summary>
	void CalcHeightRoof()
	{
		if (Main.fNextFloor == true || Menu.typeDirect == 1 || (Main.numFloor == 10 && Main.operation == "add") || (Main.numFloor == 10 && Main.operation == "del") ) {
			
			Main.aRoofHeight0[1] = 0;
			
			Main.fNextFloor = false;
			for( int i = 1;i <= Main.numFloorMax;i++)Main.aRoofHeight0[1] = Main.aRoofHeight0[1] + Main.height[i];
			
			height0 = Main.aRoofHeight0[1];
			vecRoof = new Vector3( 0, height0, 0);
			vecRoofAng = Vector3.zero;
		}
		if( Menu.sMenutype == "menuMaster")
		{
			Main.aRoofHeight0[1] = 0;
			for( int i = 1;i <= Main.numFloorMax;i++)Main.aRoofHeight0[1] = Main.aRoofHeight0[1] + Main.height[i];
			height0 = Main.aRoofHeight0[1];
			vecRoof = new Vector3( 0, -35, 0);
		}
	}
	
	/// <summary>
	/// Builds four aKraj corners 2 units to either side of the last aKonek pair. The offset is the
	/// pair's yaw plus 90°: with angleLine 0, angle is 90°, pointX1 ≈ (2,0,0) and pointX2 ≈
	/// (-2,0,0). The corners are taken in order around the rectangle (first+X1, second+X1,
	/// second+X2, first+X2), so consecutive indices are adjacent.
	/// </summary>
	IEnumerator CreatePointsValmovaya()
	{
		float angle;
		float x;
		float y = 0f;
		float z;
		Vector3 pointX1;
		Vector3 pointX2;
		angle = angleLine + 90;
		line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90,angleLine, 0);
		angle *= 3.141592654f / 180.0f;
		x = 2.0f * Mathf.Sin(angle) ;
		y = 0;
		z = 2.0f * Mathf.Cos(angle) ;
		pointX1 = new Vector3(x,y,z);
		
		x = -2.0f * Mathf.Sin(angle) ;
		z =-2.0f * Mathf.Cos(angle) ;
		pointX2 = new Vector3(x,y,z);
		
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pointX1;
		print("CreatePoints0 "+ numKrajPoint);
		AddKrajPoint();
		numKrajPoint[numRoof]++;
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pointX1;
		print("CreatePoints1 "+ numKrajPoint[numRoof]);
		AddKrajPoint();
		numKrajPoint[numRoof]++;
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pointX2;
		print("CreatePoints2 "+ numKrajPoint[numRoof]);
		AddKrajPoint();
		numKrajPoint[numRoof]++;
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pointX2;
		print("CreatePoints3 "+ numKrajPoint[numRoof]);
		AddKrajPoint();
		
		// After the fourth corner numKrajPoint holds its last index, not the count. numKonekPoint
		// is lowered to match, because CalcNear4Point loops inclusively.
		numKonekPoint[numRoof]--; // CalcNear4Point считает точки по последнему номеру, как при создании крыши
		CalcNear4Point();
		numKonekPoint[numRoof]++;
		DrawLineKraj();
		yield return new WaitForEndOfFrame();
		// The count becomes final only after a frame, once the lines are drawn.
		numKrajPoint[numRoof]++;
	}
	
	/// <summary>
	/// Same corner construction as CreatePointsValmovaya, except that CalcNear4Point runs with
	/// numKonekPoint at its full count.
	/// </summary>
	IEnumerator CreatePoints2skatnaya()
	{
		float angle;
		float x;
		float y = 0f;
		float z;
		Vector3 pointX1;
		Vector3 pointX2;
		angle = angleLine + 90;
		line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90,angleLine, 0);
		angle *= 3.141592654f / 180.0f;
		x = 2.0f * Mathf.Sin(angle) ;
		y = 0;
		z = 2.0f * Mathf.Cos(angle) ;
		pointX1 = new Vector3(x,y,z);
		
		x = -2.0f * Mathf.Sin(angle) ;
		z =-2.0f * Mathf.Cos(angle) ;
		pointX2 = new Vector3(x,y,z);
		
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pointX1;
		print("Cre atePoints0 "+ numKrajPoint);
		AddKrajPoint();
		numKrajPoint[numRoof]++;
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pointX1;
		print("Cre atePoints1 "+ numKrajPoint);
		AddKrajPoint();
		numKrajPoint[numRoof]++;
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pointX2;
		print("Cre atePoints2 "+ numKrajPoint);
		AddKrajPoint();
		numKrajPoint[numRoof]++;
		vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pointX2;
		print("Cre atePoints3 "+ numKrajPoint);
		AddKrajPoint();
		
		CalcNear4Point();
		DrawLineKraj();
		yield return new WaitForEndOfFrame();
		numKrajPoint[numRoof]++;
	}
	/// <summary>
	/// Creates the marker cube and the edge-line cube at index numKrajPoint[numRoof]. The caller
	/// must write vecKraj at that index first and raise the count afterwards.
	/// </summary>
	void AddKrajPoint()
	{
		aKraj[numRoof, numKrajPoint[numRoof]] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		aKraj[numRoof, numKrajPoint[numRoof]].transform.position = vecKraj[numRoof, numKrajPoint[numRoof]];
		aKraj[numRoof, numKrajPoint[numRoof]].transform.localScale = scalePointMaster;
		aKraj[numRoof, numKrajPoint[numRoof]].layer = Main.layerRoofBlock;
		aKraj[numRoof, numKrajPoint[numRoof]].name = "aKraj"+numRoof +"p" + numKrajPoint[numRoof];
		
		lineKraj[numRoof, numKrajPoint[numRoof]] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		lineKraj[numRoof, numKrajPoint[numRoof]].layer = Main.layerRoofLine;
	}
	/// <summary>
	/// Matches the object named in Camera1.nameBlock against the marker names set at creation.
	/// aKonek points are checked before aKraj points, and the match sets Menu.typeRoof, which
	/// Vertical reads.
	/// </summary>
	void FindMovePoint()
	{
		if( fMovePoint == true)
		{
			for( int i = 0;i < numKonekPoint[numRoof];i++)
			{
				if( aKonek[numRoof, i].name == Camera1.nameBlock)
				{
					fMoveKonek = true;
					fMoveKraj = false;
					numMove = i;
					Menu.typeRoof = 1;
					// The partner of the picked point becomes the fixed end: odd 3 pairs with 2,
					// even 2 pairs with 3.
					if( numMove % 2 != 0)vecKonekDown = aKonek[numRoof, numMove - 1].transform.position;
					else vecKonekDown = aKonek[numRoof, numMove + 1].transform.position;
				}
			}
			for( int i = 0;i < numKrajPoint[numRoof];i++)
			{
				if( aKraj[numRoof, i].name == Camera1.nameBlock)
				{
					fMoveKonek = false;
					fMoveKraj = true;
					numMove = i;
					Menu.typeRoof = 2;
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the picked point with the cursor. Menu.typeDirect 0 changes only y and typeDirect 1
	/// only x and z. The result is snapped to the 1/round grid, copied into vecKonek or vecKraj,
	/// and the affected lines are redrawn.
	/// </summary>
	void MovePoint()
	{
		if( fMoveKonek == true)
		{
			if( Menu.typeDirect == 0)
			{
				aKonek[numRoof, numMove].transform.position = new Vector3( aKonek[numRoof, numMove].transform.position.x, Camera1.vecPoint.y, aKonek[numRoof, numMove].transform.position.z);
				vecRoof = new Vector3( aKraj[numRoof, numMove].transform.position.x, 0, aKraj[numRoof, numMove].transform.position.z);
			}
			if( Menu.typeDirect == 1)
			{
				vecRoofAng = Vector3.zero;
				aKonek[numRoof, numMove].transform.position = new Vector3( Camera1.vecPoint.x, aKonek[numRoof, numMove].transform.position.y, Camera1.vecPoint.z);
				vecRoof = new Vector3( 0, aKonek[numRoof, numMove].transform.position.y, 0);
			}
			// Snapping happens after the move, so a point always lands on a multiple of 0.2 on
			// every axis.
			aKonek[numRoof, numMove].transform.position = new Vector3( Mathf.Round( aKonek[numRoof, numMove].transform.position.x * round) / round, Mathf.Round( aKonek[numRoof, numMove].transform.position.y * round) / round, Mathf.Round( aKonek[numRoof, numMove].transform.position.z * round) / round);
			vecKonek[numRoof, numMove] = aKonek[numRoof, numMove].transform.position;
			DrawLine();
		}
		if( fMoveKraj == true)
		{
			if( Menu.typeDirect == 0)
			{
				aKraj[numRoof, numMove].transform.position = new Vector3( aKraj[numRoof, numMove].transform.position.x, Camera1.vecPoint.y, aKraj[numRoof, numMove].transform.position.z);
				vecRoof = new Vector3( transform.position.x, 0, transform.position.z);
			}
			if( Menu.typeDirect == 1)
			{
				aKraj[numRoof, numMove].transform.position = new Vector3( Camera1.vecPoint.x, aKraj[numRoof, numMove].transform.position.y, Camera1.vecPoint.z);
				vecRoofAng = Vector3.zero;
				vecRoof = new Vector3( 0, aKraj[numRoof, numMove].transform.position.y, 0);
			}
			
			aKraj[numRoof, numMove].transform.position = new Vector3( Mathf.Round( aKraj[numRoof, numMove].transform.position.x * round) / round, Mathf.Round( aKraj[numRoof, numMove].transform.position.y * round) / round, Mathf.Round( aKraj[numRoof, numMove].transform.position.z * round) / round);
			vecKraj[numRoof, numMove] = aKraj[numRoof, numMove].transform.position;
			// All edge lines are rebuilt, because the moved point can be an end of any of them.
			DrawLineKraj();
		}
	}
	
	/// <summary>
	/// Emits one line per neighbour pair. A pair is drawn only from its lower index, so each shared
	/// edge appears once. For a rectangle with corners 0..3 this gives 0–1, 0–3, 1–2 and 2–3, so
	/// numLineKraj is 4. Each cube sits at the midpoint, is turned by LookAt plus 90° on x so its y
	/// axis runs along the edge, and is scaled to the full edge length.
	/// </summary>
	void DrawLineKraj()
	{
		int k = 0;
		for( int i = 0;i < numKrajPoint[numRoof];i++)
		{
			if( i < aPointNearLess[i])
			{
				lineKraj[numRoof, k].transform.eulerAngles = new Vector3(90,0, 0);
				Vector3 forward = transform.forward;
				vecLine = (vecKraj[numRoof, i] + vecKraj[numRoof, aPointNearLess[i]]) / 2f;
				lineKraj[numRoof, k].transform.position = vecLine;
				lineKrajBegin[numRoof, k] = i;
				lineKrajEnd[numRoof, k] = aPointNearLess[i];
				lineKraj[numRoof, k].transform.LookAt(vecKraj[numRoof, i]);
				lineKraj[numRoof, k].transform.eulerAngles = lineKraj[numRoof, k].transform.eulerAngles + new Vector3(90,0, 0);
				// The rotation is stored for Vertical, which compares edge yaws with the camera
				// direction.
				vecLineRotateKraj[numRoof, k] = lineKraj[numRoof, k].transform.eulerAngles;
				lineKraj[numRoof, k].transform.localScale = new Vector3(scaleLine.x, Vector3.Distance(vecKraj[numRoof, i], vecKraj[numRoof, aPointNearLess[i]]) , scaleLine.z);
				k++;
			}
			if( i < aPointNearMore[i])
			{
				lineKraj[numRoof, k].transform.eulerAngles = new Vector3(90,0, 0);
				Vector3 forward = transform.forward;
				vecLine = (vecKraj[numRoof, i] + vecKraj[numRoof, aPointNearMore[i]]) / 2f;
				lineKraj[numRoof, k].transform.position = vecLine;
				lineKrajBegin[numRoof, k] = i;
				lineKrajEnd[numRoof, k] = aPointNearMore[i];
				lineKraj[numRoof, k].transform.LookAt(vecKraj[numRoof, i]);
				lineKraj[numRoof, k].transform.eulerAngles = lineKraj[numRoof, k].transform.eulerAngles + new Vector3(90,0, 0);
				vecLineRotateKraj[numRoof, k] = lineKraj[numRoof, k].transform.eulerAngles;
				lineKraj[numRoof, k].transform.localScale = new Vector3(scaleLine.x, Vector3.Distance(vecKraj[numRoof, i], vecKraj[numRoof, aPointNearMore[i]]) , scaleLine.z);
				k++;
			}
		}
		numLineKraj[numRoof] = k;
	}
	
	void DrawLine()
	{
		if( fMovePoint == true && fMoveKonek == true)numLineKonek[numRoof] = System.Convert.ToInt16( numMove / 2);
		else numLineKonek[numRoof] = System.Convert.ToInt16( numKonekPoint[numRoof] / 2);
		
		vecLine = (aKonek[numRoof, numMove].transform.position + vecKonekDown) / 2f;
		line[numRoof, numLineKonek[numRoof]].transform.position = vecLine;
		line[numRoof, numLineKonek[numRoof]].transform.LookAt(aKonek[numRoof, numMove].transform.position);
		line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = line[numRoof, numLineKonek[numRoof]].transform.eulerAngles + new Vector3(90,0, 0);
		vecLineRotateKonek[numRoof, numLineKonek[numRoof]] = line[numRoof, numLineKonek[numRoof]].transform.eulerAngles;
		// The length is taken from vecKonekDown to the cursor, as in the press-and-drag case of
		// CreatePoints.
		line[numRoof, numLineKonek[numRoof]].transform.localScale = new Vector3(scaleLine.x, Vector3.Distance(vecKonekDown, Camera1.vecPoint) / 2 , scaleLine.z);
	}
	
	/// <summary>
	/// In vertical drag mode, turns this object to stand on the edge next to the dragged point (z
	/// rotation 90) and places it under that edge. rf and rb are the same Transform, so positioning
	/// and LookAt here move this object temporarily; Update then applies vecRoof and vecRoofAng.
	/// </summary>
	void Vertical()
	{
		Transform rf = GetComponent<Transform>();
		Transform rb = GetComponent<Transform>();
		bool f = false;
		int i1 = 10;
		int i2 = 10;
		float a1 = 123;
		float a2 = 123;
		float b1 = 560;
		float b2 = 720;
		string sMessage = "";
		if( Menu.typeRoof == 1)
		{
			f = true;
			rf.position = line[numRoof, 0].transform.position;
			b1 = AngleFrom0To90( b1);
			b2 = b1 + 2;
			a1 = vecLineRotateKonek[numRoof, 0].y;
			sMessage = sMessage + "KonFB ";
			if( b1 < b2)
			{
				vecRoofAng = new Vector3( 0, a1, 90);
				vecRoof = new Vector3( line[numRoof, 0].transform.position.x, 0, line[numRoof, 0].transform.position.z);
			}
			else
			{
				vecRoofAng = new Vector3( 0, a2, 90);
				vecRoof = new Vector3( line[numRoof, 0].transform.position.x, 0, line[numRoof, 0].transform.position.z);
			}
		}
		if( Menu.typeRoof == 2)
		{
			// Finds up to two edge lines ending at the dragged aKraj point and gives each a score
			// b: the camera-facing yaw minus the line yaw minus 90, folded into 0..90.
			for( int i = 0;i < numLineKraj[numRoof];i++)
			{
				if( lineKrajBegin[numRoof, i] == numMove)
				{
					if( !f)
					{
						i1 = i;
						f = true;
						rf.position = lineKraj[numRoof, i].transform.position;
						rf.LookAt( new Vector3( Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
						b1 = rf.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
						b1 = AngleFrom0To90( b1);
						a1 = vecLineRotateKraj[numRoof, i].y;
						sMessage = sMessage + "KFB ";
					}
					else
					{
						i2 = i;
						rb.position = lineKraj[numRoof, i].transform.position;
						rb.LookAt( new Vector3( Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
						b2 = rb.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
						b2 = AngleFrom0To90( b2);
						a2 = vecLineRotateKraj[numRoof, i].y;
						sMessage = sMessage + "KTB ";
					}
				}
				if( lineKrajEnd[numRoof, i] == numMove)
				{
					if( !f)
					{
						i1 = i;
						rf.position = lineKraj[numRoof, i].transform.position;
						rf.LookAt( new Vector3( Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
						b1 = rf.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
						b1 = AngleFrom0To90( b1);
						a1 = vecLineRotateKraj[numRoof, i].y;
						f = true;
						sMessage = sMessage + "KFE ";
					}
					else
					{
						i2 = i;
						rb.position = lineKraj[numRoof, i].transform.position;
						rb.LookAt( new Vector3( Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
						b2 = rb.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
						b2 = AngleFrom0To90( b2);
						a2 = vecLineRotateKraj[numRoof, i].y;
						sMessage = sMessage + "KTE ";
					}
				}
			}
			// Yaws above 180 are folded down by 180.
			if( a1 > 180)a1 = a1 - 180;
			if( a2 > 180)a2 = a2 - 180;
			// The line with the smaller score wins. For example, a camera yaw of 30 gives -60,
			// folded to 60, for a line at 0; for a line at 90 it gives -150, folded to 30, so the
			// second line is chosen.
			if( b1 < b2)
			{
				vecRoofAng = new Vector3( 0, a1, 90);
				vecRoof = new Vector3( lineKraj[numRoof, i1].transform.position.x, 0, lineKraj[numRoof, i1].transform.position.z);
			}
			else
			{
				vecRoofAng = new Vector3( 0, a2, 90);
				vecRoof = new Vector3( lineKraj[numRoof, i2].transform.position.x, 0, lineKraj[numRoof, i2].transform.position.z);
			}
		}
	}
	/// <summary>
	/// Folds an angle into 0..90 by taking the absolute value and subtracting 180, at most three
	/// times. For example, 200 gives 20, -150 gives 30 and 560 gives 20. The result stays within
	/// 0..90 only while |a1| is at most 630.
	/// </summary>
	float AngleFrom0To90( float a1)
	{
		float n;
		if( System.Math.Abs( a1) > 90)
		{
			n = System.Math.Abs( a1);
			n = n - 180;
			if( System.Math.Abs( n) > 90){n = System.Math.Abs( n);n = n - 180;}
			if( System.Math.Abs( n) > 90){n = System.Math.Abs( n);n = n - 180;}
			return System.Math.Abs( n);
		}
		else return System.Math.Abs( a1);
	}
	
	void DrawTrianglesInit()
	{
		
		
		
	}
	/// <summary>
	/// Builds the roof mesh. Vertices 0..numKrajPoint-1 are aKraj positions and the aKonek
	/// positions follow, so aPointNearKonek values index them directly. The triangle array holds (K
	/// + U + 1) * 2 triangles. Unused entries stay zero and form degenerate triangles.
	/// </summary>
	void DrawTriangles()
	{
		int[] triangle = new int[(numKonekPoint[numRoof] + numKrajPoint[numRoof] + 1) * 3 * 2];
		Vector3[] normals = new Vector3[numKonekPoint[numRoof] + numKrajPoint[numRoof]];
		Vector3[] vertices = new Vector3[numKonekPoint[numRoof] + numKrajPoint[numRoof]];
		Vector2[] UVs = new Vector2[numKonekPoint[numRoof] + numKrajPoint[numRoof]];
		// When the roof is hidden, the triangle list is zeroed so the mesh draws nothing.
		if( Main.numFloor != 10 && Menu.sMenutype == "menuWork" ||
		   (Main.numFloor == 10 && Menu.sMenutype == "menuWork" && fShowRoof == false))
		{
			for( int k = 0;k < (numKrajPoint[numRoof] + numKonekPoint[numRoof]) * 2;k++)
			{
				triangle[k * 3] = 0;
				triangle[k * 3 + 1] = 0;
				triangle[k * 3 + 2] = 0;
			}
		}
		if( Main.numFloor == 10 || Menu.sMenutype == "menuMaster" || Main.operation == "show")
		{
			if( fFirstEnter == false)
			{
				fFirstEnter = true;
				// The object carrying the mesh is created on the first call only, with a trigger
				// MeshCollider sharing the same Mesh.
				cover = new GameObject("cover", typeof(MeshFilter), typeof(MeshRenderer));
				mesh = new Mesh();
				meshFilter = cover.GetComponent<MeshFilter>();
				meshRenderer = cover.GetComponent<MeshRenderer>();
				cover.gameObject.AddComponent<MeshCollider>();
				cover.GetComponent<MeshCollider>().sharedMesh = mesh;
				meshCollider = cover.GetComponent<MeshCollider>();
				meshCollider.isTrigger = true;
			}
			cover.transform.position = Vector3.zero;
			if( numKrajPoint[numRoof] > 0)
			{
				for( int i = 0;i < numKrajPoint[numRoof];i++)
				{
					vertices[i] = aKraj[numRoof, i].transform.position;
					Vector3.Normalize( normals[i]);
					normals[i] = Vector3.up / 3;
					// UVs come from world x and z, so the texture tiles in world units whatever
					// the roof size.
					UVs[i] = new Vector2( aKraj[numRoof, i].transform.position.x, aKraj[numRoof, i].transform.position.z);
				}
			}
			for( int i = numKrajPoint[numRoof];i < numKrajPoint[numRoof] + numKonekPoint[numRoof];i++)
			{
				vertices[i] = aKonek[numRoof, i - numKrajPoint[numRoof]].transform.position;
				// This object is moved to each aKonek point and turned to the camera; Update later
				// restores its position and rotation.
				transform.position = vertices[i];
				transform.LookAt( new Vector3( Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
				normals[i] = Vector3.up / 3;
				Vector3.Normalize( normals[i]);
				UVs[i] = new Vector2( aKonek[numRoof, i - numKrajPoint[numRoof]].transform.position.x, aKonek[numRoof, i - numKrajPoint[numRoof]].transform.position.z);
			}
			int t = 0;
			roofArea = 0;
			// Builds faces per edge line. Each line and the nearest aKonek point of its start form
			// one triangle, plus a copy with reversed winding so both sides render. When the two
			// ends have different nearest aKonek points, a second triangle closes the quad. In the
			// default roof, the 0–1 and 2–3 edges give single triangles and the 0–3 and 1–2 edges
			// give two, so there are 6 area triangles and 12 drawn.
			for( int i = 0;i < numKrajPoint[numRoof];i++)
			{
				triangle[t * 3] = lineKrajBegin[numRoof, i];
				triangle[t * 3 + 1] = aPointNearKonek[lineKrajBegin[numRoof, i]];
				triangle[t * 3 + 2] = lineKrajEnd[numRoof, i];
				// Area is added for only one triangle of each two-sided copy, so roofArea counts
				// each surface once.
				roofArea = roofArea + AreaOfTriangle( vertices[triangle[t * 3]], vertices[triangle[t * 3 + 1]], vertices[triangle[t * 3 + 2]]);
				t++;
				
				triangle[t * 3] = aPointNearKonek[lineKrajBegin[numRoof, i]];
				triangle[t * 3 + 1] = lineKrajBegin[numRoof, i];
				triangle[t * 3 + 2] = lineKrajEnd[numRoof, i];
				t++;
				if( aPointNearKonek[lineKrajBegin[numRoof, i]] != aPointNearKonek[lineKrajEnd[numRoof, i]])
				{
					triangle[t * 3 + 1] = aPointNearKonek[lineKrajBegin[numRoof, i]];
					triangle[t * 3] = lineKrajEnd[numRoof, i];
					triangle[t * 3 + 2] = aPointNearKonek[lineKrajEnd[numRoof, i]];
					roofArea = roofArea + AreaOfTriangle( vertices[triangle[t * 3]], vertices[triangle[t * 3 + 1]], vertices[triangle[t * 3 + 2]]);
					t++;
					triangle[t * 3 + 1] = lineKrajEnd[numRoof, i];
					triangle[t * 3] = aPointNearKonek[lineKrajBegin[numRoof, i]];
					triangle[t * 3 + 2] = aPointNearKonek[lineKrajEnd[numRoof, i]];
					t++;
				}
			}
		}
		// Vertices are assigned before triangles because Unity checks triangle indices against the
		// current vertex count.
		mesh.vertices = vertices;
		mesh.triangles = triangle;
		mesh.uv = UVs;
		mesh.normals = normals;
		mesh.RecalculateBounds();
		meshFilter.mesh = mesh;
		// The texture is chosen by Menu.typeMaterialRoof, which is why Update redraws when that
		// index changes.
		matRoof.SetTexture ("_MainTex", Menu.texRoof[Menu.typeMaterialRoof]);
		
		meshRenderer.material = matRoof;
	}
	void CalcPoint()
	{
		
	}
	
	/// <summary>
	/// Gives every marker the same alpha. It uses the larger work scale when Main.numFloor is 10
	/// and the master scale otherwise.
	/// </summary>
	void OpacityDimension()
	{
		if( Main.numFloor != 10)
		{
			for( int i = 0;i < numKonekPoint[numRoof];i++)
			{
				aKonek[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
				aKonek[numRoof, i].transform.localScale = scalePointMaster;
			}
			for( int i = 0;i < numKrajPoint[numRoof];i++)
			{
				aKraj[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
				aKraj[numRoof, i].transform.localScale = scalePointMaster;
			}
		}
		else
		{
			for( int i = 0;i < numKonekPoint[numRoof];i++)
			{
				aKonek[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
				aKonek[numRoof, i].transform.localScale = scalePointWork;
			}
			for( int i = 0;i < numKrajPoint[numRoof];i++)
			{
				aKraj[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
				aKraj[numRoof, i].transform.localScale = scalePointWork;
			}
		}
	}
	
	/// <summary>
	/// Destroys the current roof's markers and clears positions and neighbour tables up to the
	/// current counts. The counts themselves are left for the creation or load coroutine to set.
	/// </summary>
	void DeleteRoof()
	{
		for( int i = 0;i < numKonekPoint[numRoof];i++)
		{
			Destroy( aKonek[numRoof, i]);
			vecKonek[numRoof, i] = Vector3.zero;
			aPointNearKonekKonek[i] = 0;
		}
		for( int i = 0;i < numKrajPoint[numRoof];i++)
		{
			Destroy( aKraj[numRoof, i]);
			Destroy( lineKraj[numRoof, i]);
			vecKraj[numRoof, i] = Vector3.zero;
			aPointNearKonek[i] = 0;
			aPointNearLess[i] = 0;
			aPointNearMore[i] = 0;
		}
		// The pair lines are destroyed and their stored rotations cleared.
		for( int i = 0; i < numLineKonek[numRoof];i++)
		{
			Destroy( line[numRoof, i]);
			vecLineRotateKonek[numRoof, i] = Vector3.zero;
		}
		// The stored edge-line rotations and start indices are cleared.
		for( int i = 0; i < numLineKraj[numRoof];i++)
		{
			Destroy( line[numRoof, i]);
			vecLineRotateKraj[numRoof, i] = Vector3.zero;
			lineKrajBegin[numRoof, i] = 0;
		}
	}
	
	/// <summary>
	/// Waits frame by frame for Main.fLoadData, then recreates markers and lines from the counts
	/// and positions already in the static arrays. The neighbour tables are not recomputed here;
	/// DrawLineKraj and DrawTriangles use them as they stand.
	/// </summary>
	IEnumerator LoadRoof()
	{
		while (Main.fLoadData == false)yield return new WaitForEndOfFrame();
		print( "numKrajPoint2 "+ numKrajPoint);
		for( int i = 0;i < numKonekPoint[numRoof];i++)
		{
			aKonek[numRoof, i] = GameObject.CreatePrimitive( PrimitiveType.Sphere);
			aKonek[numRoof, i].transform.position = vecKonek[numRoof, i];
			aKonek[numRoof, i].transform.localScale = scalePointMaster;
			aKonek[numRoof, i].layer = Main.layerRoofBlock;
			aKonek[numRoof, i].name = "aKonek"+ i;
			// Pairs are rebuilt by parity, and the line for a pair is created when its odd member
			// is reached.
			if( i % 2 == 0)aPointNearKonekKonek[i] = i + 1;
			
			if( i % 2 == 1)
			{
				Vector3 forward = transform.forward;
				aPointNearKonekKonek[i] = i - 1;
				numLineKonek[numRoof] = System.Convert.ToInt16( i / 2);
				line[numRoof, numLineKonek[numRoof]] = GameObject.CreatePrimitive( PrimitiveType.Cube);
				line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90,0,0);
				line[numRoof, numLineKonek[numRoof]].layer = Main.layerRoofLine;
				Vector3 dir = (vecKonek[numRoof, i] - vecKonek[numRoof, i - 1]).normalized; // direction
				float direc = Vector3.Dot(dir, transform.forward); // direction
				angleLine = Vector3.Angle(forward, vecKonek[numRoof, i - 1] - vecKonek[numRoof, i]);
				if( (dir.x >= 0 && dir.z <= 0) || (dir.x >= 0 && dir.z >= 0)) angleLine = -angleLine;
				vecLine = (vecKonek[numRoof, i - 1] + vecKonek[numRoof, i]) / 2f;
				// The line's height is taken from Camera1.vecPoint.y, not from the points.
				line[numRoof, numLineKonek[numRoof]].transform.position = new Vector3( vecLine.x, Camera1.vecPoint.y, vecLine.z);
				line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90,angleLine, 0);
				line[numRoof, numLineKonek[numRoof]].transform.localScale = new Vector3(0.1f, Vector3.Distance( vecKonek[numRoof, i - 1], vecKonek[numRoof, i]) / 2 , 0.1f);
			}
			
		}
		for( int i = 0;i < numKrajPoint[numRoof];i++)
		{
			aKraj[numRoof, i] = GameObject.CreatePrimitive( PrimitiveType.Cube);
			aKraj[numRoof, i].transform.position = vecKraj[numRoof, i];
			aKraj[numRoof, i].transform.localScale = scalePointMaster;
			aKraj[numRoof, i].layer = Main.layerRoofBlock;
			aKraj[numRoof, i].name = "aKraj"+ i;
			lineKraj[numRoof, i] = GameObject.CreatePrimitive( PrimitiveType.Cube);
			lineKraj[numRoof, i].layer = Main.layerRoofLine;
		}
		for( int i = 0;i < numKrajPoint[numRoof];i++)
		{
			DrawLineKraj();
		}
		DrawTriangles();
		yield return new WaitForEndOfFrame();
	}
	
	//Создание валмовой крыши
	IEnumerator CreateRoofValmovaya()
	{
		// The counts hold last indices (1 and 3) until CalcNear4Point and DrawLineKraj have run,
		// then become 2 and 4.
		numKonekPoint[numRoof] = 1;
		numKrajPoint[numRoof] = 3;
		numLineKonek[numRoof] = 1;
		wallWidth = Main.wallWidth;
		yield return new WaitForEndOfFrame();
		
		aKonek[numRoof, 0] = GameObject.CreatePrimitive( PrimitiveType.Sphere);
		vecKonek[numRoof, 0] = new Vector3( Main.houseWidth / 2, height0 + Main.aRoofHeight[1], Main.houseLenght / 2 - Main.aRoofLength[1] / 3);
		aKonek[numRoof, 0].transform.position = vecKonek[numRoof, 0];
		aKonek[numRoof, 0].transform.localScale = scalePointMaster;
		aKonek[numRoof, 0].layer = Main.layerRoofBlock;
		aKonek[numRoof, 0].name = "aKonek"+ 0;
		aPointNearKonekKonek[0] = 1;
		aKonek[numRoof, 1] = GameObject.CreatePrimitive( PrimitiveType.Sphere);
		vecKonek[numRoof, 1] = new Vector3( Main.houseWidth / 2, height0 + Main.aRoofHeight[1], Main.houseLenght / 2 + Main.aRoofLength[1] / 3);
		aKonek[numRoof, 1].transform.position = vecKonek[numRoof, 1];
		aKonek[numRoof, 1].transform.localScale = scalePointMaster;
		aKonek[numRoof, 1].layer = Main.layerRoofBlock;
		aKonek[numRoof, 1].name = "aKonek" + 1;
		aPointNearKonekKonek[1] = 0;
		Vector3 forward = transform.forward;
		line[numRoof, 1] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		line[numRoof, 1].layer = Main.layerRoofLine;
		line[numRoof, 0] = line[numRoof, 1]; // конек читают как линию 0 (Vertical)
		Vector3 dir = ( vecKonek[numRoof, 1] - vecKonek[numRoof, 0]).normalized; // direction
		float direc = Vector3.Dot(dir, transform.forward); // direction
		line[numRoof, 1].transform.eulerAngles = new Vector3(90,0,0);
		vecLine = ( vecKonek[numRoof, 1] + vecKonek[numRoof, 0]) / 2f;
		line[numRoof, 1].transform.position = vecLine;
		angleLine = Vector3.Angle(forward, vecKonek[numRoof, 0] - vecKonek[numRoof, 1]);
		if( (dir.x >= 0 && dir.z <= 0) || (dir.x >= 0 && dir.z >= 0)) angleLine = -angleLine;
		vecLine = (vecKonek[numRoof, 0] + vecKonek[numRoof, 1]) / 2f;
		line[numRoof, 1].transform.position = new Vector3( vecLine.x, vecLine.y, vecLine.z);
		line[numRoof, 1].transform.LookAt( aKonek[numRoof, 1].transform.position);
		line[numRoof, 1].transform.eulerAngles = new Vector3(90,angleLine, 0);
		line[numRoof, 1].transform.localScale = new Vector3(0.1f, Vector3.Distance( vecKonek[numRoof, 0], vecKonek[numRoof, 1]) / 2 , 0.1f);
		
		aKraj[numRoof, 0] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 0] = new Vector3( Main.houseWidth / 2 - Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 - Main.aRoofLength[1] / 2);
		aKraj[numRoof, 0].transform.position = vecKraj[numRoof, 0];
		aKraj[numRoof, 0].transform.localScale = scalePointMaster;
		aKraj[numRoof, 0].layer = Main.layerRoofBlock;
		aKraj[numRoof, 0].name = "aKraj"+ 0;
		aKraj[numRoof, 1] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 1] = new Vector3( Main.houseWidth / 2 + Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 - Main.aRoofLength[1] / 2);
		aKraj[numRoof, 1].transform.position = vecKraj[numRoof, 1];
		aKraj[numRoof, 1].transform.localScale = scalePointMaster;
		aKraj[numRoof, 1].layer = Main.layerRoofBlock;
		aKraj[numRoof, 1].name = "aKraj"+ 1;
		aKraj[numRoof, 2] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 2] = new Vector3( Main.houseWidth / 2 + Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 + Main.aRoofLength[1] / 2);
		aKraj[numRoof, 2].transform.position = vecKraj[numRoof, 2];
		aKraj[numRoof, 2].transform.localScale = scalePointMaster;
		aKraj[numRoof, 2].layer = Main.layerRoofBlock;
		aKraj[numRoof, 2].name = "aKraj"+ 2;
		aKraj[numRoof, 3] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 3] = new Vector3( Main.houseWidth / 2 - Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 + Main.aRoofLength[1] / 2);
		aKraj[numRoof, 3].transform.position = vecKraj[numRoof, 3];
		aKraj[numRoof, 3].transform.localScale = scalePointMaster;
		aKraj[numRoof, 3].layer = Main.layerRoofBlock;
		aKraj[numRoof, 3].name = "aKraj"+ 3;
		CalcNear4Point();
		
		// The inclusive loop creates four edge cubes, the number DrawLineKraj needs for a
		// rectangle.
		for( int i = 0;i <= numKrajPoint[numRoof];i++)
		{
			lineKraj[numRoof, i] = GameObject.CreatePrimitive( PrimitiveType.Cube);
			lineKraj[numRoof, i].layer = Main.layerRoofLine;
			lineKraj[numRoof, i].name = "lineKraj"+ i;
		}
		DrawLineKraj();
		numKrajPoint[numRoof] = 4;
		numKonekPoint[numRoof] = 2;
		// The mesh is built a frame after the lines, and only then does Main's roof counter
		// advance.
		yield return new WaitForEndOfFrame();
		DrawTriangles();
		yield return new WaitForEndOfFrame();
		Main.numRoofMax++;
		Main.numRoof++;
	}
	
	/// <summary>
	/// Same construction as CreateRoofValmovaya, except that the aKonek pair runs from aBasePoint's
	/// z to houseLenght beyond it and some corner coordinates add aBasePoint.
	/// </summary>
	IEnumerator CreateRoof2Skatnaya()
	{
		numKonekPoint[numRoof] = 1;
		numKrajPoint[numRoof] = 3;
		numLineKonek[numRoof] = 1;
		wallWidth = Main.wallWidth;
		aBasePoint[numRoof] = new Vector3( numRoof, Main.aRoofHeight[1], numRoof);
		print("Creat eRoof()");
		yield return new WaitForEndOfFrame();
		
		aKonek[numRoof, 0] = GameObject.CreatePrimitive( PrimitiveType.Sphere);
		print("Create Roof11111-------()");
		vecKonek[numRoof, 0] = new Vector3( aBasePoint[numRoof].x , height0 + Main.aRoofHeight[1], aBasePoint[numRoof].z);
		print("Create Roof111111-------()");
		aKonek[numRoof, 0].transform.position = vecKonek[numRoof, 0];
		print("Create Roof1111111-------()");
		aKonek[numRoof, 0].transform.localScale = scalePointMaster;
		aKonek[numRoof, 0].layer = Main.layerRoofBlock;
		aKonek[numRoof, 0].name = "aKonek"+ 0;
		aPointNearKonekKonek[0] = 1;
		print("Creat eRoof11-------()");
		aKonek[numRoof, 1] = GameObject.CreatePrimitive( PrimitiveType.Sphere);
		vecKonek[numRoof, 1] = new Vector3( aBasePoint[numRoof].x, height0 + Main.aRoofHeight[1], Main.houseLenght + aBasePoint[numRoof].z);
		aKonek[numRoof, 1].transform.position = vecKonek[numRoof, 1];
		aKonek[numRoof, 1].transform.localScale = scalePointMaster;
		aKonek[numRoof, 1].layer = Main.layerRoofBlock;
		aKonek[numRoof, 1].name = "aKonek" + 1;
		aPointNearKonekKonek[1] = 0;
		Vector3 forward = transform.forward;
		line[numRoof, 1] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		line[numRoof, 1].layer = Main.layerRoofLine;
		Vector3 dir = ( vecKonek[numRoof, 1] - vecKonek[numRoof, 0]).normalized; // direction
		float direc = Vector3.Dot(dir, transform.forward); // direction
		line[numRoof, 1].transform.eulerAngles = new Vector3(90,0,0);
		vecLine = ( vecKonek[numRoof, 1] + vecKonek[numRoof, 0]) / 2f;
		line[numRoof, 1].transform.position = vecLine;
		print("CreateRoof-------()");
		angleLine = Vector3.Angle(forward, vecKonek[numRoof, 0] - vecKonek[numRoof, 1]);
		if( (dir.x >= 0 && dir.z <= 0) || (dir.x >= 0 && dir.z >= 0)) angleLine = -angleLine;
		print("dir"+dir+" direc" + direc+ " angleLine"+ angleLine);
		vecLine = (vecKonek[numRoof, 0] + vecKonek[numRoof, 1]) / 2f;
		
		line[numRoof, 1].transform.position = new Vector3( vecLine.x, vecLine.y, vecLine.z);
		line[numRoof, 1].transform.LookAt( aKonek[numRoof, 1].transform.position);
		line[numRoof, 1].transform.eulerAngles = new Vector3(90,angleLine, 0);
		line[numRoof, 1].transform.localScale = new Vector3(0.1f, Vector3.Distance( vecKonek[numRoof, 0], vecKonek[numRoof, 1]) / 2 , 0.1f);
		
		aKraj[numRoof, 0] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 0] = new Vector3( Main.houseWidth / 2 - Main.aRoofWidth[1] / 2 + aBasePoint[numRoof].x, height0 - Main.roofDown, Main.houseLenght / 2 - Main.aRoofLength[1] / 2 + aBasePoint[numRoof].z);
		aKraj[numRoof, 0].transform.position = vecKraj[numRoof, 0];
		aKraj[numRoof, 0].transform.localScale = scalePointMaster;
		aKraj[numRoof, 0].layer = Main.layerRoofBlock;
		aKraj[numRoof, 0].name = "aKraj"+ 0;
		aKraj[numRoof, 1] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 1] = new Vector3( Main.houseWidth / 2 + Main.aRoofWidth[1] / 2 + aBasePoint[numRoof].x, height0 - Main.roofDown, Main.houseLenght / 2 - Main.aRoofLength[1] / 2);
		aKraj[numRoof, 1].transform.position = vecKraj[numRoof, 1];
		aKraj[numRoof, 1].transform.localScale = scalePointMaster;
		aKraj[numRoof, 1].layer = Main.layerRoofBlock;
		aKraj[numRoof, 1].name = "aKraj"+ 1;
		aKraj[numRoof, 2] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 2] = new Vector3( Main.houseWidth / 2 + Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 + Main.aRoofLength[1] / 2);
		aKraj[numRoof, 2].transform.position = vecKraj[numRoof, 2];
		aKraj[numRoof, 2].transform.localScale = scalePointMaster;
		aKraj[numRoof, 2].layer = Main.layerRoofBlock;
		aKraj[numRoof, 2].name = "aKraj"+ 2;
		aKraj[numRoof, 3] = GameObject.CreatePrimitive( PrimitiveType.Cube);
		vecKraj[numRoof, 3] = new Vector3( Main.houseWidth / 2 - Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 + Main.aRoofLength[1] / 2);
		aKraj[numRoof, 3].transform.position = vecKraj[numRoof, 3];
		aKraj[numRoof, 3].transform.localScale = scalePointMaster;
		aKraj[numRoof, 3].layer = Main.layerRoofBlock;
		aKraj[numRoof, 3].name = "aKraj"+ 3;
		print("CreateRoof2()");
		CalcNear4Point();
		
		for( int i = 0;i <= numKrajPoint[numRoof];i++)
		{
			lineKraj[numRoof, i] = GameObject.CreatePrimitive( PrimitiveType.Cube);
			lineKraj[numRoof, i].layer = Main.layerRoofLine;
			lineKraj[numRoof, i].name = "lineKraj"+ i;
		}
		DrawLineKraj();
		numKrajPoint[numRoof] = 4;
		numKonekPoint[numRoof] = 2;
		yield return new WaitForEndOfFrame();
		DrawTriangles();
		yield return new WaitForEndOfFrame();
		Main.numRoofMax++;
		Main.numRoof++;
	}
	
	//Изменение размеров крыши
	IEnumerator ResizeRoof()
	{
		numKonekPoint[numRoof] = 1;
		numKrajPoint[numRoof] = 3;
		if( fChangeWall)
		{
			Main.aRoofLength[1] = houseLenght + wallWidth + 1;
			Main.aRoofWidth[1] = houseWidth + wallWidth + 1;
		}
		CalcHeightRoof();
		vecKonek[numRoof, 0] = new Vector3( Main.houseWidth / 2, height0 + Main.aRoofHeight[1], Main.houseLenght / 2 - Main.aRoofLength[1] / 3);
		aKonek[numRoof, 0].transform.position = vecKonek[numRoof, 0];
		aKonek[numRoof, 0].transform.localScale = scalePointMaster;
		aKonek[numRoof, 0].layer = Main.layerRoofBlock;
		aKonek[numRoof, 0].name = "aKonek"+ 0;
		aPointNearKonekKonek[0] = 1;
		vecKonek[numRoof, 1] = new Vector3( Main.houseWidth / 2, height0 + Main.aRoofHeight[1], Main.houseLenght / 2 + Main.aRoofLength[1] / 3);
		aKonek[numRoof, 1].transform.position = vecKonek[numRoof, 1];
		aKonek[numRoof, 1].transform.localScale = scalePointMaster;
		aKonek[numRoof, 1].layer = Main.layerRoofBlock;
		aKonek[numRoof, 1].name = "aKonek" + 1;
		aPointNearKonekKonek[1] = 0;
		Vector3 forward = transform.forward;
		line[numRoof, 1].layer = Main.layerRoofLine;
		Vector3 dir = ( vecKonek[numRoof, 1] - vecKonek[numRoof, 0]).normalized; // direction
		float direc = Vector3.Dot(dir, transform.forward); // direction
		vecLine = ( vecKonek[numRoof, 1] + vecKonek[numRoof, 0]) / 2f;
		angleLine = Vector3.Angle(forward, vecKonek[numRoof, 0] - vecKonek[numRoof, 1]);
		if( (dir.x >= 0 && dir.z <= 0) || (dir.x >= 0 && dir.z >= 0)) angleLine = -angleLine;
		vecLine = (vecKonek[numRoof, 0] + vecKonek[numRoof, 1]) / 2f;
		line[numRoof, 1].transform.position = new Vector3( vecLine.x, vecLine.y, vecLine.z);
		line[numRoof, 1].transform.LookAt( aKonek[numRoof, 1].transform.position);
		// Unlike creation, the pair line is oriented by LookAt plus 90° on x instead of the
		// angleLine yaw.
		line[numRoof, 1].transform.eulerAngles = line[numRoof, 1].transform.eulerAngles + new Vector3(90,0,0);
		line[numRoof, 1].transform.localScale = new Vector3(0.1f, Vector3.Distance( vecKonek[numRoof, 0], vecKonek[numRoof, 1]) / 2 , 0.1f);
		
		vecKraj[numRoof, 0] = new Vector3( Main.houseWidth / 2 - Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 - Main.aRoofLength[1] / 2);
		aKraj[numRoof, 0].transform.position = vecKraj[numRoof, 0];
		aKraj[numRoof, 0].transform.localScale = scalePointMaster;
		aKraj[numRoof, 0].layer = Main.layerRoofBlock;
		aKraj[numRoof, 0].name = "aKraj"+ 0;
		vecKraj[numRoof, 1] = new Vector3( Main.houseWidth / 2 + Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 - Main.aRoofLength[1] / 2);
		aKraj[numRoof, 1].transform.position = vecKraj[numRoof, 1];
		aKraj[numRoof, 1].transform.localScale = scalePointMaster;
		aKraj[numRoof, 1].layer = Main.layerRoofBlock;
		aKraj[numRoof, 1].name = "aKraj"+ 1;
		vecKraj[numRoof, 2] = new Vector3( Main.houseWidth / 2 + Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 + Main.aRoofLength[1] / 2);
		aKraj[numRoof, 2].transform.position = vecKraj[numRoof, 2];
		aKraj[numRoof, 2].transform.localScale = scalePointMaster;
		aKraj[numRoof, 2].layer = Main.layerRoofBlock;
		aKraj[numRoof, 2].name = "aKraj"+ 2;
		vecKraj[numRoof, 3] = new Vector3( Main.houseWidth / 2 - Main.aRoofWidth[1] / 2, height0 - Main.roofDown, Main.houseLenght / 2 + Main.aRoofLength[1] / 2);
		aKraj[numRoof, 3].transform.position = vecKraj[numRoof, 3];
		aKraj[numRoof, 3].transform.localScale = scalePointMaster;
		aKraj[numRoof, 3].layer = Main.layerRoofBlock;
		aKraj[numRoof, 3].name = "aKraj"+ 3;
		CalcNear4Point();
		
		for( int i = 0;i <= numKrajPoint[numRoof];i++)
		{
			lineKraj[numRoof, i].layer = Main.layerRoofLine;
			lineKraj[numRoof, i].name = "lineKraj"+ i;
		}
		DrawLineKraj();
		numKrajPoint[numRoof] = 4;
		numKonekPoint[numRoof] = 2;
		yield return new WaitForEndOfFrame();
		DrawTriangles();
		yield return new WaitForEndOfFrame();
	}
	
	
	
	
	
	/// <summary>
	/// Heron's formula. For sides 3, 4 and 5, s is 6 and the area is sqrt(6·3·2·1) = 6. Collinear
	/// points give 0; rounding can make the product slightly negative for nearly collinear points,
	/// in which case Mathf.Sqrt returns NaN and it carries into roofArea.
	/// </summary>
	public float AreaOfTriangle(Vector3 p1, Vector3 p2, Vector3 p3)
	{
		float side1 = Vector3.Distance(p1,p2);
		float side2 = Vector3.Distance(p2,p3);
		float side3 = Vector3.Distance(p3,p1);
		float s = 0.5f*( side1 + side2 + side3 );
		return Mathf.Sqrt(s*(s-side1)*(s-side2)*(s-side3));
	}	void OnGUI()
	{
		
	}
}
