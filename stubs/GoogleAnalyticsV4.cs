// Stand-in for the Google Analytics plug-in: no analytics service here; each screen is written to the output.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

	public void LogScreen (string title)
	{
		print ("analytics screen: " + title);
	}
}
