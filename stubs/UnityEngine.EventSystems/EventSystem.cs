// Stand-in for UnityEngine.EventSystems: the EventSystem's selection and the pointer and select handler interfaces.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject firstSelectedGameObject;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable()
        {
            if (current == null) current = this;
        }

        void OnDisable()
        {
            if (current == this) current = null;
        }

        void Start()
        {
            if (currentSelectedGameObject == null && firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject);
        }

        // Selecting an object sends OnDeselect to the old one and OnSelect to the new one, as Unity does.
        public void SetSelectedGameObject(GameObject selected)
        {
            // Nothing stops a new selection from inside OnSelect or OnDeselect; Unity's
            // EventSystem logs an error and ignores such a call.
            if (selected == currentSelectedGameObject) return;
            GameObject old = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            var data = new BaseEventData(this);
            // As in Unity, only active and enabled handlers hear it.
            if (old != null) foreach (IDeselectHandler h in old.GetComponents<IDeselectHandler>().Where(Live).ToList()) h.OnDeselect(data);
            if (selected != null) foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>().Where(Live).ToList()) h.OnSelect(data);
        }

        static bool Live(IEventSystemHandler h)
        {
            return h is Behaviour b && b.isActiveAndEnabled;
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored: selectedObject reads EventSystem.current, where
        /// Unity reads the event system the data was made with.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject { get { return EventSystem.current?.currentSelectedGameObject; } }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
}
