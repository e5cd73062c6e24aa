/*
 * After each scene load, creates an EventSystem with standalone and touch input modules if the
 * scene has none, so the UI still gets input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventSystemChecker : MonoBehaviour {

    void OnLevelWasLoaded()
    {
        if (!FindObjectOfType<EventSystem>())
        {
            GameObject eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            eventSystem.AddComponent<StandaloneInputModule>().forceModuleActive = true;
            eventSystem.AddComponent<TouchInputModule>();
        }
	}
}
