/*
 * Sends an analytics record as a GET request. logData collects the player id, level name, two
 * timers, a version string, the page URL and a text into key=value pairs joined with '&', then
 * starts a WWW request; in the editor it sends nothing. resultListener polls a request once per
 * second and logs whether it failed.
 */
using UnityEngine;
using System.Collections;

public class WELLETIXAnalysis : MonoBehaviour
{
    public static void logData(int id, string text)
    {
        if (Application.isEditor)
            return;
        Hashtable postArray = new Hashtable();
        postArray.Clear();
        postArray.Add("playerID", id);
        postArray.Add("LevelName", Application.loadedLevelName);
        postArray.Add("TimeSinceStartup", Time.realtimeSinceStartup);
        postArray.Add("TimeSinceLevelLoad", Time.timeSinceLevelLoad);
        postArray.Add("Version", "1.4_20MB");
        postArray.Add("URL", WWW.EscapeURL(Application.absoluteURL));
        // The page's URL and the text are URL-escaped; the other values are sent as they are.
        postArray.Add("text", WWW.EscapeURL(text));

        ArrayList dataArray = new ArrayList();
        // Hashtable key order is not defined, so the order of the pairs in the query can vary.
        foreach (string key in postArray.Keys)
        {
            dataArray.Add(key + "=" + postArray[key]);
        }
        string query = string.Join("&", dataArray.ToArray(typeof(string)) as string[]);

        string url = "http://analytics.example/WELLETIXAnalysis.php?" + query;
        // Creating the WWW starts the request; logData returns without waiting for it.
        WWW postRequest = new WWW(url);
    }

    IEnumerator resultListener(WWW url)
    {
        while (!url.isDone)
            yield return new WaitForSeconds(1);

        if (url.error != null)
        {
            Debug.LogWarning("The data was not sent: " + url.error);
        }
        else
        {
            Debug.Log("Succes!");
        }
    }
}
