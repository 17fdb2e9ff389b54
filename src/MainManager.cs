/*
 * Exposes the main scene's views and controllers through the static _manager, which is set in
 * Awake and cleared in OnDisable. The other scripts reach each other through it, so an access
 * before Awake or after OnDisable finds null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour
{
    /// <summary>
    /// メインシーンビューのイインスタンス
    /// </summary>
    public static MainManager _manager { get; private set; }

    public MainView _mainView;

    public MainController _mainController;

    public ShopMoneyController _shopMoneyController;

    public GachaView _gachaView;

    public GachaController _gachaController;

    public ShopItemView _shopItemView;

    public ShopItemController _shopItemController;

    public PowerUpView _powerUpView;

    public PowerUpController _powerUpController;

    public MapView _mapView;

    public MapController _mapController;

    public TeamView _teamView;

    public TeamController _teamController;

    void Awake()
    {
        _manager = this;
    }

    void OnDisable()
    {
        // Cleared so the reference does not outlive this object across a scene reload.
        _manager = null;
    }
}
