/*
 * Stands in for analytics: NewEvent accepts an event name and does nothing with it.
 */
using UnityEngine;

[System.Serializable]
public class AnalyticsInterface : MonoBehaviour
{
    public static void NewEvent(string @string)
    {
    }
}
