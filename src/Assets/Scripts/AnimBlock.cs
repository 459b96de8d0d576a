/*
 * Animates one wall block that drops into place and can blink. In Start it copies its index, wall
 * line, rotation angle and target height from AnimCreate's statics, then sets AnimCreate.fNext.
 * Each frame it moves down until it reaches yBase. It blinks while AnimCreate.fBlink is set and
 * destroys itself when AnimCreate.fDelete is set.
 */
using UnityEngine;

public class AnimBlock : MonoBehaviour
{
    private Shader shDiffuse = Shader.Find("Diffuse");
    private Shader shTransparentDiffuse = Shader.Find("Transparent/Diffuse");
    private float yMove = -0.1f;
    private float angle;
    private bool fStopMove;
    private int num;
    private int numLine;
    private float yBase;
    private int nBlink = 0;
    private int nBlinkMax = 20;

    void Start()
    {
        num = AnimCreate.n;
        numLine = AnimCreate.numWall;
        angle = AnimCreate.aAngleGrad[numLine];
        yBase = AnimCreate.y;
        AnimCreate.fNext = true;
        this.transform.eulerAngles = new Vector3(0, angle, 0);
        // When AnimCreate.fSmall is set, the x scale is replaced by AnimCreate.shBlockLength,
        // giving a shorter block.
        if (AnimCreate.fSmall) this.transform.localScale = new Vector3(AnimCreate.shBlockLength, this.transform.localScale.y, this.transform.localScale.z);
        this.name = this.name + num;
    }

    void Update()
    {
        if (!fStopMove) {
            // Translate is in local space, but the block is only rotated about y, so this moves it
            // 0.1 units straight down per frame. The snap below stops any overshoot below yBase.
            if (this.transform.position.y > yBase) this.transform.Translate(0, yMove, 0);
            else {
                this.transform.position = new Vector3(this.transform.position.x, yBase, this.transform.position.z);
                fStopMove = true;
            }
        }
        if (AnimCreate.fBlink) {
            this.GetComponent<Renderer>().material.shader = shTransparentDiffuse;
            if (nBlink < nBlinkMax) {
                nBlink++;
                this.GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0.3f));
            }
            // Alpha is 0.3 for nBlinkMax frames, then 0.8 for nBlinkMax frames. Each cycle is 3
            // frames shorter per phase than the last, so full cycles run 40, 34, 28… frames and
            // the blinking speeds up.
            if (nBlink >= nBlinkMax && nBlink < nBlinkMax * 2) {
                nBlink++;
                this.GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0.8f));
            }
            if (nBlink >= nBlinkMax * 2) {
                nBlinkMax -= 3;
                nBlink = 0;
            }
        }
        if (AnimCreate.fDelete) Destroy(this.gameObject);
    }
}
