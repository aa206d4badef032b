/*
 * Animates a mesh by swapping its material's main texture every 0.1 seconds, stepping through
 * textures in order and wrapping back to the first.
 */
using UnityEngine;

public class Ef_WaterWave : MonoBehaviour
{
    public Texture[] textures;

    private Material material;

    int index;

    void Start()
    {
        material = GetComponent<MeshRenderer>().material;
        InvokeRepeating("ChangeTextures", 0, 0.1f);//每0.1秒切换一次
    }

    void ChangeTextures()
    {
        material.mainTexture = textures[index];
        index = (index + 1) % textures.Length;
    }
}
