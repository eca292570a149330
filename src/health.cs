using UnityEngine;

/// <summary>
/// Removes the object at zero or below; 20 health takes two 10-damage hits.
/// </summary>
public class health : MonoBehaviour
{
    [SerializeField] int piratehealth = 20;
    [SerializeField] GameObject particleVfx;

    projectile projectile;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        this.projectile = FindObjectOfType<projectile>();
    }

    //pirate take damge for collison
    public void TakeDamage(int damage)
    {
        piratehealth -=damage;
        if (piratehealth <= 0)
        {
            deathtriggervfx();
            Destroy(gameObject);
        }
    }

    void deathtriggervfx()
    {
        if (!particleVfx) {return;}
        GameObject vfx = Instantiate(particleVfx, transform.position, Quaternion.identity);
        // The effect is removed after 0.1 seconds regardless of its own length.
        Destroy(vfx, 0.1f);
    }
}
