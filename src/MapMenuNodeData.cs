/*
 * Labels one stage button in the map's scroll list with the node name, upper-cased in the normal
 * font when the language is English, and its stamina cost as "POWER n".
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMenuNodeData : MonoBehaviour
{
    public Text m_NodeName;
    public Text m_Stamina;

    public void SetData(string name, int stamina)
    {
        if (UnityMyMultiLanguage.MLManager.Language == "English")
        {
            m_NodeName.text = name.ToUpper();
            m_NodeName.font = UnityMyMultiLanguage.MLManager.Fonts.FontNormal;
        }
        else
            m_NodeName.text = name;

        m_Stamina.text = string.Format("POWER {0}", stamina);
    }
}
