/*
 * Runs the scripted boss encounter: a shake knocks the player down, a typed dialogue follows, then
 * a second sequence frees the player and brings in the boss. Update drives it through flags:
 * isShake moves the player toward x 7387 and starts EventA, Talking advances sentences on Space,
 * and TalkEnd starts EventB. Both coroutines are started every frame while their flag holds, so
 * each opens with a guard flag that lets only the first call run. It also sets the shared
 * GameManager stage to 4, which the player controller reads to enable matches.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BossAction : MonoBehaviour
{
    [SerializeField] private GameObject player,came,hideButton,flash,bossEvent,bossEvent2,bossEvent3,bossEvent4,boss,phone,nextBtn;
    private CharacterController2D player2D;
    private CMManager CM;
    private Animator playerAnime;
    private BoxCollider2D box2D;
    private GameManager gameManager;

    public TextMeshProUGUI Text;
    public string[] sentences;
    private int index;
    public float talkingSpeed;
    bool isShake,isEventA,isEventB,Talking,TalkEnd;

    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        player2D = player.GetComponent<CharacterController2D>();
        CM = came.GetComponent<CMManager>();
        playerAnime = player.GetComponent<Animator>();
        box2D = player.GetComponent<BoxCollider2D>();

        isShake = true;
    }

    void Update()
    {
        if(isShake)
        {
            gameManager.eventStage = 4;
            if (!player2D.isEvent)
            {
                player2D.isEvent = true;
            }
            // Started every frame while shaking, but isEventA keeps only the first run. EventA
            // clears isShake after 1.5 s, which also ends this movement.
            StartCoroutine(EventA());
            Vector2 end = new Vector2(7387 , player2D.transform.position.y);
            // Moves at 200 units per second, about 3.3 units per frame at 60 fps, toward the fixed
            // x while keeping the current y.
            player2D.transform.position = Vector2.MoveTowards(player2D.transform.position, end,200*Time.deltaTime);
        }

        if(Talking)
        {

            // The button appears only after Talk has typed the whole current sentence, so Space
            // cannot skip a sentence mid-typing.
            if (Text.text == sentences[index])
            {
                nextBtn.SetActive(true);
            }

            if (nextBtn.activeInHierarchy && Talking && Input.GetKeyDown(KeyCode.Space))
            {
                nextBtn.SetActive(false);
                NextSentence();
            }

            
        }

        if(TalkEnd)
        {
            StartCoroutine(EventB());
        }
    }

    IEnumerator EventA()
    {
        if(isEventA)
        {
            yield break;
        }
        isEventA = true;

        FindObjectOfType<AudioManager>().Play("shake");

        CM.shake = true;

        Text.text = "!?";
        player2D.isFlash = false;
        Destroy(flash);
        playerAnime.SetBool("getFlash", false);
        playerAnime.SetBool("fall", true);
        phone.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        playerAnime.SetBool("fall", false);
        playerAnime.SetBool("down", true);
        // The collider offset is raised while the player lies down, and EventB restores it to
        // zero.
        box2D.offset = new Vector2(0 , 8);
        isShake = false;

        Text.text = "";
        yield return new WaitForSeconds(3f);

        CM.shake = false;

        FindObjectOfType<AudioManager>().Stop("shake");


        FindObjectOfType<AudioManager>().Play("break");
        yield return new WaitForSeconds(2f);

        // Talking must be set before Talk starts so that Update begins watching for the completed
        // first sentence, since index is still 0.
        Talking = true;
        StartCoroutine(Talk());

    }

    IEnumerator EventB()
    {
        if(isEventB)
        {
            yield break;
        }
        isEventB = true;
        // Each line is typed by its own coroutine while this one only waits. Each wait must
        // therefore cover about the line's character count times talkingSpeed, because the next
        // EventTalk clears the text and starts a new typing.
        EventTalk("「ありがとう...」");
        yield return new WaitForSeconds(2f);

        EventTalk("「ありがとう...ありがとう...」");
        yield return new WaitForSeconds(2f);

        EventTalk("...?");
        yield return new WaitForSeconds(2);

        EventTalk("「ありがとう...」");
        bossEvent.SetActive(true);

        FindObjectOfType<AudioManager>().Stop("break");

        yield return new WaitForSeconds(2.5f);

        EventTalk("「ありがとう...ありがとう...」");
        yield return new WaitForSeconds(2.5f);


        bossEvent2.SetActive(true);
        Text.color = new Color(1,0,0,1);

        FindObjectOfType<AudioManager>().Play("heart");

        EventTalk("「ありgaと...」");
        yield return new WaitForSeconds(2.5f);

        bossEvent3.SetActive(true);
        EventTalk("「ありgaと..aリgaト...」");
        yield return new WaitForSeconds(2.5f);

        EventTalk("「..aリgaト...aruru#^&*$ゥ...」");
        yield return new WaitForSeconds(3f);

        bossEvent4.SetActive(true);

        Text.text = ""; 

        FindObjectOfType<AudioManager>().Stop("heart");
        yield return new WaitForSeconds(2.6f);


        EventTalk("「イマカラソッチニイクネ」");

        FindObjectOfType<AudioManager>().Play("bossOut");

        yield return new WaitForSeconds(2.6f);

        bossEvent.SetActive(false);
        Text.text = "";


        box2D.offset = new Vector2(0 , 0);
        playerAnime.SetBool("down", false);

        // Clearing isEvent lets CharacterController2D read movement input again, just as the boss
        // and hide button appear.
        player2D.isEvent = false;

        boss.SetActive(true);
        hideButton.SetActive(true);

        FindObjectOfType<AudioManager>().Play("bossCome");

    }

    /// <summary>
    /// The text is cleared first because Talk only appends characters, so without the reset a new
    /// line would follow the previous one.
    /// </summary>
    void EventTalk(string text)
    {
        Text.text = "";
        StartCoroutine(Talk(text));
    }

    IEnumerator Talk(string text)
    {
        foreach(char letter in text.ToCharArray())
        {
            Text.text += letter;
            yield return new WaitForSeconds(talkingSpeed);
        }
    }

    IEnumerator Talk()
    {
        foreach(char letter in sentences[index].ToCharArray())
        {
            Text.text += letter;
            yield return new WaitForSeconds(talkingSpeed);
        }
    }

    /// <summary>
    /// Advances to the next sentence while any remain. After the last one it clears the text and
    /// sets TalkEnd, which makes Update start EventB. With three sentences, index goes 0, 1, 2, and
    /// the Space after 2 ends the talk.
    /// </summary>
    void NextSentence()
    {
        if(index < sentences.Length-1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            Talking = false;
            TalkEnd = true;
        }
    }
}
