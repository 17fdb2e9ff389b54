/*
 * A controller that uses the base page-snapping behaviour as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HorizontalScrollControllerType2 : HorizontalScrollController
{
}
