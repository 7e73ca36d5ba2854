/*
 * Maps scene identifiers to Curtains transitions. A static flag can redirect the next map
 * transition coming from the game scene to the meta screen.
 */
using UnityEngine;

public class ScreenFlow
{
	public enum Scenes 
	{
		None, 
		TitleScene,
		MapScene,
		GameScene,
		MetaScene,
		Count
	}; 


	private static bool _ShowMetaScreen = false;
	/// <summary>
	/// The flag stays set until a valid GotoScene or a meta transition clears it.
	/// </summary>
	public static bool ShowMetaScreen
	{
		get { return _ShowMetaScreen; }
		set { if(value) Debug.Log("Setting the Meta screen redirect");_ShowMetaScreen = value; }
	}
	
	protected static void GotoMapScene(ScreenFlow.Scenes i_eOldScene)
	{

		// Going to the map from the game with the flag set shows the meta screen instead.
		if(ScreenFlow.ShowMetaScreen && i_eOldScene == ScreenFlow.Scenes.GameScene)
		{
			GotoMetaScene(i_eOldScene);
		}
		else
		{
			Curtains.TransitionTo("MapScreen");
		}
	}

	
	protected static void GotoTitleScene(ScreenFlow.Scenes i_eOldScene)
	{
		Curtains.TransitionTo("Titlescene");
	}
	
	protected static void GotoGameScene(ScreenFlow.Scenes i_eOldScene)
	{
		Curtains.TransitionTo("GameScene");
	}
	
	protected static void GotoMetaScene(ScreenFlow.Scenes i_eOldScene)
	{
		ScreenFlow.ShowMetaScreen = false;
		Curtains.TransitionTo("MetagameScreen");
	}

	public static void GotoScene( ScreenFlow.Scenes i_eNewScene, ScreenFlow.Scenes i_eOldScene )
	{
		switch( i_eNewScene )
		{
		// None, Count and unknown values throw here, so the flag below is not cleared.
		default: throw new UnityEngine.UnityException("Invalid Scene identifier");
		case ScreenFlow.Scenes.TitleScene: GotoTitleScene(i_eOldScene);			            			break;
		case ScreenFlow.Scenes.MapScene:	GotoMapScene(i_eOldScene);											break;
		case ScreenFlow.Scenes.MetaScene:	GotoMetaScene(i_eOldScene);											break;	
		case ScreenFlow.Scenes.GameScene:	GotoGameScene(i_eOldScene);											break;
		}

		// Cleared after every valid transition, so a redirect request lasts for at most one scene
		// change.
		ScreenFlow.ShowMetaScreen = false;
	}
}
