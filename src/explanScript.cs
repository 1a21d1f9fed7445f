using System.Collections;
using UnityEngine;

/// <summary>
/// Removes its own object 6.5 seconds after it starts.
/// </summary>
public class explanScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(delete());
    }

    IEnumerator delete()
    {
        yield return new WaitForSeconds(6.5f);
        Destroy(gameObject);
    }
}
