/*
 * Runs the conductor dialogue that releases a monster and unlocks a door, and resets it when the
 * player dies. Entering the trigger sets the flashlight's flashOn, freezes the player and types
 * the current sentence. Update shows nextBtn once the sentence is fully written, and Space
 * advances. After the last sentence the monster is activated, door3's isRocked is cleared, box2D
 * is disabled and control returns.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class conductorMScript : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public string[] sentences;
    private int index;
    public float talkingSpeed;

    [SerializeField] GameObject door3;
    [SerializeField] GameObject conductorMonster;
    [SerializeField] BoxCollider2D box2D;
    [SerializeField] GameObject nextBtn;

    [SerializeField] GameObject savePoint;
    saveScript save;

    [SerializeField] FlashLightController flashLigh;

    public float walkSpeed = 120f;

    Rigidbody2D rb;

    CharacterController2D player;

    GameManager gameManager;

    bool reading;

    public Animator transitionAnime;

    void Start()
    {
        save = savePoint.GetComponent<saveScript>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // save.dead is read every frame, so these resets repeat for as long as it stays true.
        // Resetting index means the next entry replays the talk from the first sentence.
        if (save.dead)
        {
            door3.GetComponent<GoToDoor>().isRocked = true;
            box2D.enabled = true;
            index = 0;
        }

        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }

        // reading is set only on entry and cleared at the end, so Space cannot advance a talk that
        // has not started.
        if (nextBtn.activeInHierarchy && reading && Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);
            NextSentence();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            flashLigh.flashOn = true;
            player.isEvent = true;
            StartCoroutine(Talk());
            reading = true;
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
        // With 4 sentences, presses at index 0–2 advance. The press at index 3 takes the else
        // branch and releases the monster.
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
            conductorMonster.SetActive(true);
            door3.GetComponent<GoToDoor>().isRocked = false;
            box2D.enabled = false;
            reading = false;
            nextBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Fires the "end" transition, waits 1.5 seconds, then deactivates the Player-tagged object. No
    /// scene is loaded here.
    /// </summary>
    IEnumerator LoadScence()
    {
        transitionAnime.SetTrigger("end");
        yield return new WaitForSeconds(1.5f);
        GameObject.FindGameObjectWithTag("Player").SetActive(false);
    }
}
