using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Holds the game manager, player and a 2D light. Start looks gameManager up by the "gameManager"
/// tag, replacing any inspector value.
/// </summary>
public class flashScript : MonoBehaviour
{

    [SerializeField] GameManager gameManager;

    [SerializeField] GameObject player;

    [SerializeField] Light2D flashLight;

    public bool flashOnOff;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
