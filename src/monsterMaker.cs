/*
 * Spawns a monster the first time the player enters this trigger, at one of two fixed world
 * positions chosen by the A or B style, then deactivates itself so it spawns once per activation.
 * In Box style it spawns nothing. Instead, on every frame that the assigned save point reports
 * dead, it reactivates both makers.
 */
using UnityEngine;

public class monsterMaker : MonoBehaviour
{

    [SerializeField]
    private GameObject monster;
    [SerializeField]
    private Style stlye;

    [SerializeField]
    private GameObject makerA;
    [SerializeField]
    private GameObject makerB;
    [SerializeField]
    private GameObject savePoint;

    public bool passed;

    public enum Style
    {
        A,
        B,
        Box,
    }

    Vector2 newPosition;


    
    // Update is called once per frame
    void Update()
    {
        // The null check lets A and B makers leave savePoint empty.
        if(savePoint && savePoint.GetComponent<saveScript>().dead && stlye == Style.Box)
        {
           
            makerA.SetActive(true);
            makerB.SetActive(true);

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Box is excluded here, so newPosition is always set before Instantiate: A gives (5040,
        // -22) and B gives (6122, -22).
        if (collision.CompareTag("Player") && stlye != Style.Box)
        {
            if(stlye == Style.A)
            {
                newPosition = new Vector2(5040f, -22f);
            }
            else if(stlye == Style.B)
            {
                newPosition = new Vector2(6122, -22f);
            }
            Instantiate(monster, newPosition, transform.rotation);
            gameObject.SetActive(false);
        }
    }
}
