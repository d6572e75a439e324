/*
 * Fungus command that, on a scene change, may show an interstitial ad one second later. It does so
 * only when no purchase flag is set, the ad helper allows it and an ad is loaded. The flowchart
 * continues at once either way.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{

    [CommandInfo("Scripting/CheckForInterstitals",
                 "Check Interstitials",
                 "Check Interstitials on Scene Change")]
    [AddComponentMenu("")]

    public class CheckForInterstitals : Command
    {
        public override void OnEnter()
        {
            if (!GameConstants.isIAPBought && RALVENIXAdHelper.shouldShowInterstitial() && GameConstants.isInterstitialLoaded)
            {
                // The coroutine is started by its name as a string, so renaming
                // showInterstitialonSceneChange silently breaks this call.
                this.StartCoroutine("showInterstitialonSceneChange");
                Pause.isPaused = false;
            }
            Continue();
        }

        private IEnumerator showInterstitialonSceneChange()
        {
            // Because Continue() has already run, the flowchart has moved on before this wait
            // ends.
            yield return new WaitForSeconds(1);
            RALVENIXAdHelper.instance.CheckForInterstitial();
        }

        public override string GetSummary()
        {
            return string.Empty;
        }

    }

}
