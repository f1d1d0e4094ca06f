// Stand-in for UnityEngine.InputSystem.UI: the UI input module (its namespace is imported; nothing of it is read).
namespace UnityEngine.InputSystem.UI
{
    public class InputSystemUIInputModule : EventSystems.UIBehaviour { }
}
