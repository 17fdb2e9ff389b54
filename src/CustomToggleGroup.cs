/*
 * Keeps CustomToggle children in a list whose indexes follow the order of Add calls; Select and
 * GetActiveIndex both use those indexes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CustomToggleGroup : ToggleGroup
{
    private List<CustomToggle> _toggles = new List<CustomToggle>();

    public void Select(int index)
    {
        _toggles[index].isOn = true;
    }

    public void Add(CustomToggle toggle)
    {
        _toggles.Add(toggle);
        toggle.group = this;
        toggle.transform.SetParent(this.transform);
        // SetParent keeps the world scale by default, so the local scale is reset to one.
        toggle.transform.localScale = new Vector3(1, 1, 1);
    }

    public int GetActiveIndex()
    {
        int active = -1;

        for (int i = 0; i < _toggles.Count; i++)
        {
            if (_toggles[i].isOn)
            {
                // The loop never breaks, so the last toggle that is on wins, and -1 comes back
                // when none is on.
                active = i;
            }
        }

        return active;
    }
}
