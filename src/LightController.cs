using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Scene light level by event stage: 0 at stage 4, 0.02 at stages 1 to 3 and above 4, 1 below 1.
/// </summary>
public class LightController : MonoBehaviour
{
    public Light2D inten;
    private GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        inten = GetComponent<Light2D>();
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Stage 4 is checked first because it also satisfies the >= 1 branch.
        if (gameManager.eventStage == 4)
        {
            inten.intensity = 0;
        }
        else if (gameManager.eventStage >= 1)
        {
            inten.intensity = 0.02f;
        }
        else if (gameManager.eventStage < 1)
        {
            inten.intensity = 1;
        }

    }
}
