/*
 * Coroutine that deactivates this object after Delay seconds; it runs only when a caller passes it
 * to StartCoroutine.
 */
using System.Collections;
using UnityEngine;

public class DelayHideSelf : MonoBehaviour
{
    public IEnumerator HideSelf(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        gameObject.SetActive(false);
    }
}
