/*
 * Turns the cannon each frame to face the mouse, projected onto the canvas plane through
 * MainCamera.
 */
using UnityEngine;

public class PaoFollow : MonoBehaviour
{
    public RectTransform UGUICanvas;
    public Camera MainCamera;

    void Update()
    {
        Vector3 position;//将此变量赋值控件位置
        //当前位置=鼠标位置
        RectTransformUtility.ScreenPointToWorldPointInRectangle(UGUICanvas, new Vector2(Input.mousePosition.x, Input.mousePosition.y), MainCamera, out position);
        //炮台朝向
        float ang;//炮台朝向
        // Vector3.Angle is unsigned, so the side sets the sign: a mouse straight to the right
        // gives 90, which becomes -90 and turns local up to point right.
        if (position.x > transform.position.x)
        {
            ang = -Vector3.Angle(Vector3.up, position - transform.position);
        }
        else
        {
            ang = Vector3.Angle(Vector3.up, position - transform.position);
        }
        transform.localRotation = Quaternion.Euler(0, 0, ang);
    }
}
