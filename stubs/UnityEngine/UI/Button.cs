// Stands in for the Unity engine: UI Button (its click event; clicks come from Invoke).
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        private ButtonClickedEvent clickedEvent = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => clickedEvent;
            set => clickedEvent = value;
        }
    }
}
