/*
 * Builds a Player in steps: SetBuildParam stores the parameters, LoadAsset spawns the object and
 * its shadow, SetCharcterAttr attaches stats and initializes it, and AddCharacterSystem registers
 * it with GameManager. The steps must run in that order, since each uses what the previous one
 * stored in the build parameters.
 */
using UnityEngine;

public class PlayerBuilder : ICharacterBuilder
{
    private PlayerBuildParam m_BuildParam;

    public PlayerBuilder()
    {

    }

    public override void LoadAsset(int gameObjectID)
    {
        var assetFactory = FactoryManager.GetAssetFactory();

        GameObject playerObject = assetFactory.LoadPlayer(m_BuildParam.AssetName);

        var shadowSprite = assetFactory.LoadShadow();

        playerObject.transform.localPosition = m_BuildParam.spawnPoint;

        playerObject.name = $"Player[{gameObjectID}]";
        shadowSprite.name = $"PlayerShadow[{gameObjectID}]";

        m_BuildParam.newCharacter = playerObject.GetComponent<Player>(); ;

        // The shadow has to be attached here, before Initialize places it during SetCharcterAttr.
        m_BuildParam.newCharacter.SetShadow(shadowSprite);
    }

    public override void SetBuildParam(ICharacterBuildParam buildParam)
    {
        // The explicit cast throws InvalidCastException unless the parameters are a
        // PlayerBuildParam.
        m_BuildParam = (PlayerBuildParam)buildParam;
    }
    public override void SetCharcterAttr()
    {
        var attrFactory = FactoryManager.GetAttrFactory();

        var ID = m_BuildParam.GetAttrID();
        var level = m_BuildParam.GetLevel();

        var playerAttr = attrFactory.GetPlayerAttr(ID, level);
        var playerInfoAttr = attrFactory.GetPlayerInfoAttr(ID);

        ((Player)m_BuildParam.newCharacter).SetPlayerAttr(playerAttr, playerInfoAttr);

        m_BuildParam.newCharacter.Initialize();
    }

    public override void AddCharacterSystem(GameManager gameManager)
    {
        gameManager.AddPlayer(m_BuildParam.newCharacter);
    }
}
