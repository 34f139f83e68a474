/*
 * Keeps one GameService alive across scenes and offers a connectivity probe. CheckConnection
 * fetches connectionCheckUrl through GetHtmlFromUri and treats an empty result as no connection.
 * The request is synchronous, so the calling thread waits until the response arrives or fails.
 */
using UnityEngine;
using System.IO;
using System;

public class GameService : MonoBehaviour
{
    public static GameService Instance;

    // The page CheckConnection asks for.
    public string connectionCheckUrl = "http://google.com";

    void Awake() // Called at the start of the game
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }

    public void ManualConnect()
    {

    }

    public bool HasConnected()
    {
        return false;
    }

    public void ShowLeaderBoard()
    {

    }

    public void SubmitScore()
    {

    }

    void OnPlayerConnected()
    {

    }

    void OnPlayerDisconnected()
    {

    }

    public bool CheckConnection()
    {

        string html = GetHtmlFromUri(connectionCheckUrl);

        // A failed request or an unaccepted status arrives here as an empty string, which returns
        // false. Any non-empty text returns true.
        if (html == string.Empty)
        {
            return false;
        }
        else
        {
            if (html.Contains("schema.org/WebPage"))
            {
                return true;
            }
            else
            {
                return true;
            }
        }
    }

    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        // Create runs outside the try, so a malformed connectionCheckUrl throws to the caller
        // instead of returning empty.
        var req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);
        try
        {
            using (System.Net.HttpWebResponse resp = req.GetResponse() as System.Net.HttpWebResponse)
            {
                // Accepts status codes 200 through 298. GetResponse throws a WebException for
                // error statuses, and the catch turns that into an empty string.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                    {
                        // Reads at most 80 characters. All 80 slots are appended, so slots that
                        // were not filled add '\0' characters and a successful reply is never
                        // empty.
                        char[] cs = new char[80];
                        sr.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }
        return html;
    }
}
