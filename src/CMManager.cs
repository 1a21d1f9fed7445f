/*
 * Shakes the Cinemachine camera while shake or bigshake is set, by detaching it from the player
 * and jittering its position each frame. Follow is reattached to the player once both flags are
 * cleared.
 */
using Cinemachine;
using UnityEngine;

public class CMManager : MonoBehaviour
{
    private CinemachineVirtualCamera vcamera;
    private GameObject player;
    public Animator anime;

    public float power;
    public bool shake;
    public bool bigshake;
    void Awake()
    {
        vcamera = GetComponent<CinemachineVirtualCamera>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if(shake)
        {
            camShake();
        }
        else if(bigshake)
        { 
            camBigShake();
        }

        else if(!shake && !bigshake)
        {
            vcamera.Follow = player.transform;
        }
    }

    public void camShake()
    {
        // Offsets are added to the current position rather than a stored origin, so the camera
        // wanders from frame to frame. With power 2, each axis moves up to 2 units per frame.
        Vector3 originalPos = transform.position;

        vcamera.Follow = null;

        float x = originalPos.x + Random.Range(-1f,1f)* power;
        float y = originalPos.y + Random.Range(-1f,1f)* power;
        transform.position = new Vector3(x , y ,transform.position.z );
        
    }

    public void camBigShake()
    {
        Vector3 originalPos = transform.position;

        vcamera.Follow = null;

        // The big shake widens only x to seven times the range, so with power 2 it moves up to 14
        // units per frame.
        float x = originalPos.x + Random.Range(-7f,7f)* power;
        float y = originalPos.y + Random.Range(-1f,1f)* power;
        transform.position = new Vector3(x , y ,transform.position.z );
        
    }
}
