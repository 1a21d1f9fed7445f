/*
 * Removes a thrown match as soon as it touches any solid collider. In a trigger tagged "boss" or
 * "conductor" it is removed 0.2 s later, and other triggers leave it alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class matchFly : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
            Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("boss") || collision.CompareTag("conductor"))
        {
            StartCoroutine(delete());
        }

    }

    IEnumerator delete()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);

    }

}
