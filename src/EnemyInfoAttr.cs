/*
 * Enemy descriptive data; SetEnemyAttr supplies the base it reads from.
 */
using UnityEngine;

public class EnemyInfoAttr : ICharacterInfoAttr
{
    public EnemyInfoAttr()
    {

    }

    public void SetEnemyAttr(EnemyBaseInfoAttr enemyBaseInfoAttr)
    {
        SetBaseAttr(enemyBaseInfoAttr);
    }
}
