/*
 * Plays a one-time typed dialogue when the player enters the trigger. Entering sets player.isEvent
 * and starts Talk, which appends one character every talkingSpeed seconds. Update shows nextBtn
 * once the displayed text equals the current sentence. Space then advances through NextSentence.
 * After the last sentence it shows eventImage and destroys this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Collections;

public class conductorEvent : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public string[] sentences;
    private int index;
    public float talkingSpeed;

    [SerializeField] GameObject eventImage;

    [SerializeField] GameObject nextBtn;

    CharacterController2D player;

    public string goToTheScence;

    public Animator transitionAnime;

    bool isIn;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();

    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            player.isEvent = true;
            isIn = true;
            StartCoroutine(Talk());

        }
    }

    private void Update()
    {

        // The match is exact, so the marker appears only after Talk has written every character.
        // sentences needs at least one entry, because sentences[index] is read every frame.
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
            Text.text += letter;
            yield return new WaitForSeconds(talkingSpeed);
        }
    }

    public void NextSentence()
    {
        // With 3 sentences, index 0 and 1 advance. At index 2 the else branch ends the talk.
        if (index < sentences.Length - 1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            eventImage.SetActive(true);
            isIn = false;
            nextBtn.SetActive(false);
            Destroy(gameObject);
        }
    }
}
