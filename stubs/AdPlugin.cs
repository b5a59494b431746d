// Stand-in for the ad plug-in on the game scene's object "GameObjectAdmob": it counts the
// interstitials that GameControl asks for and shows no ad.
using System;
[Serializable]
public class AdPlugin : UnityEngine.MonoBehaviour
{
	public int interstitials;
	public virtual void showChartboostInterstitial()
	{
		this.interstitials++;
	}
}
