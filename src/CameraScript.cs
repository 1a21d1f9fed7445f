/*
 * Sizes the main orthographic camera at Awake so the whole background sprite fits the screen, and
 * pressing Q logs the size.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public SpriteRenderer bg;

    private void Awake()
    {
        float screenratio = (float)Screen.width / (float)Screen.height;

        float targetratio = bg.bounds.size.x / bg.bounds.size.y;

        if(screenratio >= targetratio)
        {
            Camera.main.orthographicSize = bg.bounds.size.y / 2;
        }
        else
        {
            // Narrower screens are scaled by the ratio. A 16:9 background on a 4:3 screen gives
            // 1.78/1.33, about 1.33, which shows the full background width.
            float diffrent = targetratio / screenratio;
            Camera.main.orthographicSize = bg.bounds.size.y / 2 * diffrent;
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Log(Camera.main.orthographicSize);
        }
    }
}
