/*
 * Defines the shared build data and the four builder steps. CharacterBuilderSystem calls the last
 * three in order after SetBuildParam.
 */
using UnityEngine;

public abstract class ICharacterBuildParam
{
	public ICharacter newCharacter;
	public Vector3 spawnPoint;
	public int AttrID;
	public string AssetName;

	public int GetAttrID()
	{
		return AttrID;
	}

	public string GetAssetName()
	{
		return AssetName;
	}
}

public abstract class ICharacterBuilder
{
	public abstract void SetBuildParam(ICharacterBuildParam buildParam);

	public abstract void LoadAsset(int gameObjectID);

	public abstract void SetCharcterAttr();

	public abstract void AddCharacterSystem(GameManager gameManager);
}
