/*
 * Shifts the child RectTransforms of a button by a fixed offset while the pointer is both over it
 * and held down on it, and restores them otherwise. Start records each rect's anchored position in
 * a list that shares indexes with _rect. Pointer events, or every frame when _isUpdate is set,
 * call CheckState.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RectTransformOffset : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	public bool _isUpdate;

	public Vector2 _offset = new Vector2(5, -6);

	private Button _button;
	private RectTransform[] _rect;
	private bool _isStay;
	private bool _isPress;
	private List<Vector2> _origin = new List<Vector2>();

	public void OnPointerDown(PointerEventData eventData)
	{
		_isPress = true;
		CheckState();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		_isPress = false;
		CheckState();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		_isStay = true;
		CheckState();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		_isStay = false;
		CheckState();
	}

	void Start()
	{
		//RectTransform強制自己要排在自己前面 (Render排序關係)
		_rect = this.GetComponentsInChildrenBFS<RectTransform>();
		_button = GetComponent<Button>();
		foreach (var item in _rect)
		{
			// _origin[i] holds the starting position of _rect[i]; CheckState depends on the two
			// staying in the same order.
			_origin.Add(item.anchoredPosition);
		}
	}

	void Update ()
	{
		// Polling catches changes that raise no pointer event, such as the button's interactable
		// flag changing.
		if (_isUpdate)
            CheckState();
	}

	void CheckState()
	{
		if (_button == null)
			return;

		// A child at origin (10, 20) with the default offset (5, -6) moves to (15, 14); loops
		// start at 1, so the element at index 0 never moves.
		if (_isStay && _isPress && _button.interactable)
		{
			//自己以下都執行
			for (int i = 1; i < _rect.Length; i++)
			{
				_rect[i].anchoredPosition = _origin[i] + _offset;
			}
		}
		else
		{
			for (int i = 1; i < _rect.Length; i++)
			{
				_rect[i].anchoredPosition = _origin[i];
			}
		}
	}
}
