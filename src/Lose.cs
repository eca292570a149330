/*
 * Any collider entering this trigger costs the player one life through LivesDisplay.Strike.
 */
using UnityEngine;

public class Lose : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        FindObjectOfType<LivesDisplay>().Strike();
    }
}
