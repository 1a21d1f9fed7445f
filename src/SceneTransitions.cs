/*
 * A component that exposes only an Animator field to the inspector; it has no methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneTransitions : MonoBehaviour
{
    public Animator transitionAnime;
}
