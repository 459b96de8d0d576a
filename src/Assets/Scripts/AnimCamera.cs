/*
 * Orbits the main camera around a pivot point (cameraX0, cameraY0, cameraZ0). On each Update,
 * ChangeXYZ0 sets the pivot height for the current floor. Orbit then applies scroll-wheel zoom and
 * right-mouse rotation, places the camera on a sphere around the pivot and aims it there. MoveView
 * pans the pivot in x and z by dragging with the middle mouse button over the background layer.
 * The many public statics expose camera state to other scripts.
 */
using UnityEngine;

public class AnimCamera : MonoBehaviour  {
    public static float cameraAngleX = 3f;
    public static float cameraAngleY = 0f;
    public static float cameraAngleZ = 0f;
    public static float cameraX = 0f;
    public static float cameraY = 1.5f;
    public static float cameraZ = 0f;
    /// <summary>
    /// Set once, at class initialization, to the centre of the house footprint from Main's
    /// dimensions.
    /// </summary>
    public static float cameraX0 = Main.houseWidth / 2;
    public static float cameraY0 = 1.5f;
    public static float cameraZ0 = Main.houseLenght / 2;
    public static bool fDelayBusy = false;
    public static bool fHitBlock = false;
    public static bool fModMoveEnable = false;
    public static bool fModMarkerEnable = false;
    public static bool fModMarkerMove = false;
    private bool fRaycastFonBegin = false;
    private int maskBlock;
    public static int mouseBorderLeft = 150;
    public static int mouseBorderUp = 80;
    public static Vector2 mousePos;
    public static string nameBlock;
    public static Vector3 vecNorm = new Vector3(0, 0, 0);
    public static Vector3 vecPoint = new Vector3(0, 0, 0);
    public static Vector3 vecPointPrev = new Vector3(0, 0, 0);
    public Vector3 temp;
    public float q;
    public float cameraDAnglX;
    public float cameraDAnglY;
    private float boardMax = 0.5f; // если мышь в зоне этих границ, камера вращается
    private float boardMin = 0.5f; // если мышь в зоне этих границ, камера вращается
    public float dAngle = 0.3f;
    public float deg2radX;
    public float cameraR = 13f;
    private float cameraRK = 10;
    private float cameraRMax = 45f;
    private float cameraRMin = 0.5f;
    public float deg2radY = 54;
    private float tDelayMoveEnable = 0.1f;
    private Vector3 projection;
    private Ray rayMouse;
    public float rBall;
    public float rotationDamp;
    public Vector3 vecLookAt;
    private Vector3 v0;
    private float h;
    private Vector3 prev;
    private Vector3 curr;
    private Vector3 delta;

    /// <summary>
    /// Overrides the static initial angles, so the first orbit uses a pitch of 13 and a yaw of 320
    /// degrees.
    /// </summary>
    void Start () {
        rotationDamp = 1.1f;
        mouseBorderUp = Screen.height - 80;
        cameraAngleX = 13;
        cameraAngleY = 320;
        cameraAngleZ = -4.38f;
        GetComponent<Camera>().orthographicSize = 10;
	}

    void Update()
    {
        float xStart = 0;
        float yStart = 0;
        float xFinish = Screen.width;
        float yFinish = Screen.height;
        xStart = Menu.menuLeftWidth;
        yStart = Menu.menuTopHeight;
        float xMax = (xFinish - xStart) / xFinish;
        float yMax = (yFinish - yStart) / yFinish;
        GetComponent<Camera>().orthographic = false;
        ChangeXYZ0();
        Orbit();
        MoveView();
        // Recomputed after the camera has been placed, so vecPoint holds this frame's world-space
        // forward direction.
        vecPoint = transform.TransformDirection(Vector3.forward);
    }

    void MoveView()
    {
        RaycastHit hit = new RaycastHit();
        rayMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
        // On the press frame, prev and curr both take the hit point, so the first drag frame
        // produces zero movement.
        if (Input.GetKeyDown(KeyCode.Mouse2)) {
            if (Physics.Raycast(rayMouse, out hit, 100, Main.maskFon)) {
                curr = hit.point;
                prev = hit.point;
            }
        }
        if (Input.GetKey(KeyCode.Mouse2)) {
            if (Physics.Raycast(rayMouse, out hit, 100, Main.maskFon)) {
                curr = hit.point;
                // Moves the pivot opposite to the cursor's ground motion at half its distance.
                // Dragging 2 units in +x moves the pivot 1 unit in -x. The y component is ignored,
                // so the pivot height is kept.
                delta = -(curr - prev) * .5f;
                cameraX0 += delta.x;
                cameraZ0 += delta.z;
                prev = curr;
            }
        }
    }

