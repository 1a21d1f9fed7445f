/*
 * Plays a scripted cutscene that locks player control, shakes the camera and runs timed sound,
 * lighting and animation cues, then loads the "LastStage" scene. Start caches the player's
 * controller and animator, the camera manager and the scene animator. Update launches the movie
 * coroutine every frame, and isEventing lets only its first run go through. The whole sequence
 * takes about 16.15 s, from 3 + 1 + 2 + 3 + 1 + 1.5 + 1.5 + 1 + 0.15 + 1 + 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class lastMovieScript : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private GameObject came;
    [SerializeField]
    private GameObject black;
    [SerializeField]
    private GameObject blackDoor;

    [SerializeField]
    private GameObject scence;
    private Animator scenceAnime;

    private CharacterController2D player2D;
    private GameManager gameManager;
    private CMManager CM;
    private Animator playerAnime;

    public TextMeshProUGUI Text;

    /// <summary>
    /// Set on the first run of movie and never cleared, so the cutscene plays once per scene load.
    /// </summary>
    private bool isEventing;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();

        player2D = player.GetComponent<CharacterController2D>();
        CM = came.GetComponent<CMManager>();

        playerAnime = player.GetComponent<Animator>();


        scenceAnime = scence.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each new coroutine reaches the isEventing check synchronously inside StartCoroutine and
        // stops there once the first run has set the flag.
        StartCoroutine(movie());
    }

    IEnumerator movie()
    {
        if (isEventing)
        {
            yield break;
        }
        isEventing = true;

        // Both flags put the player controller in scripted mode; movie also blocks the R throw in
        // matchScript.
        player2D.isEvent = true;
        player2D.movie = true;


        CM.bigshake = true;
        FindObjectOfType<AudioManager>().Stop("bossCome");
        FindObjectOfType<AudioManager>().Play("shake");
        FindObjectOfType<AudioManager>().Play("trainStop");

        playerAnime.SetBool("ctrl", false);

        yield return new WaitForSeconds(3);

        // Clears any leftover dialogue text before the black overlay appears.
        Text.text ="";
        black.SetActive(true);
        CM.bigshake = false;

        playerAnime.SetTrigger("stay");
        yield return new WaitForSeconds(1);
        FindObjectOfType<AudioManager>().Stop("shake");
        yield return new WaitForSeconds(2);

        FindObjectOfType<AudioManager>().Play("smork");
        yield return new WaitForSeconds(3);
        // Replaces the overlay colour with black at partial alpha, so the scene shows dimly
        // through it.
        black.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.7921569f);
        yield return new WaitForSeconds(1);
        FindObjectOfType<AudioManager>().Play("match");
        playerAnime.SetBool("getMatch", true);
        // Gives the player a match in step with the getMatch animator flag set just above.
        player2D.isMatch = true;
        yield return new WaitForSeconds(1.5f);

        FindObjectOfType<AudioManager>().Play("doorOpen");
        blackDoor.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        // Only the x scale changes, to 1.5; y is kept as it was.
        Vector2 thisScale = player2D.transform.localScale;
        thisScale.x = 1.5f;
        player2D.transform.localScale = thisScale;

        yield return new WaitForSeconds(1);
        player2D.playerMovie(1f);
        yield return new WaitForSeconds(0.15f);
        // movie is cleared 0.15 s after playerMovie(1f) starts and just before the player object
        // is deactivated.
        player2D.movie = false;
        player.SetActive(false);

        yield return new WaitForSeconds(1f);
        scenceAnime.SetTrigger("end");


        yield return new WaitForSeconds(1);

        // Loads by name, so "LastStage" must be in the build's scene list.
        SceneManager.LoadScene("LastStage");



    }

}
