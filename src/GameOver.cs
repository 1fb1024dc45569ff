/*
 * Serves as the base for the game-over panels, which call RecordAction when a new record is set.
 */
using UnityEngine;
using System.Collections;
public class GameOver : MonoBehaviour
{
    public AudioManager audioManager;
    public AudioSource fanfare;
    public GameObject slapstick;
    public float slapstickDelay = 0.5f;
    public float sfxDelay = 0.5f;

    /// <summary>
    /// Waits slapstickDelay, shows the slapstick object, waits sfxDelay more and plays the fanfare;
    /// subclasses hide slapstick again each time they are enabled.
    /// </summary>
    public IEnumerator Slapstick()
    {
        yield return new WaitForSeconds(slapstickDelay);
        slapstick.SetActive(true);
        yield return new WaitForSeconds(sfxDelay);
        audioManager.PlaySFX(fanfare);
    }

    public void RecordAction()
    {
        StartCoroutine(Slapstick());
    }
}
