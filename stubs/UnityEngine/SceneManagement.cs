// Stand-in for Unity's scene manager, not the engine: scenes are built by Engine.scenes.
namespace UnityEngine.SceneManagement;

public record struct Scene(int buildIndex);

public static class SceneManager
{
    public static Scene GetActiveScene() => new(Engine.sceneIndex);

    public static void LoadScene(int index)
    {
        if (index < Engine.scenes.Count) { Engine.nextScene = index; }
        else { Debug.Log("Scene " + index + " is not in the build settings"); }
    }
}
