/*
 * Plays the scripted train cutscene, which needs no input. StoryPlay is one timed sequence: it
 * waits, clears the text and calls setSerif, which starts the serif typewriter for a sentence and
 * advances index. Its fourteen calls walk through all fourteen sentences. Along the way it fires
 * the tired, sleepy and sleep triggers, fades the train sound, blinks the eyes overlay and plays
 * next, and it loads GameMain two seconds after the last line.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using TMPro;

public class firstScenceCtrl : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI Text;

    [SerializeField] Animator anime;

    [SerializeField] GameObject eyes;

    [SerializeField] Animator scenceAnime;

    int index;

    string[] sentences = { "あぁ...疲れた。","今日も終電か...。","最近残業が多いな...。","このままじゃ体がもたない。","なんとかしなきゃ...。","このままじゃ...。",
"眠い...。","なんかこのままずっと寝れそうな気がする..。","帰ったら..すぐ横になろう...。","着くまであとちょっとだけど...ちょっとだけ...。",
"目を閉じようかな...。","ちょっとだけ...。","...。","...？"};

    public float talkingSpeed;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StoryPlay());

        FindObjectOfType<AudioManager>().Play("train");
    }

    IEnumerator StoryPlay()
    {
        yield return new WaitForSeconds(3.5f);
        setSerif(sentences[index]);

        yield return new WaitForSeconds(4);
        // The text must be cleared before each setSerif because serif appends to Text. The waits
        // must also outlast typing, or the previous line's coroutine keeps appending into the new
        // one.
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(4);
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(4);
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(4);
        Text.text = "";
        // The "tired" animation starts together with the fifth line, and "sleepy" later with the
        // tenth.
        anime.SetTrigger("tired");
        setSerif(sentences[index]);

        yield return new WaitForSeconds(4f);
        Text.text = "";
        setSerif(sentences[index]);


        yield return new WaitForSeconds(4.5f);
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(3.5f);
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(4.5f);
        Text.text = "";
        anime.SetTrigger("sleepy");
        setSerif(sentences[index]);

        yield return new WaitForSeconds(3.5f);
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(4.5f);
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(3.5f);
        Text.text = "";
        setSerif(sentences[index]);

        // The train sound is faded three times, two seconds apart, with falling values 0.3, 0.2
        // and 0.1.
        FindObjectOfType<AudioManager>().FadeOut("train",0.3f);

        yield return new WaitForSeconds(2.0f);
        eyes.SetActive(true);

        yield return new WaitForSeconds(2.0f);
        // Turning eyes off and back on runs its disable and enable steps, which by default resets
        // its Animator state.
        eyes.SetActive(false);
        eyes.SetActive(true);
        FindObjectOfType<AudioManager>().FadeOut("train", 0.2f);

        yield return new WaitForSeconds(2.0f);
        eyes.SetActive(false);
        eyes.SetActive(true);
        FindObjectOfType<AudioManager>().FadeOut("train", 0.1f);

        yield return new WaitForSeconds(1);
        anime.SetTrigger("sleep");
        // The player animation and the eyes overlay close together, 1.75 seconds before the "...。"
        // line.
        eyes.GetComponent<Animator>().SetTrigger("close");

        yield return new WaitForSeconds(1.75f);
        Text.text = "";
        setSerif(sentences[index]);

        yield return new WaitForSeconds(2);
        FindObjectOfType<AudioManager>().Play("next");

        yield return new WaitForSeconds(8);
        Text.text = "";
        setSerif(sentences[index]);


        yield return new WaitForSeconds(2);
        Text.text = "";
        // Loading replaces the scene, and this coroutine ends with it.
        SceneManager.LoadScene("GameMain");
    }
    void setSerif(string sentence)
    {
        StartCoroutine(serif(sentence));

        // index advances at once, before the line has finished typing, so StoryPlay's next call
        // reads the following sentence.
        index += 1;
    }
    IEnumerator serif(string sentence)
    {
        foreach (char letter in sentence.ToCharArray())
        {
            Text.text += letter;
            yield return new WaitForSeconds(talkingSpeed);
        }
    }
}
