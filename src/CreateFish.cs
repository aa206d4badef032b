/*
 * Spawns schools of fish on a timer and switches between regular and super-fish waves. Start
 * repeats CreateFishs every CreateFishsDelay seconds. Each call picks a random spawn point,
 * prefab, count, speed and route, then starts a coroutine that places the school one fish at a
 * time under Fish, adding Ef_ObjectMove and, on curved routes, Ef_ObjectTrun. When
 * isSuperFishsTime is set from outside, the next CreateFishs call cancels the regular repeat and
 * schedules CreateSuperFishs. CreateSuperFishsStop cancels the super waves and restarts the
 * regular schools.
 */
using System.Collections;
using UnityEngine;

public class CreateFish : MonoBehaviour
{
    [Header("普通鱼")]
    public Transform Fish;
    public Transform[] CreatePositions;
    public GameObject[] FishPrefabs;

    [Header("元素")]
    /// <summary>
    /// 鱼群出没间隔时间
    /// </summary>
    public float CreateFishsDelay = 1f;

    /// <summary>
    /// 鱼群中鱼出现间隔
    /// </summary>
    public float SameFishCreateDelay = 0.6f;

    //超级鱼
    public bool isSuperFishsTime = false;

    //测试代码
    public bool isTest = false;

    void Start()
    {
        // The delay is read only here, so a later change to CreateFishsDelay takes effect only
        // when CreateSuperFishsStop restarts the repeat.
        InvokeRepeating("CreateFishs", 0, CreateFishsDelay);
    }

    /// <summary>
    /// 创建鱼群
    /// </summary>
    void CreateFishs()
    {
        int CreatePosIndex = Random.Range(0, CreatePositions.Length);
        int FishPrefabsIndex = Random.Range(0, FishPrefabs.Length);
        //最大数量，最大速度
        int MaxNum = FishPrefabs[FishPrefabsIndex].GetComponent<FishAttr>().MaxNum;
        int MaxSpeed = FishPrefabs[FishPrefabsIndex].GetComponent<FishAttr>().MaxSpeed;
        // Random.Range with ints excludes its upper bound: for MaxNum 10 the school has 6 to 9
        // fish, and for MaxSpeed 8 the speed is 4 to 7.
        int Num = Random.Range(MaxNum / 2 + 1, MaxNum);
        int Speed = Random.Range(MaxSpeed / 2, MaxSpeed);
        // Yields 0 or 1 with equal odds: 0 gives a straight route, 1 a turning one.
        int RouteIndex = Random.Range(0, 2);
        //直线还是曲线
        if (RouteIndex == 0)
        {
            // Heading tilt in whole degrees from -22 to 21, added on top of the spawn point's
            // rotation.
            int FishAngOffset = Random.Range(-22, 22);
            StartCoroutine(CreateStraightFishs(CreatePosIndex, FishPrefabsIndex, Num, Speed, FishAngOffset));
        }
        else
        {
            int AngSpeed;
            // The turn rate is either -20 to -11 or 10 to 19 degrees per second, so a turning
            // school never runs nearly straight.
            if (Random.Range(0, 2) == 0)
            {
                //逆时针旋转
                AngSpeed = Random.Range(-20, -10);
                StartCoroutine(CreateTrunFishs(CreatePosIndex, FishPrefabsIndex, Num, Speed, AngSpeed));
            }
            else
            {
                //顺时针旋转
                AngSpeed = Random.Range(10, 20);
                StartCoroutine(CreateTrunFishs(CreatePosIndex, FishPrefabsIndex, Num, Speed, AngSpeed));
            }
        }
        // The flag is checked after this call's school has already started, so one more regular
        // school spawns before the switch, and the first super wave follows 10 seconds later.
        if (isSuperFishsTime)
        {
            CancelInvoke("CreateFishs");
            CreateSuperFishsStart();
        }
    }

    /// <summary>
    /// 创建超级鱼群
    /// </summary>
    void CreateSuperFishs()
    {
        // These fixed spawn indices require CreatePositions to have at least 11 entries.
        int CreatePosIndex1 = 2;
        int CreatePosIndex2 = 5;
        int CreatePosIndex3 = 10; //11到16为不会生成超级鱼的出生位置
        // Yields an index from 9 to 17, so FishPrefabs needs at least 18 entries; all three
        // columns of one wave share this kind.
        int FishPrefabsIndex = Random.Range(9, 18);//9到18才为超级鱼
        //最大数量，最大速度
        int Num = FishPrefabs[FishPrefabsIndex].GetComponent<FishAttr>().MaxNum;
        int Speed = 6;
        int AngSpeed = 4;
        int RouteIndex = 0;//只生成旋转类型的超级鱼

        if (RouteIndex == 0)
        {
            // The last value is each column's heading offset.
            StartCoroutine(CreateTrunSuperFishs(CreatePosIndex1, FishPrefabsIndex, Num, Speed, AngSpeed, 0));
            StartCoroutine(CreateTrunSuperFishs(CreatePosIndex2, FishPrefabsIndex, Num, Speed, AngSpeed, 45));
            StartCoroutine(CreateTrunSuperFishs(CreatePosIndex3, FishPrefabsIndex, Num, Speed, AngSpeed, 45));
        }
    }

