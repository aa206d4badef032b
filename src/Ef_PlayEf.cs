/*
 * Spawns every prefab in EffectPrefabs when PlayEffect is called, restarting the gold sound once
 * for each prefab.
 */
using UnityEngine;

public class Ef_PlayEf : MonoBehaviour
{
    //死亡道具特效
    public GameObject[] EffectPrefabs;

    public void PlayEffect()
    {
        foreach (var Ef in EffectPrefabs)
        {
            Instantiate(Ef);

            PlayerCtrl.UIAttr.Ef_GoldMusic.GetComponent<AudioSource>().Play();
        }
    }
}
