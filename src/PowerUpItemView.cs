using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot on a power-up page; fields are filled by PowerUpView.
/// </summary>
public class PowerUpItemView : MonoBehaviour
{
    // 파워업 아이템 한칸
    // 컴포넌트 : 레벨, 익열치, 캐릭터 이미지, [숫자 + 특수 캐릭터 이미지]
    public Text _level;
    public Text _exp;

    public Image _character;

    public Animator _updateAnim;
}
