/*
 * Fetches the current UTC time from a daytime-style TCP server, with host and port taken from
 * GAME_TIME_HOST and GAME_TIME_PORT or the defaults, on a background thread. The result goes to a
 * callback, or null goes there after repeated failures. GetOnlineUtcTime gates the fetch on a
 * reachability probe and the static busy flag, AsyncFetchUtc parses the reply and retries itself,
 * and SetResult resets the shared static state before calling back on the worker thread, not
 * Unity's main thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class DateTimeFromNet
{
    private static Thread _threadUtc;
    private static bool _isUtcNotBusy = true;

    private const int _tryCount = 3;
    private static int _counter = 0; 

    /// <summary>
    /// 現在時刻を取得
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="isForceCheck">ネット状況を無視して続行</param>
    /// <param name="isChecked">ネット接続は確認済みか</param>
    public static void GetOnlineUtcTime(Action<DateTime?> callBack,bool isForceCheck, bool isChecked = false)
    {
        // With isChecked false the HTTP probe blocks the calling thread; when it fails, no thread
        // starts and the callback is never called.
        if (isChecked || CheckIsConnect() )
        {
            // A request made while a fetch is running is dropped unless isForceCheck is set, in
            // which case both threads share _counter and the busy flag.
            if (_isUtcNotBusy || isForceCheck)
            {
                _isUtcNotBusy = false;
                _threadUtc = new Thread(() => { AsyncFetchUtc(callBack); });
                _threadUtc.Start();
            }
        }        
    }    
    
    /// <summary>
    /// UTC時刻の取得
    /// tyr:3回してネットワークエラーの場合は止める
    /// </summary>
    /// <param name="callBackSuccess"></param>
    private static void AsyncFetchUtc (Action<DateTime?> callBackSuccess)
    {
        DateTime dt;
        try
        {
            // モバイルのネットワークを通して、指定のサーバーに接続する.
            // time.nist.govは NIST (米国標準局) のジリ配信用サーバー。
            TcpClient client = new TcpClient(Environment.GetEnvironmentVariable("GAME_TIME_HOST") ?? "time.nist.gov", int.Parse(Environment.GetEnvironmentVariable("GAME_TIME_PORT") ?? "13"));            
            // TcpClient から stream 取得.
            using (StreamReader sr = new StreamReader(client.GetStream() ) )
            {
                // バッファから読み込む.
                // タイムサーバーから返ってきた情報(1行ぶん)を受け取る.
                string[] receivedDatas = sr.ReadToEnd().Split(new string[] { " ", "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                string matchingData = string.Empty;
                
                foreach (string data in receivedDatas)
                {
                    Debug.Log(data);
                    // Tokens containing a hyphen are appended with a trailing space until the
                    // first token containing a colon ends the string, giving the "yy-MM-dd
                    // HH:mm:ss" form; a reply that doesn't fit makes ParseExact throw, which
                    // counts as a failed attempt.
                    if (data.Contains("-"))
                    {
                        matchingData = matchingData + data + " ";
                    }
                    else if (data.Contains(":"))
                    {
                        matchingData += data;
                        break;
                    }
                }
                dt = DateTime.ParseExact(matchingData, "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }
        catch
        {
            // Failures retry recursively on the same thread: _counter goes 1, 2, 3 over the first
            // three, and the fourth failure finds 3 not below 3 and reports null, so at most four
            // attempts run.
            if (_counter < _tryCount)
            {
                _counter++;
                AsyncFetchUtc(callBackSuccess);
            }
            else
            {
                SetResult(callBackSuccess, null , "-> DateTime Thread Abort !");
            }
            return;
        }
        // Outside the try, so an exception from the callback is not taken for a failed fetch.
        SetResult(callBackSuccess, dt ,"-> DateTime Thread Success !");
    }

    private static void SetResult(Action<DateTime?> callBackSuccess, DateTime? dateTime, string log)
    {
        // Clearing the busy flag and the counter before the callback lets the next request start a
        // fresh set of attempts, even when the callback throws.
        _isUtcNotBusy = true;
        _counter = 0;
        if(callBackSuccess != null) callBackSuccess.Invoke(dateTime);
    }

    /// <summary>
    /// Same 2xx reachability probe as ConnectionStatus.IsConnect, blocking until the HTTP response
    /// or an exception.
    /// </summary>
    public static bool CheckIsConnect() {
        // 対象のサイトはどこでもいいのですが、
        // 今回はGoogleの"http://www.google.com"にしました。(テスト用やURL自体使われなくなる可能性も考えて。)            
        string url = Environment.GetEnvironmentVariable("GAME_CONNECT_URL") ?? "http://www.google.com";
        // 「WebRequest」オブジェクトを作成して、サイトにアクセスします。
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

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
