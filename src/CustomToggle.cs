/*
 * Extends Unity's UI Toggle with a public Text field named _label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomToggle : Toggle
{
    public Text _label;
}
