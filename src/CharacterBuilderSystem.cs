/*
 * Runs a character builder through its steps in a fixed order: load the asset, set attributes,
 * then register it. Each built object gets the next ID, starting from one.
 */
using UnityEngine;

public class CharacterBuilderSystem : IGameSystem
{
	int m_GameObjectID = 0;
	public CharacterBuilderSystem(GameManager gameManager) : base(gameManager)
	{

	}

	public void Construct(ICharacterBuilder builder)
	{
		// Pre-increment gives IDs 1, 2, 3 and so on, so no object ever gets ID 0.
		builder.LoadAsset(++m_GameObjectID);
		builder.SetCharcterAttr();
		builder.AddCharacterSystem(m_GameManager);
	}
}
