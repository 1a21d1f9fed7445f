/*
 * A door trigger whose response depends on isRocked and style. An open door runs LoadScence, which
 * hides exitFrom, plays the door sound, moves the player to playerX, shows goTo and sets the
 * animator triggers. A locked door freezes the player and shows a message chosen by style with the
 * next button, and Update clears it on Space. The exception is the fourDoor message, which Space
 * first replaces with a second line. The lastDoor also shows BossMonster, stops the train sound
 * and sets isPass once the panelScriptB on lastPanel reports watched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class GoToDoor : MonoBehaviour
{
    [SerializeField]
    GameObject BossMonster;
    [SerializeField]
    GameObject lastPanel;
    /// <summary>
    /// Each value picks the locked message; thirdDoor, fourDoor, fiveDoor and firstDoor have their
    /// own text, while nomarl and lastDoor share the plain locked text.
    /// </summary>
    public enum Door
    {
        nomarl,
        firstDoor,
        thirdDoor,
        fourDoor,
        fiveDoor,
        lastDoor
    }
    public Door style;
    [SerializeField] GameObject nextBtn;
    GameManager gameManager;
    GameObject player;
    Rigidbody2D playerRb;
    CharacterController2D controller2D;
    public bool isRocked;
    public TextMeshProUGUI Text;
    public bool isPass;
    public Animator transitionAnime;
    public float playerX;
    public GameObject exitFrom;
    public GameObject goTo;
    private bool isIn;
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerRb = player.GetComponent<Rigidbody2D>();
        controller2D = player.GetComponent<CharacterController2D>();
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
    }
    /// <summary>
    /// These are separate ifs rather than else-ifs, so several can fire on one entry. For example,
    /// a lastDoor with watched set spawns the boss alongside either the locked message or
    /// LoadScence.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !isRocked)
        {
            StartCoroutine(LoadScence());
        }
        if (other.CompareTag("Player") && isRocked)
        {
            if (style == Door.lastDoor || style == Door.nomarl)
            {
                controller2D.isEvent = true;
                FindObjectOfType<AudioManager>().Play("locked");
                Text.text = "鍵がかかっている";
                isIn = true;
                nextBtn.SetActive(true);
            }
        }
        if (other.CompareTag("Player") && isRocked && style == Door.thirdDoor)
        {
            controller2D.isEvent = true;
            FindObjectOfType<AudioManager>().Play("locked");
            Text.text = "ドアが開かない...";
            isIn = true;
            nextBtn.SetActive(true);

        }
        // fourDoor and fiveDoor show their text without playing the locked sound.
        if (other.CompareTag("Player") && isRocked && style == Door.fourDoor)
        {
            controller2D.isEvent = true;
            Text.text = "真っ暗で窓からは何も見えない";
            isIn = true;
            nextBtn.SetActive(true);
        }
        if (other.CompareTag("Player") && isRocked && style == Door.fiveDoor)
        {
            controller2D.isEvent = true;
            Text.text ="熱すぎて開けられない";
            isIn = true;
            nextBtn.SetActive(true);
        }
        if (other.CompareTag("Player") && isRocked && style == Door.firstDoor)
        {
            controller2D.isEvent = true;
            Text.text = "ドアが壊される前に、なんとかしないと...。";
            isIn = true;
            nextBtn.SetActive(true);

        }
        if (other.CompareTag("Player") && style == Door.lastDoor && lastPanel.GetComponent<panelScriptB>().watched)
        {
            FindObjectOfType<AudioManager>().Stop("train");
            FindObjectOfType<AudioManager>().Play("bossCome");
            BossMonster.SetActive(true);
            isPass = true;
        }

    }
    void Update()
    {
        if (isRocked && isIn)
        {
            // Update recognises the fourDoor message by comparing the exact text. After Space
            // swaps in the follow-up line, the text no longer matches, so the next Space falls
            // into the first branch and clears it.
            if (Text.text != "真っ暗で窓からは何も見えない")
            {
                
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    Text.text = "";
                    controller2D.isEvent = false;
                    nextBtn.SetActive(false);
                    isIn = false;

                }
            }
            if (Text.text == "真っ暗で窓からは何も見えない")
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    Text.text = "もうあっちの車両には行きたくない。";
                    nextBtn.SetActive(true);
                }
            }
        }
    }
    IEnumerator LoadScence()
    {

        //Play Anime
        transitionAnime.SetTrigger("idle");
        //Wait
        yield return new WaitForSeconds(0.2f);
        exitFrom.SetActive(false);
        FindObjectOfType<AudioManager>().Play("door");
        // Only x comes from playerX; y is a fixed value shared with the other door scripts.
        playerRb.transform.position = new Vector3(playerX, -22.90768f, 0f);
        goTo.SetActive(true);
        transitionAnime.SetTrigger("star");

        yield return new WaitForSeconds(0.5f);
    }
}
