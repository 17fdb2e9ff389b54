/*
 * A unit-spawn button that reads its cost and cooldown from the attribute factories, then moves
 * between three states by swapping a per-frame delegate. NonUsed is for empty slots, Enable waits
 * for enough money, and Disable runs the cooldown after a successful spawn. Initialize must run
 * before CreateButtonUpdate is called each frame. SetEnableGroup gates the whole button whatever
 * its state, and ChangeState reapplies that gate on every transition. When the game manager's
 * CheckBabyBoomers is true, the button skips its cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class CreateButton : MonoBehaviour
{
	GameManager m_GameManager;
	int m_AttrID;
	int m_Level;
	int m_Cost;
	string m_AssetName;
	string m_IconName;
	string m_IconMultiName;
	float m_ColdDownMax;
	float m_ColdDownCurrent;
	/// <summary>
	/// Kept in step with m_Update by ChangeState, which is the only method that sets it.
	/// </summary>
	CreateButtonState m_CreateButtonState;
	/// <summary>
	/// While false, SetEnableCost keeps the button non-interactable even when the player has enough
	/// money.
	/// </summary>
	bool m_IsEnableGroup = false;

	private enum CreateButtonState : int
	{
		NonUsed = 0,
		Enable = 1,
		Disable = 2
	};

	public Button m_Button;
	Image m_CharacterImage;
	public Image m_CharacterIconImage;
	public Text m_CostText;
	public Image m_CostImage;

	AudioSource m_AudioSource;
	public Image m_FillMask;
	public Image m_GroupEnableMask;

	/// <summary>
	/// Stays null until Initialize calls ChangeState, so CreateButtonUpdate must not run before
	/// Initialize.
	/// </summary>
	UnityAction m_Update;

	public Color m_EnableColor;
	public Color m_DisableColor;
	public Color m_EnableCostColor;
	public Color m_DisableCostColor;
	public Color m_TextEnableColor;
	public Color m_TextDisableColor;

	/// <summary>
	/// An attrID of zero or less marks an empty slot: the icon is hidden and the button stays
	/// non-interactable. Each call adds another click listener.
	/// </summary>
	public void Initialize(GameManager gameManager, int attrID, int levelID, float cdReduce)
	{
		m_Button = GetComponent<Button>();
		m_CharacterImage = GetComponent<Image>();
		m_CostText = GetComponentInChildren<Text>();
		m_AudioSource = GetComponent<AudioSource>();

		m_GameManager = gameManager;

		if (attrID > 0)
		{
			var characterInfo = FactoryManager.GetAttrFactory().GetPlayerInfoAttr(attrID);
			var character = FactoryManager.GetAttrFactory().GetPlayerAttr(attrID, levelID);
			m_AttrID = attrID;
			m_Level = levelID;
			m_Cost = (int)characterInfo.GetCost();
			// For example, a production cooldown of 5 with cdReduce 2 gives 3. A larger reduction
			// is clamped to MIN_COOL_DOWN.
			m_ColdDownMax = Mathf.Max(character.GetProductColdDown() - cdReduce, DefineGame.MIN_COOL_DOWN);
			m_AssetName = characterInfo.GetAssetName();
			m_IconName = characterInfo.GetSpriteName();
			m_IconMultiName = characterInfo.GetSpriteParentName();

			m_FillMask.fillAmount = 0;

			m_CharacterIconImage.sprite = FactoryManager.GetAssetFactory().LoadSprite(m_IconName, m_IconMultiName);
			m_CostText.text = m_Cost.ToString();

			ChangeState(CreateButtonState.Enable);
		}
		else
		{
			m_CharacterIconImage.gameObject.SetActive(false);
			m_Button.interactable = false;
			ChangeState(CreateButtonState.NonUsed);
		}

		m_Button.onClick.AddListener(CreateClick);
	}

	public void SetEnableGroup(bool isEnable)
	{
		if (isEnable)
		{
			// The button is clickable when Enabled, or on any used slot while CheckBabyBoomers is
			// true, which ignores the cooldown.
			var checkEnbaleState = m_CreateButtonState == CreateButtonState.Enable || (m_GameManager.CheckBabyBoomers() && m_CreateButtonState != CreateButtonState.NonUsed);
			m_GroupEnableMask.gameObject.SetActive(true);
			// The fill mask shows only during cooldown, and stays hidden while CheckBabyBoomers is
			// true.
			m_FillMask.gameObject.SetActive(m_CreateButtonState != CreateButtonState.Enable && !m_GameManager.CheckBabyBoomers());
			m_Button.interactable = checkEnbaleState;
		}
		else
		{
			// A disabled group shows the mask and blocks clicks in every state.
			m_GroupEnableMask.gameObject.SetActive(true);
			m_FillMask.gameObject.SetActive(false);
			m_Button.interactable = false;
		}

		m_IsEnableGroup = isEnable;
	}

	public void CreateButtonUpdate()
	{
		m_Update();
	}

	void NonUsedUpdate()
	{
		
	}

	void EnabledUpdate()
	{
		SetEnableCost();
	}

	void DisabledUpdate()
	{
		// The fill runs from 1 down to 0. For example, with a max of 4, one second in gives 3 / 4
		// = 0.75.
		m_ColdDownCurrent -= Time.deltaTime;
		m_FillMask.fillAmount = m_ColdDownCurrent / m_ColdDownMax;

		// A true CheckBabyBoomers ends the cooldown at once, and the sound plays on every return
		// to Enable.
		if (m_ColdDownCurrent <= 0 || m_GameManager.CheckBabyBoomers())
		{
			ChangeState(CreateButtonState.Enable);
			m_AudioSource.Play();
		}
	}

	void ChangeState(CreateButtonState createButtonState)
	{
		m_CreateButtonState = createButtonState;

		switch (createButtonState)
		{
			case CreateButtonState.NonUsed:
				m_Update = NonUsedUpdate;
				m_CostText.gameObject.SetActive(false);
				m_CostImage.gameObject.SetActive(false);
				break;
			case CreateButtonState.Enable:
				m_Update = EnabledUpdate;
				break;
			case CreateButtonState.Disable:
				m_Update = DisabledUpdate;
				// Every successful spawn restarts the cooldown at its full length.
				m_ColdDownCurrent = m_ColdDownMax;
				break;
		}

		// Reapplies the group gate so that interactable and the masks match the new state.
		SetEnableGroup(m_IsEnableGroup);
	}

	void CreateClick()
	{
		CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.CharacterCost);

		// Only a true result starts the cooldown. On false the button stays Enabled.
		if (m_GameManager.CreatePlayer(m_AttrID, m_Level, m_AssetName, m_Cost))
		{
			ChangeState(CreateButtonState.Disable);
		}

		// The Enabled update recomputes this mask on the next frame through SetEnableCost.
		m_GroupEnableMask.gameObject.SetActive(true);
	}

	private enum ButtonSorting
	{
		DisableButton = 1,
		DisableText = 2,
		EnableButton = 3,
		EnableText = 4
	};

	/// <summary>
	/// Applies the money gate at once instead of waiting for the first Enabled update.
	/// </summary>
	public void SetButtonWhenStart()
	{
		SetEnableCost();
	}

	void SetEnableCost()
	{
		// Empty slots keep the disabled look that Initialize gave them.
		if (m_CreateButtonState == CreateButtonState.NonUsed)
			return;

		// For example, a cost of 100 with 99 money shows the mask and blocks clicks, even if the
		// group is enabled.
		var isEnable = m_GameManager.GetMoneyCurrent() >= m_Cost && m_IsEnableGroup;
		m_GroupEnableMask.gameObject.SetActive(!isEnable);
		m_Button.interactable = isEnable;
	}

	/// <summary>
	/// Picks each of the three colour pairs by the same flag and tints the background, icon, cost
	/// text and cost image.
	/// </summary>
	void SetButtonColor(bool isEnable)
	{
		var color = isEnable ? m_EnableColor : m_DisableColor;
		var costColor = isEnable ? m_EnableCostColor : m_DisableCostColor;
		var textColor = isEnable ? m_TextEnableColor : m_TextDisableColor;

		m_CharacterImage.color = color;
		m_CharacterIconImage.color = color;
		m_CostText.color = textColor;
		m_CostImage.color = costColor;
	}
}
