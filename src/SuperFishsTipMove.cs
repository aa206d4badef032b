/*
 * Drives the super-fish cycle and its warning banner. CreatFishTime counts down from 240 seconds.
 * At zero the banner slides to MoveEnd, stays for Display seconds, slides back, and on arrival
 * sets isSuperFishsTime on the CreateFish of the ScriptHolder object. While that flag is set,
 * SuperFishTime counts down 60 seconds; then every timer is reset and CreateSuperFishsStop brings
 * the regular schools back. PlayerCtrl and MainScenesUI reach the countdown through the static
 * SuperFish to load and save it.
 */
using UnityEngine;

public class SuperFishsTipMove : MonoBehaviour
{
    #region 接口
    private static SuperFishsTipMove _SuperFish;
    public static SuperFishsTipMove SuperFish
    {
        get
        {
            return _SuperFish;
        }
    }
    #endregion

    /// <summary>
    /// 超级鱼群来袭时间
    /// </summary>
    public float CreatFishTime = CreatSuperFishCount;

    /// <summary>
    /// 超级鱼种停留时间
    /// </summary>
    public float Display = DisplayTimeCount;

    /// <summary>
    /// 超级鱼群存在时间
    /// </summary>
    public float SuperFishTime = SuperFishsTimeCount;

    /// <summary>
    /// 超级鱼群存在时间重置 常量为60
    /// </summary>
    private const float SuperFishsTimeCount = 60;

    /// <summary>
    /// 超级鱼群停留时间重置 常量为7
    /// </summary>
    private const float DisplayTimeCount = 7;

    /// <summary>
    /// 超级鱼群计时重置 常量为240
    /// </summary>
    private const float CreatSuperFishCount = 240;

    /// <summary>
    /// 超级鱼来袭框位置 MoveEnd = MovePos
    /// </summary>
    private Vector3 MoveEnd = new Vector3(118, 213, 0);

    /// <summary>
    /// 超级鱼来袭框移动位置 本地位置开始
    /// </summary>
    private Vector3 MoveStart;

    /// <summary>
    /// 超级鱼来袭框移动位置 MovePos
    /// </summary>
    private Vector3 MovePos;
    /// <summary>
    /// Start runs after Awake, so MoveStart is the banner's scene position and the first slide
    /// heads for MoveEnd.
    /// </summary>
    private void Start()
    {
        MoveStart = transform.localPosition;
        MovePos = MoveEnd;
    }
    void Awake()
    {
        _SuperFish = this;
    }
    void Update()
    {
        #region 未来袭
        if (CreatFishTime > 0)
        {
            CreatFishTime -= Time.deltaTime;
        }
        // Because of the > 0 guard above, CreatFishTime stays at or just below zero through the
        // whole warning and wave, which keeps this branch running.
        if (CreatFishTime <= 0)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, MovePos, 200 * Time.deltaTime);
            if (Display <= 0)
            {
                MovePos = MoveStart;
                // The banner stays at MoveStart, so this sets the flag again every frame until the
                // wave ends; CreateFish acts on it at its next CreateFishs call.
                if (transform.localPosition == MoveStart)
                {
                    GameObject.Find("ScriptHolder").GetComponent<CreateFish>().isSuperFishsTime = true;
                }
            }
            else
            {
                Display -= Time.deltaTime;
            }
        }
        #endregion
        #region 超级鱼群
        if (GameObject.Find("ScriptHolder").GetComponent<CreateFish>().isSuperFishsTime)
        {
            // Exact equality holds only on the first frame of the wave, before any subtraction, so
            // the sea wave spawns once per wave.
            if (SuperFishTime == SuperFishsTimeCount)
            {
                Instantiate(GameObject.Find("ScriptHolder").GetComponent<PlayerCtrl>().SeaWave_Ef);
            }
            SuperFishTime -= Time.deltaTime;
            if (SuperFishTime <= 0)
            {
                // Resetting all three timers and MovePos restarts the 240-second countdown and the
                // banner for the next wave.
                CreatFishTime = CreatSuperFishCount;
                Display = DisplayTimeCount;
                MovePos = MoveEnd;
                SuperFishTime = SuperFishsTimeCount;
                GameObject.Find("ScriptHolder").GetComponent<CreateFish>().isSuperFishsTime = false;
                GameObject.Find("ScriptHolder").GetComponent<CreateFish>().CreateSuperFishsStop();

            }
        }
        #endregion
    }
}
