/*
 * Reports whether the network is reachable by sending a blocking HTTP request to the URL in
 * GAME_CONNECT_URL, or to the default, and returning true only for a 2xx status.
 */
using UnityEngine;
using System.Net;

public class ConnectionStatus
{
    /// <summary>
    /// 電波チェック
    /// </summary>
    /// <returns></returns>
    public static bool IsConnect()
    {
        // 対象のサイトはどこでもいいのですが、
        // 今回はGoogleの"http://www.google.com"にしました。(テスト用やURL自体使われなくなる可能性も考えて。)            
        string url = System.Environment.GetEnvironmentVariable("GAME_CONNECT_URL") ?? "http://www.google.com";
        // 「WebRequest」オブジェクトを作成して、サイトにアクセスします。
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url); 
        // WebRequest throws WebException for error statuses and unreachable hosts, so this catch
        // turns those, like any other exception from the request, into false.
        try
        {
            using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
            {                                              
                // HTTPステータスを確認して、httpのステータスコードが200～299であれば接続ありとする
                return (int)webResponse.StatusCode <= 299 && (int)webResponse.StatusCode >= 200;
            }
        }
        catch
        {
            return false;
        }      
    }
}
