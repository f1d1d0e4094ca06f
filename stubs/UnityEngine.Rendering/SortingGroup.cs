// Stand-in for UnityEngine.Rendering.SortingGroup: keeps its sorting order.
namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
