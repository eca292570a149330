/*
 * Turns a click on this object into a defender placement. The mouse position is converted to world
 * space and rounded to the nearest whole-unit cell. The selected prefab is spawned there only if
 * Dollardisplay reports enough money, and its cost is then deducted. Clicks do nothing until a
 * DefenderButton has chosen a defender.
 */
using UnityEngine;

public class DefenderSpawn : MonoBehaviour
{
    Defender selectedDefender;

    void OnMouseDown()
    {
        AttempttoplacedefenderAt(GetSquareClicked());
    }

    public void SetSelectedDefender(Defender defendertoselect)
    {
        selectedDefender = defendertoselect;
    }

    public void AttempttoplacedefenderAt(Vector2 gridpos)
    {
        if (!selectedDefender) { return; }
        int defendercost = selectedDefender.DollarCost();
        Dollardisplay dollardisplay = FindObjectOfType<Dollardisplay>();
        if (dollardisplay.HaveEnoughMoney(defendercost))
        {
            SpawnDefender(gridpos);
            dollardisplay.SpendDollar(defendercost);
        }
    }

    Vector2 GetSquareClicked()
    {
        Vector2 pixelpos = new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
        Vector2 worldpos = Camera.main.ScreenToWorldPoint(pixelpos);
        return SnapTogrid(worldpos);
    }
    Vector2 SnapTogrid(Vector2 worldpos)
    {
        // Each axis is rounded separately, so a world point of (2.6, -0.4) snaps to the cell (3,
        // 0).
        float newX = Mathf.RoundToInt(worldpos.x);
        float newY = Mathf.RoundToInt(worldpos.y);
        return new Vector2(newX, newY);
    }
    void SpawnDefender(Vector2 position)
    {
        Instantiate(selectedDefender, position, transform.rotation);
    }
}
