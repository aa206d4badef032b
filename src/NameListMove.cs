/*
 * Slides a name-list panel in and out on a button press. The first press activates the panel and
 * sends it toward the world origin at 100 units per second. A press after it arrives sends it back
 * to its starting position, where Update deactivates it. Presses while it is moving only play the
 * click sound.
 */
using UnityEngine;

public class NameListMove : MonoBehaviour
{
    public GameObject NameList;
    public AudioSource ButtonDownMusic;

    /// <summary>
    /// 名单移动
    /// </summary>
    private Vector3 MoveStart;
    private Vector3 MoveEnd = new Vector3(0, 0, 0);
    private Vector3 MovePos;
    private int Speed;
    void Start()
    {
        MoveStart = NameList.transform.position;
    }
    /// <summary>
    /// 船员按钮
    /// </summary>
    public void NameListMoveButtonDown()
    {
        if (!NameList.activeSelf)
        {
            NameList.SetActive(true);
            MovePos = MoveEnd;
            Speed = 100;
        }
        // Both checks run on the same press; this one changes the target only when the panel
        // already sits exactly at the origin.
        if (NameList.activeSelf && NameList.transform.position == MoveEnd)
        {
            MovePos = MoveStart;
            Speed = 100;
        }
        ButtonDownMusic.GetComponent<AudioSource>().Play();
    }

    void Update()
    {
        //名单移动
        if (MovePos == MoveEnd)
        {
            if (NameList.activeSelf && NameList.transform.position != MovePos)
            {
                NameList.transform.position = Vector3.MoveTowards(NameList.transform.position, MovePos, Speed * Time.deltaTime);
            }
        }
        else
        {
            if (NameList.activeSelf && NameList.transform.position != MovePos)
            {
                NameList.transform.position = Vector3.MoveTowards(NameList.transform.position, MovePos, Speed * Time.deltaTime);
            }
            // Once the panel is back at its start while headed there, it is hidden, ready for the
            // next first press.
            if (NameList.transform.position == MoveStart)
            {
                NameList.SetActive(false);
            }
        }
    }
}
