/*
 * Moves this object along x at speed per second. When the x read at the start of the frame is at
 * or past endX, it jumps to the background's x minus rebornX.
 */
using UnityEngine;

public class backgroundScrolling : MonoBehaviour
{
    public float rebornX;
    public float endX;
    public float speed;
    public GameObject background;

    void Update()
    {
        Vector2 pos = transform.position;
        Vector2 bgpos = background.transform.position;
        transform.position = new Vector2(pos.x + speed * Time.deltaTime, pos.y);
        
        if (pos.x >= endX)
        {
            transform.position = new Vector2((bgpos.x - rebornX), pos.y);
        }
    }
}
