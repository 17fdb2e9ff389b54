/*
 * Tracks the open or closed state of a frame-wall animation. OpenWall and CloseWall set the
 * animator's "IsActive" flag and mark the wall as playing. Animation events then update IsClosed
 * and IsPlaying as the clips reach their marked frames.
 */
using UnityEngine;

public class FrameWall : MonoBehaviour
{
    /// <summary>
    /// フレームの開幕と閉幕のアニメ
    /// </summary>
    public Animator _animatorFrameWall;

    public bool IsClosed { get; private set; }

    public bool IsPlaying { get; private set; }

    void Start()
    {
        // Replays the current state at normalized time 1, so the wall starts in that state's final
        // pose rather than animating on load.
        _animatorFrameWall.Play(_animatorFrameWall.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, 1f );
        IsClosed = false;
        IsPlaying = false;
    }

    /// <summary>
    /// 開幕アニメ時のアニメイベント
    /// </summary>
    public void OnFrameWallOpening()
    {
        IsClosed = false;
    }

    /// <summary>
    /// 閉幕アニメ終り時のアニメイベント
    /// </summary>
    public void OnFrameWallClosed()
    {
        IsClosed = true;
    }
       
    /// <summary>
    /// アニメ終り時のアニメイベント
    /// </summary>
    public void OnFrameWallStoping()
    {
        IsPlaying = false;
    }

    /// <summary>
    /// 閉幕アニメを解除する
    /// </summary>
    public void OpenWall()
    {
        // IsPlaying stays true until the clip's OnFrameWallStoping event clears it; callers can
        // poll it to wait for the transition.
        IsPlaying = true;
        _animatorFrameWall.SetBool("IsActive", true);
    }

    /// <summary>
    /// 閉幕アニメを開始する
    /// </summary>
    public void CloseWall()
    {
        IsPlaying = true;
        _animatorFrameWall.SetBool("IsActive", false);
    }
}
