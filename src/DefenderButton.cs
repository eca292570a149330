/*
 * A click dims every defender button to dark grey, then turns this one white, so only the clicked
 * button looks selected. It also gives this button's prefab to DefenderSpawn as the defender to
 * place.
 */
using UnityEngine;

public class DefenderButton : MonoBehaviour
{
    [SerializeField] Defender defenderprefab;

    private void OnMouseDown()
    {
        DefenderButton[] defenderbuttonlist= FindObjectsOfType<DefenderButton>();
        foreach (DefenderButton defenderbutton in defenderbuttonlist)
        {
            defenderbutton.GetComponent<SpriteRenderer>().color = new Color32(41, 41, 41, 255);
        }
        GetComponent<SpriteRenderer>().color = Color.white;
        FindObjectOfType<DefenderSpawn>().SetSelectedDefender(defenderprefab);
    }
}
