/*
 * Shorthands that add a listener to a Button's click event or a Toggle's value-changed event.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public static class UIExtension
{
    public static void AddListener(this Button button, UnityAction action)
    {
        button.onClick.AddListener(action);
    }

    public static void AddListener(this Toggle toggle, UnityAction<bool> action)
    {
        toggle.onValueChanged.AddListener(action);
    }
}
