// Stand-in for the Android share plugin SocialNetworks: opens no share sheet, prints one line with what it would share.
using System;

public class SocialNetworks
{
	public static void ShareURL (string title, string url)
	{
		Console.WriteLine ("SocialNetworks: share \"" + title + "\" " + url);
	}
}
