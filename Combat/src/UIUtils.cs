/*
 * Disabling dims the group to half alpha and lets raycasts pass through.
 */
using UnityEngine;

public static class UIUtils
{
    public static void SetInteractable(this CanvasGroup group, bool enabled)
    {
        group.alpha = enabled ? 1.0f : 0.5f;
        group.blocksRaycasts = enabled;
    }
}
