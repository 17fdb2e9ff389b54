using UnityEngine;

/// <summary>
/// Implemented by pages that record their own history entry for a transition command.
/// </summary>
public interface FrameRule
{
    /// <summary>
    /// 遷移コマンドに対応したページの履歴を残す
    /// </summary>
    void RecodePageCommand();
}
