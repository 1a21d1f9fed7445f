/*
 * Runs a phone dialogue that opens only after the panel's A dialogue is finished. Entering the
 * trigger then locks the player, enables the phone light animator and types the first line. Update
 * shows the next button when a line is complete, and Space advances. The last line releases the
 * player, sets GameManager.eventStage to 2 and destroys this object, so the call plays once.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class phoneScript : MonoBehaviour
{

    public TextMeshProUGUI Text;

    public string[] sentences;

    int index;
    public float talkingSpeed;

    private CharacterController2D player;
    private GameManager gameManager;

    public Animator transitionAnime;


    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private GameObject nextBtn;

    [SerializeField]
    private Animator phoneLight;

    panelScript panelScript;



    bool isIn;
    private void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
        // panel must carry a panelScript; it is looked up in Awake so the trigger check can read
        // watched.
        panelScript = panel.GetComponent<panelScript>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Until panelScript.watched is true, entering does nothing, and the player can come back
        // later.
        if (other.CompareTag("Player") && panelScript.watched)
        {
            player.isEvent = true;
            isIn = true;

            phoneLight.enabled = true;
            StartCoroutine(Talk());

        }

    }

    // Update is called once per frame
    void Update()
    {

        // Comparing against the full line shows the button only after Talk has typed every
        // character.
        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }

        if (nextBtn.activeInHierarchy && isIn && Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);
            NextSentence();
        }
    }

    IEnumerator Talk()
    {

        foreach (char letter in sentences[index].ToCharArray())
        {
            Text.text += letter.ToString();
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
            // Other scripts read eventStage; memoScript, for one, switches its Update off at stage
            // 4.
            gameManager.eventStage = 2;
            isIn = false;
            nextBtn.SetActive(false);
            // Destroying the object also ends its coroutines and Update.
            Destroy(gameObject);
        }

    }
}
