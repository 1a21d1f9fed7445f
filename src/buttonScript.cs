/*
 * Runs the title menu. After a two-second delay it reveals the button group and focuses buttonA,
 * and it starts the BGM track right away. Each frame it keeps focus on buttonA or buttonB while
 * the select or selectB marker is active. Start and quit both fire the "end" trigger on sceneAnime
 * and wait first, so the transition plays before FirstMovie loads or the application quits.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class buttonScript : MonoBehaviour
{
    [SerializeField] Button buttonA;
    [SerializeField] Button buttonB;

    [SerializeField] GameObject buttons;
    [SerializeField] GameObject select;
    [SerializeField] GameObject selectB;

    [SerializeField] Animator sceneAnime;

    private void Start()
    {
        StartCoroutine(buttonShow());
        FindObjectOfType<AudioManager>().Play("BGM");
    }
    void Update()
    {
        // This check runs every frame, so while a marker stays active its button keeps taking
        // focus back. If both markers are active, buttonB ends up focused because it is selected
        // last.
        if (select.activeInHierarchy)
        {
            buttonA.Select();
        }

        if (selectB.activeInHierarchy)
        {
            buttonB.Select();
        }
    }


    public void StartGame()
    {
        StartCoroutine(ChangeScene());
    }

    public void QuitGame()
    {
        StartCoroutine(Quit());
    }

    IEnumerator buttonShow()
    {
        yield return new WaitForSeconds(2.0f);
        buttons.SetActive(true);
        buttonA.Select();
    }

    IEnumerator ChangeScene()
    {
        sceneAnime.SetTrigger("end");
        // The 3-second wait gives the "end" transition time to play before the scene is replaced.
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("FirstMovie");
    }

    IEnumerator Quit()
    {
        sceneAnime.SetTrigger("end");
        yield return new WaitForSeconds(1.5f);
        Application.Quit();
    }
}
