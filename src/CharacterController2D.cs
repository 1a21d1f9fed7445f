/*
 * Moves the player from horizontal input and keeps the animator flags in step with the player's
 * state. Other scripts steer it through public flags: isEvent, isHide and movie block input, and
 * playerMovie drives scripted walks. The shared GameManager stage decides whether the flashlight
 * state is mirrored (stages 1 to 3) or a match can be lit (stage 4 and up).
 */
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    static CharacterController2D controller2D;

    public float walkSpeed = 120f;
    public bool facingRight = true;

    FlashLightController flash;
    GameManager gameManager;
    private Rigidbody2D rb;
    public Animator anime;
    public float isMoving;
    public SpriteRenderer sprite;

    public bool isEvent;
    public bool isFlash;
    public bool isHide;
    public bool isMatch,hasMatch;
    public bool movie;

    public GameObject flashManager;
    [SerializeField] GameObject matchLight;

    private void Awake()
    {
    }
    void Start()
    {
        
        rb=GetComponent<Rigidbody2D>();
        anime=GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        flash=flashManager.GetComponent<FlashLightController>();
    }

    // Update is called once per frame
    void Update()
    {

        if (gameManager.eventStage < 4&& gameManager.eventStage >= 1)
        {
            if (flash != null && flash.flashOn == true)
            {
                isFlash = true;
            }
            else if (flash != null && flash.flashOn == false)
            {
                isFlash = false;
            }

        }
        else if(gameManager.eventStage >= 4)
        {
            getMatch();
        }

        if (!isEvent&&!anime.GetBool("throw")&&!isHide&&!movie)
        {
            isMoving = Input.GetAxisRaw("Horizontal");
            // GetAxisRaw gives -1, 0 or 1 on keys, so with walkSpeed 120, holding left sets the x
            // velocity to -120. The y velocity is kept for gravity.
            rb.velocity = new Vector2(isMoving * walkSpeed, rb.velocity.y);

            facing();
        }
        else if(!movie)
        {
            // When input is blocked but no scripted walk is running, horizontal motion stops.
            isMoving = 0;
            rb.velocity = new Vector2(isMoving * walkSpeed, rb.velocity.y);
        }
        else
        {
            isMoving = 0;
            // During a scripted walk, the velocity set by playerMovie is left untouched.
            rb.velocity = new Vector2(rb.velocity.x , rb.velocity.y);
        }
        
        if(isMoving == 0)
        {
            anime.SetBool("isWalking" , false);
            anime.SetBool("flashWalk" , false);
            anime.SetBool("getMatchWalk",false);
        }
        else
        {
            // With isFlash set and no match lit, neither branch runs, so the walk flags keep their
            // earlier values.
            if (!isFlash && !isMatch)
            {
                anime.SetBool("isWalking", true);
                anime.SetBool("flashWalk", false);
                anime.SetBool("getMatchWalk", false);
            }
            if (isMatch)
            {
                anime.SetBool("flashWalk", false);
                anime.SetBool("isWalking", false);
                anime.SetBool("getMatchWalk", true);
            }
        }

        if(isHide)
        {
            anime.SetBool("hide" , true);
            
            Vector2 Scale = transform.localScale;
            facingRight = false;
            Scale.x = 1.5f;
            transform.localScale = Scale;
            // While hiding, the player is pinned every frame to a fixed spot and scale.
            rb.transform.position = new Vector2(5659.8f,-26.4f);
        }
        else
        {
            anime.SetBool("hide" , false);
        }
        if(isMatch)
        {
            matchLight.SetActive(true);
        }
        else
        {
            matchLight.SetActive(false);
        }
    }
    void facing()
    {
        Vector2 Scale = transform.localScale;
        if (isMoving > 0)
        {
            facingRight = true;
            Scale.x = 1.5f;
        }
        else if (isMoving < 0)
        {
            facingRight = false;
            Scale.x = -1.5f;
        }
        
        transform.localScale = Scale;
        
    }

    void getMatch()
    {
        // A match can be lit only with hasMatch set, no match already lit and no throw in
        // progress. Setting isMatch here turns the match light on in Update.
        if(Input.GetKeyDown(KeyCode.F)&& !anime.GetBool("throw") && hasMatch  && !isMatch)
        {
            FindObjectOfType<AudioManager>().Play("match");
            anime.SetBool("getMatch",true);
            isMatch = true;
        }
    }

    /// <summary>
    /// Starts a scripted walk. isEvent and movie make Update leave the velocity alone, so the speed
    /// set here persists. A speed of -2 with walkSpeed 120 gives -240 and turns the sprite left.
    /// </summary>
    public void playerMovie(float moveSpeed)
    {
        isEvent = true;
        movie = true;
        isMoving = moveSpeed;
        rb.velocity = new Vector2(isMoving * walkSpeed, rb.velocity.y);

        facing();
    }
}
