/*
 * When this trigger touches a defender, the pirate's Attacker targets it; any other contact is
 * ignored.
 */
using UnityEngine;

public class pirate : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;
        if (other.GetComponent<Defender>())
        {
            GetComponent<Attacker>().attack(other);
        }
    }
}
