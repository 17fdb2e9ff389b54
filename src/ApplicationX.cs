/*
 * Restarts the game by loading the scene at build index 0. With isDestroyAll it first destroys
 * every active GameObject found, including objects kept across scene loads; Object.Destroy takes
 * effect at the end of the frame, not at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲーム本編などを再起動する為のクラス
/// </summary>
public class ApplicationX
{
    /// <summary>
    /// アプリケーション起動
    /// </summary>
    /// <param name="isDestroyAll">起動時に全てのオブジェクトを破棄するかどうか</param>
    public static void RestartApplication(bool isDestroyAll)
    {
        //シーン再読込時に全てのオブジェクトを破棄し、徹底的の初期化させる場合。
        if (isDestroyAll)
        {
            //全オブジェクトの取得
            GameObject[] allObject = GameObject.FindObjectsOfType<GameObject>();
            //全オブジェクトの破棄
            foreach (GameObject gObject in allObject)
            {
                Object.Destroy(gObject);
            }
        }
        //最初のシーンをロード
        SceneManager.LoadScene(0);
    }
}
