// Stand-in for Unity's UI, which no registry serves: the widgets the project calls.
namespace UnityEngine.UI;

public class Text : MonoBehaviour { public string text; }

public class Image : MonoBehaviour { public Sprite sprite; }
