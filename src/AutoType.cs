/*
 * Reveals a Text component's authored string one character at a time, with an optional clip played
 * per character, then hides the parent object five seconds after the last character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoType : MonoBehaviour
{
    public AudioClip sound;
    string message;
    Text txtStory;
    public float letterPause = 0.2f;

    void Start()
    {
        txtStory = GetComponent<Text>();
        // The authored text is captured before clearing so the coroutine has the full string to
        // replay.
        message = txtStory.text;
        txtStory.text = string.Empty;
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            txtStory.text += letter;

            if (sound)
            {
                GetComponent<AudioSource>().PlayOneShot(sound);
            }
            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }
        yield return new WaitForSeconds(5);
        transform.parent.gameObject.SetActive(false);
    }
}