    /// <summary>
    /// 直线路障鱼群生成方法
    /// </summary>
    /// <param name="CreatePosIndex">出生位置</param>
    /// <param name="FishPrefabsIndex">鱼的种类</param>
    /// <param name="Num">数量</param>
    /// <param name="Speed">速度</param>
    /// <param name="FishAngOffset">朝向</param>
    /// <returns></returns>
    IEnumerator CreateStraightFishs(int CreatePosIndex, int FishPrefabsIndex, int Num, int Speed, int FishAngOffset)
    {
        // Each fish copies the spawn point's local pose into Fish, so positions line up only when
        // Fish and the spawn points share the same parent space.
        for (int i = 0; i < Num; i++)
        {
            GameObject CFish = Instantiate(FishPrefabs[FishPrefabsIndex]);
            CFish.transform.SetParent(Fish, false);
            //生成位置的旋转偏移
            CFish.transform.localPosition = CreatePositions[CreatePosIndex].localPosition;
            CFish.transform.localRotation = CreatePositions[CreatePosIndex].localRotation;
            CFish.transform.Rotate(0, 0, FishAngOffset);
            //图层显示顺序会0开始向上排列
            SpriteRenderer CFishSptRen = CFish.GetComponent<SpriteRenderer>();
            // Adding i lifts each later fish one step above the one before: with a prefab order of
            // 5 the fish get 5, 6, 7 and so on.
            CFishSptRen.sortingOrder = CFishSptRen.sortingOrder + i;
            //添加移动组件
            Ef_ObjectMove CFishMove = CFish.AddComponent<Ef_ObjectMove>();
            CFishMove.Speed = Speed;
            //生成等待
            yield return new WaitForSeconds(SameFishCreateDelay);
        }
    }

    /// <summary>
    /// 旋转路障鱼群生成方法
    /// </summary>
    /// <param name="CreatePosIndex">出生位置</param>
    /// <param name="FishPrefabsIndex">鱼的种类</param>
    /// <param name="Num">数量</param>
    /// <param name="Speed">速度</param>
    /// <param name="AngSpeed">转弯速度</param>
    /// <returns></returns>
    IEnumerator CreateTrunFishs(int CreatePosIndex, int FishPrefabsIndex, int Num, int Speed, int AngSpeed)
    {
        // Works like the straight route but without the heading tilt, and each fish also gets an
        // Ef_ObjectTrun so it curves at AngSpeed degrees per second.
        for (int i = 0; i < Num; i++)
        {
            GameObject CFish = Instantiate(FishPrefabs[FishPrefabsIndex]);
            CFish.transform.SetParent(Fish, false);
            //生成位置的旋转偏移
            CFish.transform.localPosition = CreatePositions[CreatePosIndex].localPosition;
            CFish.transform.localRotation = CreatePositions[CreatePosIndex].localRotation;
            //图层显示顺序会0开始向上排列
            SpriteRenderer CFishSptRen = CFish.GetComponent<SpriteRenderer>();
            CFishSptRen.sortingOrder = CFishSptRen.sortingOrder + i;
            //添加移动组件
            Ef_ObjectMove CFishMove = CFish.AddComponent<Ef_ObjectMove>();
            CFishMove.Speed = Speed;
            //添加旋转组件
            Ef_ObjectTrun CFishTnr = CFish.AddComponent<Ef_ObjectTrun>();
            CFishTnr.Speed = AngSpeed;
            //生成等待
            yield return new WaitForSeconds(SameFishCreateDelay);
        }
    }

    /// <summary>
    /// 旋转超级鱼群生成方法
    /// </summary>
    /// <param name="CreatePosIndex">出生位置</param>
    /// <param name="FishPrefabsIndex">鱼的种类</param>
    /// <param name="Num">数量</param>
    /// <param name="Speed">速度</param>
    /// <param name="AngSpeed">转弯速度</param>
    /// <returns></returns>
    IEnumerator CreateTrunSuperFishs(int CreatePosIndex, int FishPrefabsIndex, int Num, int Speed, int AngSpeed, int FishAngOffset)
    {
        // Fish in a super column are spaced 0.4 seconds apart rather than SameFishCreateDelay. A
        // column of Num fish therefore takes Num times 0.4 seconds, and since a new wave starts
        // every 1.6 seconds, columns of more than four fish overlap the next wave.
        for (int i = 0; i < Num; i++)
        {
            GameObject CFish = Instantiate(FishPrefabs[FishPrefabsIndex]);
            CFish.transform.SetParent(Fish, false);
            //生成位置的旋转偏移
            CFish.transform.localPosition = CreatePositions[CreatePosIndex].localPosition;
            CFish.transform.localRotation = CreatePositions[CreatePosIndex].localRotation;
            CFish.transform.Rotate(0, 0, FishAngOffset);
            //图层显示顺序会0开始向上排列
            SpriteRenderer CFishSptRen = CFish.GetComponent<SpriteRenderer>();
            CFishSptRen.sortingOrder = CFishSptRen.sortingOrder + i;
            //添加移动组件
            Ef_ObjectMove CFishMove = CFish.AddComponent<Ef_ObjectMove>();
            CFishMove.Speed = Speed;
            //添加旋转组件
            Ef_ObjectTrun CFishTnr = CFish.AddComponent<Ef_ObjectTrun>();
            CFishTnr.Speed = AngSpeed;
            //生成等待
            yield return new WaitForSeconds(0.4f);
        }
    }

    void CreateSuperFishsStart()
    {
        // The first super wave comes after 10 seconds, then one every 1.6 seconds until
        // CreateSuperFishsStop cancels them.
        InvokeRepeating("CreateSuperFishs", 10f, 1.6f);
    }

    public void CreateSuperFishsStop()
    {
        CancelInvoke("CreateSuperFishs");
        // Regular schools resume 5 seconds later; the sea-wave prefab comes from the PlayerCtrl on
        // the object named ScriptHolder.
        InvokeRepeating("CreateFishs", 5f, CreateFishsDelay);
        Instantiate(GameObject.Find("ScriptHolder").GetComponent<PlayerCtrl>().SeaWave_Ef);
    }
}
