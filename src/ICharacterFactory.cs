/*
 * Abstract contract for spawning a player or enemy character at a given position.
 */
using UnityEngine;

public abstract class ICharacterFactory {
	public abstract ICharacter CreatePlayer(int AttrID,int Level,string AssetName,Vector3 SpawnPostion);
	
	public abstract ICharacter CreateEnemy(int AttrID,float EnemyPower,Vector3 SpawnPostion);
}
