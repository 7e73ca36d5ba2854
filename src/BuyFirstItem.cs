/*
 * Welcome step: when the player's ShowWelcome trigger fires, it shows the welcome message and
 * saves the player once the dialog has faded out.
 */
using UnityEngine;

public class BuyFirstItem : BaseTutorial {

	public override bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null) 
    {
        if (Databases.instance.playerManager.CurrentUser.FireTriggerAction("ShowWelcome"))
        {
            dialog.Show("Ahoy shipmate! Welcome to your Cove. \n\n Currently it's looking a little bare, lets get ourselves a hull!", null, () =>
            {
                Databases.instance.playerManager.Save(false);
            }, true);
        }

        // Returns true whether or not the welcome was shown, so TutorialScripsSet stops at this
        // step.
        return true;
	}
}
