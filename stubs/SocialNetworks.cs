// Stand-in for the phone's share plug-in: there is no phone here, so it only says what it would share.
public class SocialNetworks
{
	public static void ShareURL(string title, string url) { UnityEngine.Engine.Log("share " + title + " " + url); }
}
