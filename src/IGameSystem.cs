/*
 * Base for game systems: holds the GameManager passed in, and Initialize and Update do nothing
 * unless overridden.
 */
using DG.Tweening;
using UnityEngine;

public abstract class IGameSystem
{
    protected GameManager m_GameManager;

    public IGameSystem(GameManager gameManager)
    {
        m_GameManager = gameManager;
    }

    public virtual void Initialize()
    {
    }

    public virtual void Update()
    {
    }
}
