/*
 * Reveals a UI Text's starting string one character at a time. Awake stores the text and blanks
 * it, then a coroutine appends each character, plays an optional clip and waits pauseTime seconds
 * before the next one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AutoTyperAlt : MonoBehaviour {
	private string copy;
    public AudioClip sound;
    public float pauseTime = 0.1f;
    
	// Use this for initialization
	void Awake () {
		copy = gameObject.GetComponent<Text>().text;
		gameObject.GetComponent<Text>().text = string.Empty;
        checkName();
	}
	
	
	IEnumerator AutoType() {
		foreach (char letter in copy.ToCharArray()) {
			gameObject.GetComponent<Text>().text += letter;

            if (sound)
            {
                // Needs an AudioSource on the same object whenever a sound clip is assigned.
                GetComponent<AudioSource>().PlayOneShot(sound);
            }
			yield return new WaitForSeconds (pauseTime);
		}
	}

    public void checkName()
    {
        gameObject.GetComponent<Text>().text = string.Empty;
        StartCoroutine(AutoType());
    }
}
