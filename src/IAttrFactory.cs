/*
 * Abstract lookup contract implemented by AttrFactory. Character stats and info are found by
 * character ID, with player stats also needing a level, and game-setting records are found by user
 * level. AttrFactory logs a warning and returns null for any missing key.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class IAttrFactory {
	public abstract PlayerAttr GetPlayerAttr(int AttrID,int AttrLevel);
	public abstract PlayerInfoAttr GetPlayerInfoAttr(int AttrID);
	public abstract EnemyAttr GetEnemyAttr(int AttrID);
	public abstract EnemyInfoAttr GetEnemyInfoAttr(int AttrID);
	/// <summary>
	/// Returns the whole level-to-record map for one user level rather than a single record.
	/// </summary>
	public abstract Dictionary<int,BattleMoneyAttr> GetBattleMoneyAttr(int UserLevel);
	public abstract BattleMoneyIncreaseRateAttr GetBattleMoneyIncreaseRateAttr(int UserLevel);
	public abstract BattleCastleAttr GetBattleCastleAttr(int UserLevel);
	public abstract BattleExpRateAttr GetBattleExpRateAttr(int UserLevel);
	public abstract StaminaMaxAttr GetStaminaMaxAttr(int UserLevel);
	public abstract SpecialChargeAttr GetSpecialChargeAttr(int UserLevel);
	public abstract SpecialAttackAttr GetSpecialAttackAttr(int UserLevel);
	public abstract SpecialRangeAttr GetSpecialRangeAttr(int UserLevel);
	public abstract CharacterCreateReduceAttr GetCharacterCreateReduceAttr(int UserLevel);
	public abstract EnemyMoneyRateAttr GetEnemyMoneyRateAttr(int UserLevel);
}
