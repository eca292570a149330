/*
 * Lets a defender react to attackers in its own lane. At Start it finds the spawner whose y
 * position matches its own. Each frame it sets the animator's IsAttacking flag by whether that
 * spawner currently has any child attackers. fire spawns a bullet at the gun's position.
 */
using UnityEngine;

public class shooters : MonoBehaviour
{
    [SerializeField] GameObject bullet;
    [SerializeField] GameObject gun;

    Spwaner myLaneSpawner;
    Animator animator;

    void Start()
    {
        SetLaneSpawner();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (IsAttackerInLane())
        {
            Debug.Log("Shoot boom");
            animator.SetBool("IsAttacking", true);
        }
        else 
        {
            Debug.Log("Wait");
            animator.SetBool("IsAttacking", false);
        }
    }
    public void SetLaneSpawner()
    {
        Spwaner[] spawners = FindObjectsOfType<Spwaner>();
        foreach (Spwaner sp in spawners)
        {
            // Lanes match only when the y positions are equal within Mathf.Epsilon; if several
            // spawners match, the last one found wins.
            if (Mathf.Abs(sp.transform.position.y - transform.position.y) <= Mathf.Epsilon)
            {
                myLaneSpawner = sp;
            }
        }
    }
    bool IsAttackerInLane()
    {
        if (myLaneSpawner.transform.childCount <= 0)
        {
            return false;
        }
        return true;
    }
    
    public void fire()
    {
        Instantiate(bullet, gun.transform.position, Quaternion.identity);
    }
}
