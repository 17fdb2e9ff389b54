using UnityEngine;

/// <summary>
/// Sits on an active object so FindObjectOfType finds it; Show opens its hidden panel.
/// </summary>
public class PanelGameLimit : MonoBehaviour
{
    public GameObject _panel;

    public void Show()
    {
        _panel.SetActive(true);
    }
}
