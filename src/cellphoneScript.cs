/*
 * Handles a phone in two stages. When a boss-tagged object enters while flash still exists, the
 * phone sound plays and flash is destroyed. After that, the player's entry shows a broken-phone
 * message, freezes the player through isEvent and shows nextBtn. Pressing Space clears the
 * message, returns control and sets readed, so the message never comes back.
 */
using UnityEngine;
using TMPro;

public class cellphoneScript : MonoBehaviour
{
    [SerializeField] GameObject flash;

    [SerializeField] GameObject Player;

    [SerializeField] GameObject nextBtn;

    CharacterController2D player;

    public TextMeshProUGUI Text;

    bool isIn;

    bool readed;


    // Start is called before the first frame update
    void Start()
    {
        player = Player.GetComponent<CharacterController2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("boss")&&flash)
        {
            FindObjectOfType<AudioManager>().Play("phone");
            Destroy(flash);
        }

        // !flash uses Unity's destroyed-object check, so this branch stays closed until the boss
        // has passed through.
        if ((other.CompareTag("Player")&&(readed==false)&&!flash))
        {
            Text.text = "携帯が壊れている。";
            player.isEvent = true;
            isIn = true;
            nextBtn.SetActive(true);
        }
    }

    private void Update()
    {
        // isIn is cleared only on exit, so further Space presses inside just repeat the reset.
        if(Input.GetKeyDown(KeyCode.Space)&& isIn)
        {
            Text.text = "";
            readed = true;
            player.isEvent = false;
            nextBtn.SetActive(false);

        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
             {
            isIn = false;
        }
    }
}
