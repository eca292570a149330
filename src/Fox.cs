/*
 * When the fox's trigger touches a gravestone, it fires the animator's jump trigger. When it
 * touches a defender instead, the fox's Attacker makes that defender its target.
 */
using UnityEngine;

public class Fox : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;
        if (other.GetComponent<GraveStone>())
        {
            GetComponent<Animator>().SetTrigger("Jump trigger");
        }
        else if (other.GetComponent<Defender>())
        {
            GetComponent<Attacker>().attack(other);
        }
    }
}
