/*
 * Builds an enemy in steps that share one EnemyBuildParam. First it spawns the enemy and its
 * shadow at the spawn point, then it applies attributes scaled by the wave's power, then it
 * registers the enemy with the game manager. SetBuildParam must come first, and LoadAsset must run
 * before SetCharcterAttr, because LoadAsset fills newCharacter.
 */
using UnityEngine;

public class EnemyBuildParam : ICharacterBuildParam
{
	public float enemyPower;
}

public class EnemyBuilder : ICharacterBuilder
{
	EnemyBuildParam m_BuildParam;

	public override void LoadAsset(int gameObjectID)
	{
		var factory = FactoryManager.GetAssetFactory();
		var enemyObject = factory.LoadEnemy(m_BuildParam.AssetName);
		var shadowObject = factory.LoadShadow();

		enemyObject.transform.localPosition = m_BuildParam.spawnPoint;

		enemyObject.name = string.Format("Enemy[{0}]", gameObjectID);
		shadowObject.name = string.Format("EnemyShadow[{0}]", gameObjectID);

		m_BuildParam.newCharacter = enemyObject.GetComponent<Enemy>();
		m_BuildParam.newCharacter.SetShadow(shadowObject);
	}

	public override void SetBuildParam(ICharacterBuildParam buildParam)
	{
		// Passing any other parameter type throws InvalidCastException here.
		m_BuildParam = (EnemyBuildParam)buildParam;
	}

	public override void SetCharcterAttr()
	{
		var factory = FactoryManager.GetAttrFactory();
		var attrID = m_BuildParam.GetAttrID();
		var enemyAttr = factory.GetEnemyAttr(attrID);
		var enemyInfoAttr = factory.GetEnemyInfoAttr(attrID);

		// The power is set on the attribute object before the enemy receives it and runs
		// Initialize.
		enemyAttr.SetEnemyPower(m_BuildParam.enemyPower);

		((Enemy)m_BuildParam.newCharacter).SetEnemyAttr(enemyAttr, enemyInfoAttr);
		m_BuildParam.newCharacter.Initialize();
	}

	public override void AddCharacterSystem(GameManager gameManager)
	{
		gameManager.AddEnemy(m_BuildParam.newCharacter);
	}
}
