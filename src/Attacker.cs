/*
 * Moves this attacker left every frame at currentSpeed and keeps at most one target. attack sets
 * the animator's IsAttacking flag and stores the target. Once that target is destroyed or unset,
 * the next Update clears the flag, so the attack animation stops on its own.
 */
using UnityEngine;

public class Attacker : MonoBehaviour
{
    [SerializeField][Range(0f, 5f)] float currentSpeed = 1f;
    
    GameObject currentTarget;

    void Update()
    {
        transform.Translate(Vector2.left * currentSpeed * Time.deltaTime);

        UpdateAnimationState();
    }

    private void UpdateAnimationState()
    {
        if (!currentTarget)
        {
            GetComponent<Animator>().SetBool("IsAttacking", false);
        }
    }

    public void SetMovementSpeed(float speed)
    {
        currentSpeed = speed;
    }

    public void attack(GameObject target)
    {
        GetComponent<Animator>().SetBool("IsAttacking", true);
        currentTarget = target;
    }
    public void StrikeCurrentTarget(int damage)
    {
        // With no live target the strike does nothing, and it deals damage only if the target
        // carries a health component.
        if (!currentTarget) { return; }
        health health = currentTarget.GetComponent<health>();
        if (health)
        {
            health.TakeDamage(damage);
        }
    }
}
