using UnityEngine;

/// <summary>
/// Flies right each frame; hits only objects carrying both health and Attacker, so defenders are
/// not hit.
/// </summary>
public class projectile : MonoBehaviour
{
    [SerializeField] float speed = 10;
    [SerializeField] int damage = 10;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * speed * Time.deltaTime);
    }
    public int damageDealer()
    {
        return damage;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        health otherhealth = collision.GetComponent<health>();
        Attacker otherattacker = collision.GetComponent<Attacker>();
        if (otherhealth && otherattacker)
        {
            otherhealth.TakeDamage(damage);
            // Destroyed on the first valid hit, so one projectile damages one attacker.
            Destroy(gameObject);           
        }
    }
}
