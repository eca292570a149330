// Stand-in for Unity's UI text, not the engine.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
