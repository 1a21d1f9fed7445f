/*
 * Runs a repeatable typed dialogue started by the player. Entering freezes the player through
 * isEvent and starts Talk, which appends one character every talkingSpeed seconds. Update shows
 * nextBtn when the displayed text exactly equals the current sentence, and Space advances while
 * the player is marked inside. The final sentence returns control and resets state so the talk can
 * run again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class eventTextController : MonoBehaviour
{
    [SerializeField] GameObject nextBtn;

    public TextMeshProUGUI Text;
    public string[] sentences;
    private int index;
    public float talkingSpeed;

    CharacterController2D player;

    public string goToTheScence;

    public Animator transitionAnime;

    bool isIn;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();

    }

    private void Update()
    {
        
        // Exact string equality is the only signal that typing has finished, so the marker stays
        // hidden until the last character is appended.
        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }

        // isIn is set on entry and cleared only when the talk ends, since no exit handler resets
        // it.
        if (nextBtn.activeInHierarchy&&isIn&&Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);
            NextSentence();
        }
    }
    

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            player.isEvent = true;
            StartCoroutine(Talk());
            isIn = true;

        }
    }

    IEnumerator Talk()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            Text.text += letter;
            yield return new WaitForSeconds(talkingSpeed);
        }
    }

    public void NextSentence()
    {
        // After the last sentence, index goes back to the first, so a later entry replays the whole
        // talk. Clearing the text stops the match in Update, so the marker does not return.
        if (index < sentences.Length - 1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            player.isEvent = false;
            isIn = false;
            nextBtn.SetActive(false);
            index = 0;
        }
    }

    /// <summary>
    /// Fires the "end" transition, waits 1.5 seconds, hides the Player-tagged object and loads the
    /// scene named by goToTheScence.
    /// </summary>
    IEnumerator LoadScence()
    {
        transitionAnime.SetTrigger("end");
        yield return new WaitForSeconds(1.5f);
        GameObject.FindGameObjectWithTag("Player").SetActive(false);
        SceneManager.LoadScene(goToTheScence);
    }
}
