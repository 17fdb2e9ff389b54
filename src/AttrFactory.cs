/*
 * Loads character tables and game-setting tables through the asset factory when the object is
 * built, then serves them as lookups keyed by ID. Player and enemy data each come as an info table
 * plus a stats table. Player stats are nested by character ID and then level, and battle money is
 * nested by user level and then level; every other setting table maps one user level to one
 * record. Each lookup logs a warning and returns null when a key is missing. ResetLanguageData
 * reloads only the player and enemy tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AttrFactory : IAttrFactory
{
	/// <summary>
	/// Every Init method loads through this, so the constructor assigns it before calling any of
	/// them.
	/// </summary>
	private IAssetFactory assetFactory;

	/// <summary>
	/// Character ID to a map of level to stats record, filled by AddPlayerAttr.
	/// </summary>
	private Dictionary<int,Dictionary<int,PlayerBaseAttr>> m_PlayerAttrDB;
	/// <summary>
	/// Character ID to info record; its keys are what GetAllPlayerAttrID returns, and the second
	/// pass of InitPlayerAttr writes pre-evolution links into these records.
	/// </summary>
	private Dictionary<int,PlayerBaseInfoAttr> m_PlayerInfoAttrDB;
	/// <summary>
	/// Only enemies whose ID also appears in the stats list get an entry, so this can hold fewer
	/// keys than m_EnemyInfoAttrDB.
	/// </summary>
	private Dictionary<int,EnemyBaseAttr> m_EnemyAttrDB;
	private Dictionary<int,EnemyBaseInfoAttr> m_EnemyInfoAttrDB;

	/// <summary>
	/// User level to a map of level to money record; for example rows (user 1, level 1) and (user
	/// 1, level 2) give [1] = {1, 2}.
	/// </summary>
	private Dictionary<int,Dictionary<int,BattleMoneyAttr>> m_BattleMoneyAttrDB;
	private Dictionary<int, BattleMoneyIncreaseRateAttr> m_BattleMoneyIncreaseRateAttrDB;
	private Dictionary<int, BattleCastleAttr> m_BattleCastleAttrDB;
	private Dictionary<int, BattleExpRateAttr> m_BattleExpRateAttrDB;
	private Dictionary<int, StaminaMaxAttr> m_StaminaMaxAttrDB;
	private Dictionary<int, SpecialChargeAttr> m_SpecialChargeAttrDB;
	private Dictionary<int, SpecialAttackAttr> m_SpecialAttackAttrDB;
	private Dictionary<int, SpecialRangeAttr> m_SpecialRangeAttrDB;
	private Dictionary<int, CharacterCreateReduceAttr> m_CharacterCreateReduceAttrDB;
	private Dictionary<int, EnemyMoneyRateAttr> m_EnemyMoneyRateAttrDB;

	public AttrFactory()
	{
		// Must come first because every Init call below reads assetFactory; the tables do not
		// depend on each other, so their order is free.
		assetFactory = FactoryManager.GetAssetFactory();

		InitPlayerAttr();
		InitEnemyAttr();
		InitBattleMoneyAttr();
		InitBattleMoneyIncreaseRateAttr();
		InitBattleCastleAttr();
		InitBattleExpRateAttr();
		InitSpecialChargeAttr();
		InitSpecialAttackAttr();
		InitSpecialRangeAttr();
		InitCharacterCreateReduceAttr();
		InitEnemyMoneyRateAttr();
		InitStaminaMaxAttr();
	}

	/// <summary>
	/// Replaces the player and enemy dictionaries with freshly loaded ones; the game-setting tables
	/// keep what the constructor loaded.
	/// </summary>
	public void ResetLanguageData()
	{
		InitPlayerAttr();
		InitEnemyAttr();
	}

	/// <summary>
	/// Rebuilds both player dictionaries from scratch. The info list comes from the "BaseCharacter"
	/// asset, and each character's stats come from a separate asset named by its ID padded to three
	/// digits, so ID 7 loads "BaseCharacter_007". A null info list leaves both tables empty.
	/// </summary>
	private void InitPlayerAttr()
	{
		m_PlayerAttrDB = new Dictionary<int, Dictionary<int,PlayerBaseAttr>> ();
		m_PlayerInfoAttrDB = new Dictionary<int, PlayerBaseInfoAttr> ();

		List<PlayerBaseInfoAttr> playerInfoAttrList = assetFactory.LoadPlayerInfo ("BaseCharacter");
		if (playerInfoAttrList != null) 
		{
			for (int i = 0; i < playerInfoAttrList.Count; ++i) {
				// Dictionary.Add throws ArgumentException on a repeated character ID, which stops
				// the load.
				m_PlayerInfoAttrDB.Add (playerInfoAttrList [i].GetCharacterID (), playerInfoAttrList [i]);

				List<PlayerBaseAttr> playerAttrList = assetFactory.LoadPlayerAttr ("BaseCharacter_" + playerInfoAttrList [i].GetCharacterID ().ToString ("000"));
				// A character with no stats asset keeps its info entry but has no stats, so
				// GetPlayerAttr returns null for it.
				if (playerAttrList != null) 
				{
					for (int j = 0; j < playerAttrList.Count; ++j) 
					{
						AddPlayerAttr (playerAttrList [j].GetCharacterID (), playerAttrList [j]);
					}
				}
			}

			// This runs as a second pass because an evolution target may come later in the list
			// than the character that evolves into it. If character 1 lists evolution ID 2, record
			// 2 gets pre-evolution ID 1. A value of -1 means no link; any other value must be a
			// loaded character ID, or the indexer throws KeyNotFoundException.
			for (int i = 0; i < playerInfoAttrList.Count; ++i) {
				int nCharacterID = playerInfoAttrList [i].GetCharacterID ();
				int nEvolutionID = playerInfoAttrList [i].GetChararcterEvolutionID ();
				if (nEvolutionID != -1) 
				{
					m_PlayerInfoAttrDB [nEvolutionID].SetChararcterPreEvolutionID(nCharacterID);
				}
			}
		}
	}

	/// <summary>
	/// Groups stats by character ID, then by the level each record reports. The caller passes the
	/// record's own character ID, so the key checked and the key inserted match. The new inner
	/// dictionary is used only when the character has no entry yet. A repeated level for one
	/// character makes Add throw.
	/// </summary>
	private void AddPlayerAttr(int AttrID,PlayerBaseAttr playerBaseAttr)
	{
		Dictionary<int,PlayerBaseAttr> playerBaseAttrDic = new Dictionary<int, PlayerBaseAttr> ();
		if (m_PlayerAttrDB.ContainsKey (AttrID)) 
		{
			m_PlayerAttrDB [AttrID].Add (playerBaseAttr.GetChararcterLevel(), playerBaseAttr);
		} 
		else 
		{
			playerBaseAttrDic.Add (playerBaseAttr.GetChararcterLevel(), playerBaseAttr);
			m_PlayerAttrDB.Add (playerBaseAttr.GetCharacterID (), playerBaseAttrDic);
		}
	}

	/// <summary>
	/// Both lists come from the "BaseCharacter" asset through separate loaders. Each info record is
	/// stored and paired with the first stats record that has the same character ID.
	/// </summary>
	private void InitEnemyAttr()
	{
		m_EnemyAttrDB = new Dictionary<int, EnemyBaseAttr> ();
		m_EnemyInfoAttrDB = new Dictionary<int, EnemyBaseInfoAttr> ();

		List<EnemyBaseInfoAttr> enemyInfoAttrList = assetFactory.LoadEnemyInfo ("BaseCharacter");
		List<EnemyBaseAttr> enemyAttrList = assetFactory.LoadEnemyAttr ("BaseCharacter");
		if (enemyInfoAttrList != null) {
			for (int i = 0; i < enemyInfoAttrList.Count; ++i) {
				m_EnemyInfoAttrDB.Add (enemyInfoAttrList [i].GetCharacterID (), enemyInfoAttrList [i]);
				// This is a linear search for each info record, so the work grows with the square
				// of the enemy count; if two stats records share an ID, only the first is kept.
				EnemyBaseAttr enemyAttr = enemyAttrList.Where (x => x.GetCharacterID () == enemyInfoAttrList [i].GetCharacterID ()).FirstOrDefault ();
				if (enemyAttr != null) {
					m_EnemyAttrDB.Add (enemyAttr.GetCharacterID (), enemyAttr);
				}
			}
		}
	}

	/// <summary>
	/// Returns this same instance typed as the concrete class, so callers can reach members
	/// IAttrFactory does not declare, such as GetAllPlayerAttrID.
	/// </summary>
	public AttrFactory GetAttrFactory ()
	{
		return this;
	}

	/// <summary>
	/// Takes its keys from the info table, not the stats table, so an ID listed here may still have
	/// no stats; order follows dictionary enumeration.
	/// </summary>
	public List<int> GetAllPlayerAttrID()
	{
		return m_PlayerInfoAttrDB.Select( x => x.Key).ToList();
	}

	/// <summary>
	/// Both the character ID and the level must be present, and either miss logs a warning and
	/// yields null. On a hit the stored record is wrapped in a new PlayerAttr through
	/// SetPlayerAttr, one object per call.
	/// </summary>
	public override PlayerAttr GetPlayerAttr(int AttrID,int AttrLevel)
	{
		if (m_PlayerAttrDB.ContainsKey (AttrID) == false) {
			Debug.LogWarning ("GetPlayerAttr:AttrID[" + AttrID + "] is not exist!");
			return null;
		}

		if (m_PlayerAttrDB [AttrID].ContainsKey (AttrLevel) == false) {
			Debug.LogWarning ("GetPlayerAttr:AttrID[" + AttrID + "],AttrLevel[" + AttrLevel + "] is not exist!");
			return null;
		}

		PlayerAttr playerAttr = new PlayerAttr();
		playerAttr.SetPlayerAttr (m_PlayerAttrDB [AttrID][AttrLevel]);
		return playerAttr;
	}

	/// <summary>
	/// Follows the same pattern with one key: each call builds a fresh PlayerInfoAttr around the
	/// stored info record.
	/// </summary>
	public override PlayerInfoAttr GetPlayerInfoAttr(int AttrID)
	{
		if (m_PlayerInfoAttrDB.ContainsKey (AttrID) == false) {
			Debug.LogWarning ("GetPlayerAttr:AttrID[" + AttrID + "] is not exist!");
			return null;
		}

		PlayerInfoAttr playerInfoAttr = new PlayerInfoAttr();
		playerInfoAttr.SetPlayerAttr (m_PlayerInfoAttrDB [AttrID]);
		return playerInfoAttr;
	}

	/// <summary>
	/// GetEnemyAttr can still return null for any of these IDs that had no matching stats record.
	/// </summary>
	public List<int> GetAllEnemyAttrID()
	{
		return m_EnemyInfoAttrDB.Select( x => x.Key).ToList();
	}

	/// <summary>
	/// Builds a new EnemyAttr from the stored record on each call.
	/// </summary>
	public override EnemyAttr GetEnemyAttr(int AttrID)
	{
		if (m_EnemyAttrDB.ContainsKey (AttrID) == false) {
			Debug.LogWarning ("GetEnemyAttr:AttrID[" + AttrID + "] is not exist!");
			return null;
		}

		EnemyAttr enemyAttr = new EnemyAttr();
		enemyAttr.SetEnemyAttr (m_EnemyAttrDB [AttrID]);
		return enemyAttr;
	}

	/// <summary>
	/// CharacterFactory.CreateEnemy uses this to read an enemy's asset name.
	/// </summary>
	public override EnemyInfoAttr GetEnemyInfoAttr(int AttrID)
	{
		if (m_EnemyInfoAttrDB.ContainsKey (AttrID) == false) {
			Debug.LogWarning ("GetEnemyAttr:AttrID[" + AttrID + "] is not exist!");
			return null;
		}

		EnemyInfoAttr enemyInfoAttr = new EnemyInfoAttr();
		enemyInfoAttr.SetEnemyAttr (m_EnemyInfoAttrDB [AttrID]);
		return enemyInfoAttr;
	}

	/// <summary>
	/// Unlike the other setting tables, these records are grouped under their user level and then
	/// their own level, so one user level can hold several rows.
	/// </summary>
	private void InitBattleMoneyAttr()
	{
		m_BattleMoneyAttrDB = new Dictionary<int, Dictionary<int, BattleMoneyAttr>> ();

		List<BattleMoneyAttr> battleMoneyAttrList = assetFactory.LoadGameSettingAttr<BattleMoneyAttr> ("BattleMoney");
		if (battleMoneyAttrList != null) {
			for (int i = 0; i < battleMoneyAttrList.Count; ++i) 
			{
				AddBattleMoneyAttr (battleMoneyAttrList [i].GetUserLevel (), battleMoneyAttrList [i]);
			}
		}
	}

	/// <summary>
	/// The caller passes each record's own user level, so the key checked and the key inserted
	/// match; a second record with the same user level and level makes Add throw.
	/// </summary>
	private void AddBattleMoneyAttr(int UserLevelID,BattleMoneyAttr battleMoneyAttr)
	{
		Dictionary<int,BattleMoneyAttr> battleMoneyAttrDic = new Dictionary<int, BattleMoneyAttr> ();
		if (m_BattleMoneyAttrDB.ContainsKey (UserLevelID)) 
		{
			m_BattleMoneyAttrDB [UserLevelID].Add (battleMoneyAttr.GetLevel(), battleMoneyAttr);
		} 
		else 
		{
			battleMoneyAttrDic.Add (battleMoneyAttr.GetLevel(), battleMoneyAttr);
			m_BattleMoneyAttrDB.Add (battleMoneyAttr.GetUserLevel (), battleMoneyAttrDic);
		}
	}

	/// <summary>
	/// Returns the stored inner dictionary itself rather than a copy, so a caller that changes it
	/// changes the shared table.
	/// </summary>
	public override Dictionary<int, BattleMoneyAttr> GetBattleMoneyAttr(int UserLevel)
	{
		if (!m_BattleMoneyAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetBattleMoneyAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_BattleMoneyAttrDB [UserLevel];
	}

	/// <summary>
	/// Each record is keyed by the user level it reports; a repeated user level makes Add throw and
	/// stops construction.
	/// </summary>
	private void InitBattleMoneyIncreaseRateAttr()
	{
		m_BattleMoneyIncreaseRateAttrDB = new Dictionary<int, BattleMoneyIncreaseRateAttr> ();

		List<BattleMoneyIncreaseRateAttr> attrList = assetFactory.LoadGameSettingAttr<BattleMoneyIncreaseRateAttr> ("BattleMoneyIncreaseRate");
		// Logs True or False depending on whether the load returned null.
		Debug.Log(attrList == null);
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_BattleMoneyIncreaseRateAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	/// <summary>
	/// The single-record setting getters return the stored instance itself, not a new wrapper as
	/// the character getters do.
	/// </summary>
	public override BattleMoneyIncreaseRateAttr GetBattleMoneyIncreaseRateAttr(int UserLevel)
	{
		if (!m_BattleMoneyIncreaseRateAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetBattleMoneyIncreaseRateAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_BattleMoneyIncreaseRateAttrDB [UserLevel];
	}

	/// <summary>
	/// The loaded asset is "BattleCastleHP", and it is keyed by user level like the other
	/// single-record tables.
	/// </summary>
	private void InitBattleCastleAttr()
	{
		m_BattleCastleAttrDB = new Dictionary<int, BattleCastleAttr> ();

		List<BattleCastleAttr> attrList = assetFactory.LoadGameSettingAttr<BattleCastleAttr> ("BattleCastleHP");
		Debug.Log(attrList == null);
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_BattleCastleAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	public override BattleCastleAttr GetBattleCastleAttr(int UserLevel)
	{
		if (!m_BattleCastleAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetBattleCastleAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_BattleCastleAttrDB [UserLevel];
	}

	private void InitBattleExpRateAttr()
	{
		m_BattleExpRateAttrDB = new Dictionary<int, BattleExpRateAttr> ();

		List<BattleExpRateAttr> attrList = assetFactory.LoadGameSettingAttr<BattleExpRateAttr> ("BattleExpRate");
		Debug.Log(attrList == null);
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_BattleExpRateAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	/// <summary>
	/// Callers get the one shared record for the level, or null after a warning.
	/// </summary>
	public override BattleExpRateAttr GetBattleExpRateAttr(int UserLevel)
	{
		if (!m_BattleExpRateAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetBattleExpRateAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_BattleExpRateAttrDB [UserLevel];
	}

	private void InitSpecialChargeAttr()
	{
		m_SpecialChargeAttrDB = new Dictionary<int, SpecialChargeAttr> ();

		List<SpecialChargeAttr> attrList = assetFactory.LoadGameSettingAttr<SpecialChargeAttr> ("SpecialCharge");
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_SpecialChargeAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	public override SpecialChargeAttr GetSpecialChargeAttr(int UserLevel)
	{
		if (!m_SpecialChargeAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetSpecialChargeAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_SpecialChargeAttrDB [UserLevel];
	}

	private void InitSpecialAttackAttr()
	{
		m_SpecialAttackAttrDB = new Dictionary<int, SpecialAttackAttr> ();

		List<SpecialAttackAttr> attrList = assetFactory.LoadGameSettingAttr<SpecialAttackAttr> ("SpecialAttack");
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_SpecialAttackAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	public override SpecialAttackAttr GetSpecialAttackAttr(int UserLevel)
	{
		if (!m_SpecialAttackAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetSpecialAttackAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_SpecialAttackAttrDB [UserLevel];
	}

	private void InitSpecialRangeAttr()
	{
		m_SpecialRangeAttrDB = new Dictionary<int, SpecialRangeAttr> ();

		List<SpecialRangeAttr> attrList = assetFactory.LoadGameSettingAttr<SpecialRangeAttr> ("SpecialRange");
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_SpecialRangeAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	public override SpecialRangeAttr GetSpecialRangeAttr(int UserLevel)
	{
		if (!m_SpecialRangeAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetSpecialRangeAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_SpecialRangeAttrDB [UserLevel];
	}

	/// <summary>
	/// The constructor calls this last, but it depends on no other table.
	/// </summary>
	private void InitStaminaMaxAttr()
	{
		m_StaminaMaxAttrDB = new Dictionary<int, StaminaMaxAttr> ();

		List<StaminaMaxAttr> attrList = assetFactory.LoadGameSettingAttr<StaminaMaxAttr> ("StaminaMax");
		Debug.Log(attrList == null);
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_StaminaMaxAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	public override StaminaMaxAttr GetStaminaMaxAttr(int UserLevel)
	{
		if (!m_StaminaMaxAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetStaminaMaxAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_StaminaMaxAttrDB [UserLevel];
	}

	private void InitCharacterCreateReduceAttr()
	{
		m_CharacterCreateReduceAttrDB = new Dictionary<int, CharacterCreateReduceAttr> ();

		List<CharacterCreateReduceAttr> attrList = assetFactory.LoadGameSettingAttr<CharacterCreateReduceAttr> ("CharacterCreateReduce");
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_CharacterCreateReduceAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	/// <summary>
	/// Like the other setting getters, this returns null after a warning when the user level has no
	/// row.
	/// </summary>
	public override CharacterCreateReduceAttr GetCharacterCreateReduceAttr(int UserLevel)
	{
		if (!m_CharacterCreateReduceAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetCharacterCreateReduceAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_CharacterCreateReduceAttrDB [UserLevel];
	}

	private void InitEnemyMoneyRateAttr()
	{
		m_EnemyMoneyRateAttrDB = new Dictionary<int, EnemyMoneyRateAttr> ();

		List<EnemyMoneyRateAttr> attrList = assetFactory.LoadGameSettingAttr<EnemyMoneyRateAttr> ("EnemyMoneyRate");
		if (attrList != null) {
			for (int i = 0; i < attrList.Count; ++i) 
			{
				m_EnemyMoneyRateAttrDB.Add (attrList [i].GetUserLevel (), attrList [i]);
			}
		}
	}

	/// <summary>
	/// The record returned is the same instance on every call for a given user level.
	/// </summary>
	public override EnemyMoneyRateAttr GetEnemyMoneyRateAttr(int UserLevel)
	{
		if (!m_EnemyMoneyRateAttrDB.ContainsKey (UserLevel)) {
			Debug.LogWarning ("GetEnemyMoneyRateAttr:UserLevel[" + UserLevel + "] is not exist!");
			return null;
		}

		return m_EnemyMoneyRateAttrDB [UserLevel];
	}
}
