/*
 * Base for battle UI panels: Initialze stores the GameManager and uses the component's own
 * GameObject as the root, which Show, Hide and IsVisible toggle or read; UIUpdate is an empty hook
 * for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

public class IGameUISystem : MonoBehaviour    
{
    protected GameManager m_GameManager;
    protected GameObject m_RootUI;

    public bool IsVisible()
    {
        return m_RootUI.activeSelf;
    }
    public virtual void Show()
    {
        m_RootUI.SetActive(true);
    }

    public virtual void Hide()
    {
        m_RootUI.SetActive(false);
    }

    public virtual void Initialze(GameManager gameManager)
    {
        m_GameManager = gameManager;
        m_RootUI = gameObject;
    }

    public virtual void UIUpdate()
    {

    }
}
