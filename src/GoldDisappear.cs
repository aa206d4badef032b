/*
 * Removes each Gold-tagged object that enters this trigger and plays the coin sound.
 */
using UnityEngine;

public class GoldDisappear : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Gold")
        {
            Destroy(collision.gameObject);
            // The isPlaying check keeps a burst of coins from restarting the clip over and over.
            if (!PlayerCtrl.UIAttr.DieGoldMusic.GetComponent<AudioSource>().isPlaying)
            {
                PlayerCtrl.UIAttr.DieGoldMusic.GetComponent<AudioSource>().Play();
            }
        }
    }
}
