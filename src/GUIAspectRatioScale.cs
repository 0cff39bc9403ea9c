using UnityEngine;

public class GUIAspectRatioScale : MonoBehaviour {
    Transform myTrans;
    public Vector2 scaleOnRatio1 = new Vector2(0.1f, 0.1f);//should be the scale you want for your object on a screen with a 1:1 width:height ratio
    float widthHeightRatio;

    // Use this for initialization
    void Start() {
        myTrans = transform;
        SetScale();
    }

    // Update is called once per frame
    void Update() {
        // The window size can change at any frame, so the scale is recomputed every frame.
        SetScale();//MUST be called to update the scale, won't calling once again!
    }

    void SetScale() {
        widthHeightRatio = (float)Screen.width / (float)Screen.height;//get the new width/height ratio, it can change at any point if you allow resize of the window and you don't want to have lock on one resolution
        // On a 16:9 screen the ratio is about 1.78, so y becomes 0.178 with the default scale
        // while x stays 0.1.
        myTrans.localScale = new Vector3(scaleOnRatio1.x, widthHeightRatio * scaleOnRatio1.y, 1);//multiply by widthHeightRatio only for the height value, since the object is wide and short
    }
}
