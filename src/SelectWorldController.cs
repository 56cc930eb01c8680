/*
 * Handles a world-picker screen: a click on a "World_N" button parses N into currentWorld and
 * opens the SelectLevel interface, while the back button opens SelectCharacter. currentWorld is
 * read from gameStatus in Start and otherwise held only in this object.
 */
using System;
using UnityEngine;

public class SelectWorldController : GenericInterfaceController
{
	#region Public Properties


	#endregion

	#region Public Methods




	#endregion

	#region Methods

    private int currentWorld;

    

	#endregion

	#region Implements Methods

	public override void Start()
	{
        
        base.Start();
        Debug.Log("BA VEZI CA AM COMENTAT LINIA ASTA SI TRE MODIFICATA!!!!!!!!!!!!!!!");
    currentWorld = gameStatus.GetCurrentWorld();
      
	}
	    
	public override void PerformClickActions(GameObject button)
	{
        base.PerformClickActions(button);

        if (button.name.Contains("World_"))
        {
            Debug.Log("World1");
            CheckCurrentWorld(button.name);

            LoadNewInterface(GUIInterfaceNames.SelectLevel.ToString(), gameObject, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
        }
        if (button.name == AllButtons.BackButton_SelectWorld.ToString())
        {
            LoadNewInterface(GUIInterfaceNames.SelectCharacter.ToString(), gameObject, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());

        }

	}

    void CheckCurrentWorld(string name)
    {
        // The world number is the text after the first underscore of the button name.
        int.TryParse(name.Split('_')[1], out currentWorld);

        if(currentWorld == -1)
        {
            Debug.Log("Redenumeste butonul de currentWorld");
        }
    }

	#endregion
}