    /// <summary>
    /// Floor 0 puts the pivot at ground level, floor 1 at 3, and floor 10 at 3 above
    /// Main.height[1]. Any other value leaves cameraY0 unchanged.
    /// </summary>
    private void ChangeXYZ0() {
        switch (Main.numFloor) {
            case 0: cameraY0 = 0; break;
            case 1: cameraY0 = 3; break;
            case 10: cameraY0 = Main.height[1] + 3; break;
        }
    }

    void Orbit()
    {
        // One scroll step of +0.1 shortens the radius by 1. The radius is then clamped to 0.5–45.
        cameraR -= cameraRK * Input.GetAxis("Mouse ScrollWheel");
        if (cameraR > cameraRMax) cameraR = cameraRMax;
        if (cameraR < cameraRMin) cameraR = cameraRMin;
        cameraDAnglX = 0;
        cameraDAnglY = 0;
        vecLookAt = new Vector3(cameraX0, cameraY0, cameraZ0);
        mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        if (Input.GetKey (KeyCode.Mouse1)) {
            // boardMin and boardMax are both 0.5, so the screen centre is neutral and turn speed
            // grows with distance from it. At 200 px right of centre and 60 fps: 200 × 0.0167 ≈
            // 3.3, times dAngle 0.3 ≈ 1 degree of yaw per frame.
            if (mousePos.x < boardMin*Screen.width) {
                cameraDAnglY = (mousePos.x - boardMin*Screen.width) * Time.deltaTime;
            } // сдвиг по горизонтали
            if (mousePos.x > boardMax*Screen.width) {
                cameraDAnglY = (mousePos.x - boardMax*Screen.width) * Time.deltaTime;
            }
            // Pitch may only decrease while above 3 degrees and only increase while below 86,
            // which keeps the camera from flipping over the pivot.
            if (mousePos.y < boardMin*Screen.height && cameraAngleX > 3) { // не перевешивать, если угол камеры>3
                cameraDAnglX = (mousePos.y - boardMin*Screen.height) * Time.deltaTime;
            }
            if (mousePos.y > boardMax*Screen.height && cameraAngleX < 86) { // не перевешивать, если угол камеры<86
                cameraDAnglX = (mousePos.y - boardMax*Screen.height) * Time.deltaTime;
            } // сдвиг по вертикали
        }
        cameraAngleX += cameraDAnglX * dAngle;
        cameraAngleY += cameraDAnglY * dAngle;
        // Keeps the stored angles within −360…360 so repeated turning does not grow them without
        // bound.
        if (cameraAngleX < -360f) cameraAngleX += 360f;
        if (cameraAngleY < -360f) cameraAngleY += 360f;
        if (cameraAngleX > 360f) cameraAngleX -= 360f;
        if (cameraAngleY > 360f) cameraAngleY -= 360f;
        transform.eulerAngles = new Vector3(cameraAngleX, cameraAngleY, cameraAngleZ);
        // Reads the angles back through eulerAngles, which Unity normalizes to 0–360. Example:
        // pitch 0, yaw 0 and R 13 place the camera at pivot + (13, 0, 0).
        deg2radX = transform.eulerAngles.x * Mathf.Deg2Rad;
        deg2radY = transform.eulerAngles.y * Mathf.Deg2Rad;
        cameraX = cameraX0 + cameraR * Mathf.Cos(deg2radX) * Mathf.Cos(deg2radY);
        cameraY = cameraY0 + cameraR * Mathf.Sin(deg2radX);
        cameraZ = cameraZ0 + cameraR * Mathf.Cos(deg2radX) * Mathf.Sin(deg2radY);
        transform.position = new Vector3(cameraX, cameraY, cameraZ);
        // LookAt replaces the rotation set above, so the camera always faces the pivot while the
        // angles only choose its position.
        transform.LookAt(vecLookAt);
        // добавляем легкое снижение угловой скорости, если нет влияния мыши
        if (Mathf.Abs(cameraDAnglY) > 0.1) cameraDAnglY /= rotationDamp;
        else cameraDAnglY = 0;
        if (cameraAngleX > 5 && cameraAngleX < 80) cameraDAnglX /= rotationDamp;
        else cameraDAnglX = 0;
    }
}
