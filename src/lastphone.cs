/*
 * Plays a closing phone call: nine lines typed one by one at 3 s intervals, then a scene trigger,
 * then the background is removed and "StartMenu" loads. LastMove drives the timing, and SetSerif
 * starts Serif for a line and moves index on. Each call reads sentences[index] before SetSerif, so
 * the nine calls use indices 0 to 8. From Start to the load takes 10 × 3 + 1 + 3 = 34 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class lastphone : MonoBehaviour
{
    public Animator anime;
    public TextMeshProUGUI Text;

    public GameObject bg;

    string[] sentences = new string[] { "........。",
    "...もしもし....",
    "....お兄ちゃん..？",
    "お兄ちゃんなの...？",
    "お兄ちゃん！いまどこにいる？",
    "お兄ちゃん！お願いだから、返事して...！",
    "お兄ちゃん...！"  ,
    "...お兄ちゃ...",
    "......。"
};

    int index;
    public float talkingSpeed;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LastMove());
    }

    IEnumerator LastMove()
    {
        yield return new WaitForSeconds(3f);
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        // Serif appends to Text, so the previous line is cleared before the next one starts.
        Text.text = "";
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        Text.text = "";
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        Text.text = "";
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        Text.text = "";
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        Text.text = "";
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        Text.text = "";
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        Text.text = "";
        SetSerif(sentences[index]);

        // The end trigger fires before the ninth and last line is typed.
        anime.SetTrigger("end");
        yield return new WaitForSeconds(3f);
        Text.text = "";
        SetSerif(sentences[index]);

        yield return new WaitForSeconds(3f);
        Text.text = "";
        yield return new WaitForSeconds(1f);
        bg.SetActive(false);
        yield return new WaitForSeconds(3f);


        SceneManager.LoadScene("StartMenu");


    }

    void SetSerif(string sentence)
    {
        StartCoroutine(Serif(sentence));
        // Serif already holds its string, so moving index on right after starting it does not
        // change the line being typed.
        index++;
    }

    IEnumerator Serif(string sentence)
    {
            foreach (char letter in sentence.ToCharArray())
        {
            Text.text += letter.ToString();
            yield return new WaitForSeconds(talkingSpeed);
        }
    }
}
