/*
 * Plays the opening typed dialogue, then hands control to the player. Sentences advance on Space
 * once fully typed. Reaching index 3 starts the Change sequence, which moves to index 4 by itself,
 * and index 4 sets the shared event stage to 1. After the last sentence, LoadScence runs a
 * transition while the player is held still.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class EventSceneController : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public string[] sentences;
    private int index;
    [SerializeField] float talkingSpeed;
    [SerializeField] GameObject firstEvent,startImage,changeImage;
    [SerializeField] GameObject nextBtn,Player,flashExplan;

        Animator anime;
    GameManager gameManager;
        CharacterController2D player;
    public Animator transitionAnime;

    bool reading,changed;

    private void Awake()
    {
        firstEvent.SetActive(true);
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        player = Player.GetComponent<CharacterController2D>();

            StartCoroutine(Talk());
            anime = startImage.GetComponent<Animator>();

        FindObjectOfType<AudioManager>().Play("conductor");
    }





    private void Update()
    {
        // Index 3 never shows the button, because Change advances past it by itself.
        if(Text.text == sentences[index]&&index != 3)
        {
            nextBtn.SetActive(true);
        }


        if(nextBtn.activeInHierarchy && reading && Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);
            NextSentence();

        }

        if(index == 3)
        {


                // This is started every frame at index 3, and the changed flag lets only the first
                // run continue.
                StartCoroutine(Change());
            
        }
        else if(index == 4)
        {
            Destroy(changeImage);
                // This runs every frame while index is 4. Stage 1 lets EventBoxScript and the
                // player controller start their own steps.
                gameManager.eventStage = 1;

        }
    }

    IEnumerator Talk()
    {
        reading = true;
        // reading stays true from the first sentence until the last one ends, and that flag is
        // what lets Space advance.
        foreach(char letter in sentences[index].ToCharArray())
        {
            Text.text += letter;
            yield return new WaitForSeconds(talkingSpeed);
        }
    }

   public void NextSentence()
    {
        // Before the last sentence, this advances and types the next one. After the last, it hides
        // the button, stops accepting Space and starts the transition.
        if(index < sentences.Length-1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            nextBtn.SetActive(false);
            reading = false;
            
            FindObjectOfType<AudioManager>().Play("train"); 
            StartCoroutine(LoadScence());
        if(flashExplan != null)
        {
            flashExplan.SetActive(true);
        }
        }
    }

    IEnumerator Change()
    {
        if(changed)
        {
            yield break;
        }
        changed = true;


        anime.SetBool("change", true);
        Text.color = new Color(1,0,0,1);

        FindObjectOfType<AudioManager>().Stop("conductor");
        yield return new WaitForSeconds(0.65f);

        FindObjectOfType<AudioManager>().Stop("train");
        FindObjectOfType<AudioManager>().Play("turnBack");
            yield return new WaitForSeconds(1.3f);

        // A slow sentence 3 is typed whole first, so two typings never append at once.
        while (Text.text != sentences[index])
        {
            yield return null;
        }

        Destroy(startImage);
        nextBtn.SetActive(false);
        // Advances from 3 to 4 without a Space press, so the Update branch for index 4 runs.
        NextSentence();
        Text.color = new Color(1,1,1,1);
    }

    IEnumerator LoadScence()
    {
        transitionAnime.SetTrigger("idle");

        // Holds the player for 1.2 s in all, covering both transition triggers.
        player.isEvent = true;
        yield return new WaitForSeconds(0.2f);

        transitionAnime.SetTrigger("star");

        Destroy(firstEvent);

        yield return new WaitForSeconds(1);
        player.isEvent = false;
    }

}
