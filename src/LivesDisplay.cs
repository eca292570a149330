/*
 * Counts the player's lives and shows them in the Text on this object. Lose calls Strike, which
 * removes one life.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LivesDisplay : MonoBehaviour
{
    [SerializeField] float lives = 7f;
    Text livesText;
    void Start()
    {
        livesText = GetComponent<Text>();
        UpdateLivesText();
    }
    void Update()
    {
        // While lives are at or below zero, every frame starts another five-second wait before
        // sceneloader loads build index 1. The label is held at 0 instead of showing a negative
        // count.
        if (lives <= 0)
        {
            StartCoroutine(WaitForTime());
            livesText.text = 0.ToString();
        }
    }

    IEnumerator WaitForTime()
    {
        yield return new WaitForSeconds(5);
        FindObjectOfType<sceneloader>().LoadStartingScene();
    }

    public void Strike()
    {
        lives--;
        UpdateLivesText();
    }

    private void UpdateLivesText()
    {
        livesText.text = lives.ToString();
    }
}
