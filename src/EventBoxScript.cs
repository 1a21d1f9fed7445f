/*
 * Reacts to the shared event stage by swapping scene objects. Stage 1 replaces the smell event
 * with the conductor and first item. Stage 2 removes the conductor, reveals the later scene, locks
 * doors 3 and 4 and enables two save points.
 */
using UnityEngine;

public class EventBoxScript : MonoBehaviour
{
    [SerializeField] GameObject bloodContductor,fistItem,smellEvent,gameManager,blood;
    [SerializeField] GameObject door3,door4,deadBox,memo,memo2,deadMan,capBox,savePoint0,savePointA;
    GameObject player;

    void Start()
    {
        player=GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        // Checking that the destroyed object is gone makes each stage's changes run only once.
        if(gameManager.GetComponent<GameManager>().eventStage==1&& smellEvent != null)
        {
            Destroy(smellEvent);
            bloodContductor.SetActive(true);
            fistItem.SetActive(true);
        }
        if(gameManager.GetComponent<GameManager>().eventStage==2 && bloodContductor != null)
        {
            Destroy(bloodContductor);
            capBox.SetActive(true);
            blood.SetActive(true);
            door3.GetComponent<GoToDoor>().isRocked = true;
            door4.GetComponent<GoToDoor>().isRocked = true;
            deadMan.SetActive(true);
            memo.SetActive(true);
            memo2.SetActive(true);
            deadBox.SetActive(true);
            savePointA.SetActive(true);
            savePoint0.SetActive(true);
        }

    }
}
