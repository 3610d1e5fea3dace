using UnityEngine;

/// <summary>
/// Bridge from Unity to the Android activity that hosts the player.
/// </summary>
public class Ads : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Ads_Show()
    {
        // This only works in an Android player, because AndroidJavaClass needs the Java runtime.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
         // Calls a Java method by name on the current activity, so the name must match a method on
         // that activity.
         jo.Call("ShowRedPacket");
    }

    public void Test_Go()
    {
        
    }
}
