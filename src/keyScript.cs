using UnityEngine;

/// <summary>
/// A key to pick up. Touching it gives the player the key that style names, and the key object goes.
/// </summary>
public class keyScript : MonoBehaviour
{
    public enum Key
    {
        lastKey,
        controllerKey
    }
    public Key style;

    GameManager gameManager;

    void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (style == Key.lastKey)
            {
                gameManager.lastKey = true;
            }
            else
            {
                gameManager.controllerKey = true;
            }
            Destroy(gameObject);
        }
    }
}
