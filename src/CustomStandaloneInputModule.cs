/*
 * Exposes StandaloneInputModule's protected m_PointerData map of pointer IDs to PointerEventData;
 * callers receive the module's live dictionary.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

public class CustomStandaloneInputModule : StandaloneInputModule
{
    public Dictionary<int, PointerEventData> GetPointerData()
    {
        return m_PointerData;
    }
}
