using System;

[Serializable]
public class StageEnemyData
{
    public int EnemyCharacterID;
    /// <summary>
    /// Multiplies the enemy's HP and attack.
    /// </summary>
    public float EnemyPower;
    /// <summary>
    /// Spawn weight in a Random wave.
    /// </summary>
    public float Rate;

    public StageEnemyData()
    {
    }

    public StageEnemyData(int enemyCharacterID, float enemyPower, float rate)
    {
        EnemyCharacterID = enemyCharacterID;
        EnemyPower = enemyPower;
        Rate = rate;
    }
}
