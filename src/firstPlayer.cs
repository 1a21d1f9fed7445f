/*
 * Plays the opening monologue of the first playable scene. Start freezes the player through
 * isEvent, makes the player sprite transparent and begins typing the first sentence after 2
 * seconds. Once index reaches 1, this object's sprite hides and the player's shows. nextBtn
 * appears when a sentence is fully written, and Space advances. After the fifth sentence control
 * returns and the object destroys itself.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class firstPlayer : MonoBehaviour
{
    [SerializeField] GameObject player;

    [SerializeField] TextMeshProUGUI Text;

    [SerializeField] GameObject nextBtn;

    SpriteRenderer render;

    SpriteRenderer thisRender;

    CharacterController2D playerCtrl;

    bool reading;

    string[] sentences = { "ここはどこ...？","やばい、乗り過ごした？","外は真っ暗...。","周りに誰も居ない...。","とりあえず、車掌に聞いてみるか。"};

    int index;
    public float talkingSpeed;

    // Start is called before the first frame update
    void Start()
    {
        thisRender = gameObject.GetComponent<SpriteRenderer>();
        render = player.GetComponent<SpriteRenderer>();
        playerCtrl = player.GetComponent<CharacterController2D>();
        playerCtrl.isEvent = true;
        // Alpha 0 keeps the player sprite invisible while this object's sprite stands in during
        // the first line.
        render.color = new Color(255, 255, 255, 0);
        reading = true;
        StartCoroutine(getStart());

    }

    private void Update()
    {
        // These colours are reapplied every frame while index is 1. Nothing in this script
        // restores them at later indexes, so the swap stays in place.
        if (index == 1)
        {
            thisRender.color = new Color(255, 255, 255, 0);
            render.color = new Color(255, 255, 255, 255);
        }

        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }


        // reading is set true in Start and cleared only at the end, so Space works only while the
        // monologue runs.
        if (nextBtn.activeInHierarchy&&reading&& Input.GetKeyDown(KeyCode.Space))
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

    IEnumerator getStart()
    {
        yield return new WaitForSeconds(2f);
        StartCoroutine(Talk());
    }

    public void NextSentence()
    {
        // With five sentences, index 4 is the last one, so the fifth Space press ends the talk.
        if (index < sentences.Length - 1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            playerCtrl.isEvent = false;
            reading = false;
            Destroy(gameObject);
        }
    }


}
