/*
 * xUnit tests that play the level through the engine and check scene indices, shown text, animator
 * bools and named objects. The static constructor builds the prefabs once. Every test starts from
 * a fresh load of scene 2, which removes all live objects left by the previous test while the
 * templates survive. Engine state is static, so tests in the assembly run one at a time. Clicks
 * are in screen units, which the camera divides by 100.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameTests() => Game.Setup();

    public GameTests() => Load(2);

    static void Load(int index)
    {
        SceneManager.LoadScene(index);
        Engine.Run(0);
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// Instantiated copies carry a (Clone) suffix.
    /// </summary>
    static GameObject[] Named(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray();
    static string Shown(string name) => Named(name)[0].GetComponent<Text>().text;
    static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    static bool Attacking(GameObject unit) => unit.GetComponent<Animator>().GetBool("IsAttacking");
    static void Click(float x, float y) => Engine.Click(new Vector3(x, y, 0));

    [Fact]
    public void SplashLoadsStartMenuAfterThreeSeconds()
    {
        Load(0);
        // 2.9 s is 145 frames, so the game is still on the splash. Another 0.2 s passes 3 s, and
        // the menu then stays for 5 s.
        Engine.Run(2.9f);
        Assert.Equal(0, Scene);
        Engine.Run(0.2f);
        Assert.Equal(1, Scene);
        Engine.Run(5);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        Load(1);
        Object.FindObjectOfType<sceneloader>().LoadNextScene();
        // LoadNextScene only requests the change; Run(0) applies it.
        Engine.Run(0);
        Assert.Equal(2, Scene);
        Object.FindObjectOfType<sceneloader>().LoadStartingScene();
        Engine.Run(0);
        Assert.Equal(1, Scene);
        Object.FindObjectOfType<sceneloader>().QuitGame();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ChoosingHighlightsTheButtonAndSelects()
    {
        Click(200, 0);
        foreach (DefenderButton button in Object.FindObjectsOfType<DefenderButton>())
        {
            // Only the chosen button stays white; the others show (41, 41, 41).
            Color expected = button.gameObject.name == "Trophy button" ? Color.white : new Color32(41, 41, 41, 255);
            Assert.Equal(expected, button.GetComponent<SpriteRenderer>().color);
        }
        Assert.Equal("100", Shown("Dollars"));
        Click(500, 300);
        Assert.Single(Named("Trophy(Clone)"));
    }

    [Fact]
    public void PlacingSnapsToTheGridAndCharges()
    {
        Click(100, 0);
        // World point (2.4, 1.6) snaps to cell (2, 2), and the 100-dollar cannon takes the whole
        // 100.
        Click(240, 160);
        Assert.Equal(new Vector2(2, 2), (Vector2)Named("Cannon(Clone)")[0].transform.position);
        Assert.Equal("0", Shown("Dollars"));
    }

    [Fact]
    public void NothingIsPlacedOrSpentWithoutSelectionOrDollars()
    {
        Dollardisplay dollars = Object.FindObjectOfType<Dollardisplay>();
        Click(240, 160);
        // The first click has no choice to place. The 150 spend is refused, since 100 still covers
        // 100; then 60 leaves 40, short of the gravestone's 50.
        dollars.SpendDollar(150);
        Assert.True(dollars.HaveEnoughMoney(100));
        dollars.SpendDollar(60);
        Click(300, 0);
        Click(240, 160);
        Assert.Empty(Object.FindObjectsOfType<Defender>());
        Assert.Equal("40", Shown("Dollars"));
    }

    [Fact]
    public void TrophyEarnsDollars()
    {
        Click(200, 0);
        Click(240, 160);
        Engine.Run(0.1f);
        // The 50-dollar trophy leaves 50, and its first idle frame adds 25. Three seconds later
        // the next 25 makes 100.
        Assert.Equal("75", Shown("Dollars"));
        Engine.Run(3);
        Assert.Equal("100", Shown("Dollars"));
    }

    [Fact]
    public void SpawnersSendAttackersLeft()
    {
        Engine.Run(5.1f);
        Assert.All(Object.FindObjectsOfType<Spwaner>(), spawner => Assert.True(spawner.transform.childCount > 0));
        Attacker[] attackers = Object.FindObjectsOfType<Attacker>();
        Engine.Run(0.5f);
        Assert.All(attackers, attacker => Assert.True(attacker.transform.position.x < 9.6f && attacker.gameObject.name is "Fox(Clone)" or "Pirate(Clone)"));
    }

    [Fact]
    public void AttackerStrikesDefenderDownThenWalksOn()
    {
        Click(200, 0);
        Click(300, 100);
        // The trophy is at (3, 1). A fox at x = 3.9 overlaps it because their centres are 0.9
        // apart, less than one box width.
        GameObject fox = Spawn(Game.fox, 3.9f, 1);
        Engine.Run(0.1f);
        Assert.True(Attacking(fox));
        float stoppedAt = fox.transform.position.x;
        Engine.Run(0.9f);
        Assert.Single(Named("Trophy(Clone)"));
        Engine.Run(0.2f);
        Assert.Empty(Named("Trophy(Clone)"));
        Assert.False(Attacking(fox));
        Engine.Run(0.5f);
        Assert.True(fox.transform.position.x < stoppedAt - 0.3f);
    }

    [Fact]
    public void FoxJumpsGraveStonesPirateAttacksThem()
    {
        Click(300, 0);
        Click(300, 100);
        Click(300, 200);
        GameObject fox = Spawn(Game.fox, 3.9f, 1);
        GameObject pirate = Spawn(Game.pirate, 3.9f, 2);
        Engine.Run(0.1f);
        Assert.Contains("Jump trigger", fox.GetComponent<Animator>().triggers);
        Assert.False(Attacking(fox));
        Assert.True(Attacking(pirate));
    }

    [Fact]
    public void CannonFiresOnlyWhileItsLaneHasAttackers()
    {
        Click(100, 0);
        Click(200, 100);
        Engine.Run(0.1f);
        GameObject cannon = Named("Cannon(Clone)")[0];
        Assert.False(Attacking(cannon));
        // The lane-1 spawner is found first, so the fox sits in the cannon's lane at y = 1.
        Spawn(Game.fox, 10, 1).transform.parent = Object.FindObjectsOfType<Spwaner>()[0].transform;
        Engine.Run(0.1f);
        Assert.True(Attacking(cannon));
        Vector2 shot = Named("Bullet(Clone)").Single().transform.position;
        // The gun is 0.5 right of the cannon at x = 2, which puts it at 2.5, the lower bound
        // checked here.
        Assert.True(shot.y == 1 && shot.x > 2.5f && shot.x < 3.5f);
    }

    [Fact]
    public void BulletsPassDefendersAndKillAttackersOnTheSecondHit()
    {
        Click(300, 0);
        Click(300, 100);
        GameObject fox = Spawn(Game.fox, 5, 1);
        GameObject bullet = Spawn(Game.bullet, 2, 1);
        Engine.Run(0.3f);
        // The first bullet passes the gravestone at x = 3 and is gone after hitting the fox, which
        // survives.
        Assert.False((bool)bullet);
        Assert.True((bool)fox);
        Spawn(Game.bullet, fox.transform.position.x, 1);
        Engine.Run(0.02f);
        Assert.False((bool)fox);
        Assert.Single(Named("Explosion(Clone)"));
        Engine.Run(0.1f);
        Assert.Empty(Named("Explosion(Clone)"));
    }

    [Fact]
    public void LoseZoneTakesLivesThenStartMenu()
    {
        Spawn(Game.fox, 1.5f, 1);
        // A fox starting at 1.5 reaches the lose zone within 0.6 s.
        Engine.Run(0.6f);
        Assert.Equal("6", Shown("Lives"));
        for (int i = 0; i < 6; i++)
        {
            Spawn(Game.pirate, 1.5f, 2);
        }
        Engine.Run(0.6f);
        Assert.Equal("0", Shown("Lives"));
        // With no lives left the level lasts 4.8 s more, and the start menu then loads within 0.3
        // s.
        Engine.Run(4.8f);
        Assert.Equal(2, Scene);
        Engine.Run(0.3f);
        Assert.Equal(1, Scene);
    }
}
