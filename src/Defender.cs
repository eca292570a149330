/*
 * Holds a defender's placement cost, which DefenderSpawn reads, and passes dollar gains to the
 * first Dollardisplay found in the scene.
 */
using UnityEngine;

public class Defender : MonoBehaviour
{
    [SerializeField] private int dollarcost = 100;

    public void AddDollar(int amount)
    {
        FindObjectOfType<Dollardisplay>().AddDollar(amount);
    }
    public int DollarCost()
    {
        return dollarcost;
    }
}
