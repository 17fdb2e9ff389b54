/// <summary>
/// Holds the shared factories. The character factory binds the current GameManager, so each battle
/// drops it with ReleaseCharacterFactory and the next Get makes a new one.
/// </summary>
public static class FactoryManager
{
    private static AttrFactory m_AttrFactory;
    private static IAssetFactory m_AssetFactory;
    private static ICharacterFactory m_CharacterFactory;

    public static AttrFactory GetAttrFactory()
    {
        if (m_AttrFactory == null)
            m_AttrFactory = new AttrFactory();
        return m_AttrFactory;
    }

    /// <summary>
    /// Must not use GetAttrFactory: the AttrFactory constructor calls this.
    /// </summary>
    public static IAssetFactory GetAssetFactory()
    {
        if (m_AssetFactory == null)
            m_AssetFactory = new ResourceAssetProxyFactory();
        return m_AssetFactory;
    }

    public static ICharacterFactory GetCharacterFactory()
    {
        if (m_CharacterFactory == null)
            m_CharacterFactory = new CharacterFactory();
        return m_CharacterFactory;
    }

    public static void ReleaseCharacterFactory()
    {
        m_CharacterFactory = null;
    }
}
