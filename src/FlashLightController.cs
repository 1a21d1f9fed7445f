/*
 * Toggles a 2D flashlight with F while GameManager.eventStage is 1 to 3 and the player is not in
 * an event. While the light is on, each frame sets intensity 1, enables the CircleCollider2D and
 * moves the player's animator into flash states. While it is off, it zeroes the light and disables
 * the collider. Outside that stage range nothing is touched, so the last state stays.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class FlashLightController : MonoBehaviour
{
    private AudioSource sound;
    private GameManager gameManager;
    public bool flashOn;
    [SerializeField]
    Light2D flashLight;
    [SerializeField]
    private Animator anime;
    [SerializeField]
    private CharacterController2D player;
    CircleCollider2D box;
    // Start is called before the first frame update
    void Start()
    {
        sound = gameObject.GetComponent<AudioSource>();
        box = gameObject.GetComponent<CircleCollider2D>();
        flashLight = GetComponent<Light2D>();
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        // The collider starts disabled, so it overlaps other triggers only after the light is
        // first turned on.
        box.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (gameManager.eventStage < 4 && gameManager.eventStage >= 1)
        {
            if (Input.GetKeyDown(KeyCode.F) && !player.isEvent)
            {
                if (!flashOn)
                {
                    flashOn = true;
                    // The sound plays only when switching on, not when switching off.
                    sound.Play();
                }
                else
                {
                    flashOn = false;
                }

            }
            if (flashOn)
            {
                anime.SetBool("getFlash", true);
                if (player.isMoving != 0)
                {
                    anime.SetBool("isWalking", false);
                    anime.SetBool("getMatchWalk", false);
                    anime.SetBool("flashWalk", true);
                }
                flashLight.intensity = 1;
                box.enabled = true;
            }
            else
            {
                anime.SetBool("getFlash", false);
                flashLight.intensity = 0;
                box.enabled = false;
            }
        }
    }
}
