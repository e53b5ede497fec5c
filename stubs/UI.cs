// Stand-in for Unity's UI: the field and the button that the game's scripts use.
namespace UnityEngine.UI
{
    public class InputField : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
