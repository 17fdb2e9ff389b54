/*
 * Creates characters by filling a build parameter object, giving it to a builder, and running that
 * builder through one shared builder system. The system stores the new character back on the
 * parameter object. Players are mirrored on the X axis after they are built.
 */
using UnityEngine;

public class CharacterFactory : ICharacterFactory {

	/// <summary>
	/// Created once for each factory with the game manager instance, and reused for every build.
	/// </summary>
	private CharacterBuilderSystem m_BuilderSystem=new CharacterBuilderSystem(GameManager.Instance);

	public CharacterFactory()
	{
	}

	public override ICharacter CreatePlayer(int AttrID,int Level,string AssetName,Vector3 SpawnPostion)
	{
		PlayerBuildParam newPlayerBuildParam=new PlayerBuildParam();
		newPlayerBuildParam.AttrID=AttrID;
		newPlayerBuildParam.level=Level;
		newPlayerBuildParam.spawnPoint=SpawnPostion;
		newPlayerBuildParam.AssetName=AssetName;
		
		PlayerBuilder playerBuilder=new PlayerBuilder();
		playerBuilder.SetBuildParam(newPlayerBuildParam);
		
		m_BuilderSystem.Construct(playerBuilder);

		newPlayerBuildParam.newCharacter.transform.localScale=new Vector3(-1,1,1);
		
		return newPlayerBuildParam.newCharacter;
	}

	public override ICharacter CreateEnemy(int AttrID,float EnemyPower,Vector3 SpawnPostion)
	{
		EnemyBuildParam newEnemyBuildParam=new EnemyBuildParam();
		newEnemyBuildParam.AttrID=AttrID;
		newEnemyBuildParam.enemyPower=EnemyPower;
		newEnemyBuildParam.spawnPoint=SpawnPostion;
		// AttrID must exist in the enemy info table; otherwise the lookup returns null and reading
		// the asset name fails.
		newEnemyBuildParam.AssetName=FactoryManager.GetAttrFactory().GetEnemyInfoAttr(AttrID).GetAssetName();
		
		EnemyBuilder enemyBuilder=new EnemyBuilder();
		enemyBuilder.SetBuildParam(newEnemyBuildParam);
		
		m_BuilderSystem.Construct(enemyBuilder);
		
		return newEnemyBuildParam.newCharacter;
	}
}
