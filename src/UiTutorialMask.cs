/*
 * Keeps a mask Image's material updated with the bounds of one chosen UI element. While a
 * RectTransform is set, Update writes its left, right, down and up edges to four integer material
 * properties every frame. The edges are in canvas units measured from the canvas pivot. ResetArea
 * clears the target and writes fixed wide bounds. It changes the material only after Start has
 * fetched it.
 */
using UnityEngine;

public class UiTutorialMask : MonoBehaviour {
    public Canvas _canvas;

    private Material _material;
    private RectTransform _refRect;
    private RectTransform _canvasRect;

    private void Start() {
        _material = GetComponent<UnityEngine.UI.Image>().material;
        _canvasRect = _canvas.GetComponent<RectTransform>();
    }

    private void Update() {
        // Until SetRefArea is called, or after ResetArea, the material keeps whatever values it
        // was last given.
        if (_refRect != null) {
            int[] borderData = GetBorder();
            _material.SetInt("_BorderLeft", borderData[0]);
            _material.SetInt("_BorderRight", borderData[1]);
            _material.SetInt("_BorderDown", borderData[2]);
            _material.SetInt("_BorderUp", borderData[3]);
        }
    }

    public void SetRefArea(GameObject obj) {
        _refRect = obj.GetComponent<RectTransform>();
    }

    public void ResetArea() {
        _refRect = null;
        if (_material != null) {
            _material.SetInt("_BorderLeft", -1600);
            _material.SetInt("_BorderRight", 1600);
            _material.SetInt("_BorderDown", -900);
            _material.SetInt("_BorderUp", 900);
        }
    }
    
    private int[] GetBorder() {
        int[] borderData = new int[4];
        // Uses sizeDelta as the size, which equals the drawn size only when the element's anchors
        // meet at one point. Example: position (100, 50) and size 200×80 give left 0, right 200,
        // down 10, up 90. The int casts truncate toward zero.
        Vector2 rectSize = _refRect.sizeDelta;
        Vector2 rectPos = WorldToUI(_canvasRect, _refRect.transform.position);

        borderData[0] = (int)(rectPos.x - rectSize.x * 0.5f);
        borderData[1] = (int)(rectPos.x + rectSize.x * 0.5f);
        borderData[2] = (int)(rectPos.y - rectSize.y * 0.5f);
        borderData[3] = (int)(rectPos.y + rectSize.y * 0.5f);
        return borderData;
    }
    
    private void OnApplicationQuit() {
        ResetArea();
    }

    private Vector2 WorldToUI(RectTransform canvasRect, Vector3 pos) {
        // The viewport point runs 0 to 1; subtracting the pivot and scaling by the canvas size
        // recenters it. Example: a 1600×900 canvas with pivot (0.5, 0.5) maps viewport (0.75, 0.5)
        // to (400, 0).
        Vector2 normalizedPos = Camera.main.WorldToViewportPoint(pos);
        Vector2 offsetPos = normalizedPos - canvasRect.pivot;
        return new Vector2(offsetPos.x * canvasRect.rect.width, offsetPos.y * canvasRect.rect.height);
    }
}
