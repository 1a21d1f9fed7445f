/*
 * Holds shared progress flags (keys, eventStage, lastScence) that other scripts read and set. Each
 * frame it shows the object tagged playerLight only while eventStage is at least 1.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public Vector3 playerPosition;
    public int eventStage;
    private GameObject playerlight;
    public bool isEventScene;
    public bool firstKey;
    public bool lastKey;
    public bool controllerKey;
    public bool lastScence;

    private void Awake()
    {
        playerlight = GameObject.FindGameObjectWithTag("playerLight");
    }
    // Start is called before the first frame update
    void Start()
    {
        // The train sound starts in Start unless lastScence is already set in the inspector.
        if (lastScence == false)
        {
          FindObjectOfType<AudioManager>().Play("train");
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (eventStage >= 1)
        {
            playerlight.SetActive(true);
        }
        else 
        {
            playerlight.SetActive(false);
        }
    }
}
