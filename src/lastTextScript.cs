/*
 * Opens the scene with a short monologue typed letter by letter and advanced with Space while
 * player control is held. Walking into this object's trigger later plays an exit animation and
 * loads "Ending". Start waits 2 s and then starts Talk on sentences[index]. Update shows the next
 * button once the text equals the whole sentence, and NextSentence steps through the four lines
 * before releasing the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class lastTextScript : MonoBehaviour
{
    [SerializeField]
    private GameObject player;

    [SerializeField]
    private TextMeshProUGUI Text;

    [SerializeField]
    private GameObject nextBtn;

    [SerializeField]
    private Animator anime;


    private string[] sentences = new string[] { "周囲の景色は真っ暗で何も見えない", "夜空のはずなのに、星や月が見当たらない", "無音、無声、虫の鳴き声すら聞こえない", "ここは一体...？" };

    private int index;
    public float talkingSpeed;

    private CharacterController2D player2D;

    // Start is called before the first frame update
    void Start()
    {
        player2D = player.GetComponent<CharacterController2D>();
        player2D.isEvent = true;
        StartCoroutine(waitForPlay());

        // The player starts this scene holding a match, with the animator flag and the controller
        // flag set together.
        player2D.anime.SetBool("getMatch", true);
        player2D.isMatch = true;
    }

    // Update is called once per frame
    void Update()
    {
        
        // The texts are equal only after Talk has appended every letter. After the last line Text
        // is empty, so the button stays hidden.
        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }

        if (nextBtn.activeInHierarchy && Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);
            NextSentence();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player2D.isEvent = true;

            // isEvent is set again so the player can't act during toEnding, which loads "Ending"
            // 4.5 s later.
            StartCoroutine(toEnding());
        }
    }

    IEnumerator toEnding()
    {
        player2D.playerMovie(-1.0f);

        yield return new WaitForSeconds(1.5f);

        anime.SetTrigger("end");

        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Ending");
    }

    IEnumerator waitForPlay()
    {
        yield return new WaitForSeconds(2);
        StartCoroutine(Talk());
    }

    IEnumerator Talk()
    {
        foreach(char letter in sentences[index].ToCharArray())
        {
            Text.text += letter.ToString();
            yield return new WaitForSeconds(talkingSpeed);
        }
    }

    public void NextSentence()
    {
        // With four sentences, index runs from 0 to 3. Space on the last line clears the text and
        // hands control back.
        if (index < sentences.Length - 1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            player2D.isEvent = false;
        }

    }
}
