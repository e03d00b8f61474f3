// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: plain, only what the game calls.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
