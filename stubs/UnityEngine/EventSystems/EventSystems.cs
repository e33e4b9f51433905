// Stand-in for UnityEngine.EventSystems: the host's "press" sends OnPointerDown.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
