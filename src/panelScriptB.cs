/*
 * Runs a second panel dialogue, set C from panelTextScript, which opens only while the GameManager
 * has no controllerKey. Entering the trigger locks the player and types the first line. Update
 * shows the next button when a line is complete, and on Space fires effects tied to that line
 * before NextSentence advances. The last line releases the player, gives them a match and
 * activates the match object, save point C and an optional explanation object.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class panelScriptB : MonoBehaviour
{

    public TextMeshProUGUI Text;

    public string[] sentences;

    int index;
    public float talkingSpeed;

    private CharacterController2D player;
    private GameManager gameManager;

    [SerializeField]
    private panelTextScript panelText;

    [SerializeField]
    private GameObject match;

    [SerializeField]
    private GameObject trainLight;

    [SerializeField]
    private GameObject savePointC;

    [SerializeField]
    private GameObject nextBtn;

    [SerializeField]
    private GameObject matchExplan;

    bool isIn;

    public bool watched;

    private void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // watched is not reset, and index goes back to 0 at the end, so re-entering replays C whole.
        if (other.CompareTag("Player") && !gameManager.controllerKey)
        {
            isIn = true;
            player.isEvent = true;
            StartCoroutine(Talk());
        }

    }

    // Update is called once per frame
    void Update()
    {

        // Comparing against the full line shows the button only after Talk has finished typing it.
        if (Text.text == panelText.C[index])
        {
            nextBtn.SetActive(true);
        }

        if (nextBtn.activeInHierarchy && isIn && Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);

            if (index == 2)
            {
                FindObjectOfType<AudioManager>().Play("turnOn");
                trainLight.SetActive(true);
            }

            if (index == 6)
            {
                FindObjectOfType<AudioManager>().Play("memo");
            }

            NextSentence();

        }
    }

    IEnumerator Talk()
    {

        foreach (char letter in panelText.C[index].ToCharArray())
        {
            Text.text += letter.ToString();
            yield return new WaitForSeconds(talkingSpeed);
        }

    }
    private void NextSentence()
    {
        if (index < panelText.C.Length - 1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            player.isEvent = false;
            watched = true;
            isIn = false;
            nextBtn.SetActive(false);
            index = 0;
            // hasMatch and the match object are set together; panelScript's B dialogue later
            // clears hasMatch.
            player.hasMatch = true;
            match.SetActive(true);
            savePointC.SetActive(true);

            // Optional; if left empty in the inspector it is skipped.
            if(matchExplan)
            {
                matchExplan.SetActive(true);
            }
        }



    }
}
