/*
 * Keeps the player's dollar balance and writes it into the Text on this object after every change.
 * Start fills the text first, so the other methods depend on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dollardisplay : MonoBehaviour
{
    [SerializeField] int dollar = 100;
    Text dollartext;

    void Start()
    {
        dollartext = GetComponent<Text>();
        UpdateDisplay();
    }
    void UpdateDisplay()
    {
        dollartext.text = dollar.ToString();
    }

    public void AddDollar(int amount)
    {
        dollar += amount;
        UpdateDisplay();
    }

    public bool HaveEnoughMoney(int amount)
    {
        if (dollar >= amount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void SpendDollar(int spendamt)
    {
        // A spend larger than the balance is ignored without any signal, so the balance and the
        // text stay unchanged.
        if (dollar >= spendamt)
        {
            dollar -= spendamt;
            UpdateDisplay();
        }
    }
}
