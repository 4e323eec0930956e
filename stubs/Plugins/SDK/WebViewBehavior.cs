// Stand-in for the web view plugin's WebViewBehavior (MonoBehaviour): shows nothing; logs the URL it is asked to open and keeps the last one.
using UnityEngine;

public class WebViewBehavior : MonoBehaviour
{
    public string LastUrl { get; private set; }

    public void LoadURL(string url)
    {
        LastUrl = url;
        Debug.Log("WebView: " + url);
    }

    public void LoadIappPay(string url)
    {
        LastUrl = url;
        Debug.Log("WebView: " + url);
    }
}
