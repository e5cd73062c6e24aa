/*
 * Exposes Application.Quit for callers such as a UI button; the editor ignores it.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
