/*
 * A scripted event that starts on entering its trigger. It forces the flashlight on, sets
 * GameManager.firstKey, freezes the player and types sentences through Talk. Update shows the next
 * button once the current sentence is fully typed, and Space calls NextSentence. NextSentence
 * types the next line, starts a shock sound and camera shake on the second, and after the last
 * releases the player and marks the event watched. The shake works by holding CMManager.shake true
 * for half a second in cameShake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class bloodEvent : MonoBehaviour
{
    public TextMeshProUGUI Text;

    public string[] sentences;
    private int index;
    public float talkingSpeed;

    private CharacterController2D player;
    private GameManager gameManager;
    public string goToTheScence;
    [SerializeField] GameObject eventImage;
    [SerializeField] GameObject nextBtn;
    [SerializeField] GameObject cam;
    [SerializeField] FlashLightController flashLigh;
    CMManager CM;
    private bool isIn;
    private bool shake = false;
    private bool watched = false;
    public Animator transitionAnime;
    void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
        CM = cam.GetComponent<CMManager>();

    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Setting flashOn lights the flashlight on FlashLightController's next Update,
            // provided eventStage is between 1 and 3.
            flashLigh.flashOn = true;
            isIn = true;
            player.isEvent = true;
            StartCoroutine(Talk());
            if (!gameManager.firstKey)
            {
                gameManager.firstKey = true;
            }
        }
    }
    void Update()
    {
        // This stays false while the line is still being typed, so the button waits for the full
        // sentence.
        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }

        if (nextBtn.activeInHierarchy && isIn == true)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                nextBtn.SetActive(false);
                NextSentence();
            }

        }

        // shake stays true until a cameShake wait ends, so a new coroutine starts each frame for
        // about 0.5 s; the first to finish clears both flags.
        if (shake)
        {
            StartCoroutine(cameShake());
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {

            // Once watched is set, Space while the player stands in the trigger clears the text
            // and releases the player.
            if (Input.GetKeyDown(KeyCode.Space) && watched)
            {
                Text.text = "";
                player.isEvent = false;

            }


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
            StartCoroutine(LoadScence());
            isIn = false;
            nextBtn.SetActive(false);
        }

        // Checked after index increments, so the shock sound and shake start as the second
        // sentence begins; isIn is cleared when the last one is dismissed, so they do not repeat.
        if (index == 1 && isIn)
        {
           FindObjectOfType<AudioManager>().Play("shock");
            shake = true;
        }
    }
    IEnumerator LoadScence()
    {
        watched = true;
        yield return new WaitForSeconds(1.5f);
    }
    IEnumerator cameShake()
    {
        CM.shake = true;
        yield return new WaitForSeconds(0.5f);
        CM.shake = false;
        shake = false;
    }

}
