/*
 * A controller that uses the base page-snapping behaviour as it is.
 */
using UnityEngine;

public class HorizontalScrollControllerType1 : HorizontalScrollController{
}
