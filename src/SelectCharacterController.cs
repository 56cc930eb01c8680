/*
 * Runs the save-slot screen. Start fills each of three slots with its progress as a percentage of
 * all stars in the game. Clicking a save button stores that slot as the current save and loads
 * SelectLevel, while a delete button stores the slot and opens a confirmation popup; ConfirmDelete
 * then clears the slot and resets its text. The game status is saved when the screen is destroyed.
 */
using UnityEngine;

public class SelectCharacterController :  GenericInterfaceController {

    #region VARIABLES
    private int currentSave;
    private GameObject navigationBar;
    private TextMesh menuTitle;
    private GameObject[] save;
    private TextMesh[] progressToShow;
    private TextMesh progressToShowSave1;
    private TextMesh progressToShowSave2;
    private TextMesh progressToShowSave3;
    private int saveToDelete;

    /// <summary>
    /// The number of save slots, which sizes every per-slot array and loop.
    /// </summary>
    private int totalSaves = 3;

    private float totalStars;
    private int[] currentStarsSave;

     ISound soundManager;
    #endregion



    public override void Start()
    {
        base.Start();
        soundManager = GameManager.Instance.GetSoundManager();
        currentSave = gameStatus.GetCurrentSave();
        gameStatus.SetLastInterface(this.gameObject.name);
        gameStatus.SetCurrentInterface(this.gameObject.name);

        totalStars = gameStatus.totalStarsAllGame;
        currentStarsSave = new int[totalSaves];

        save = new GameObject[totalSaves];
        progressToShow = new TextMesh[totalSaves];

        for(int i = 0; i < totalSaves; i++)
        {

            currentStarsSave[i] = gameStatus.GetTotalStars(i);
            save[i] = GameObject.Find("Save" + i);
            // Each slot's text is found at Save{i}/Save_{i}/InfoHolder/ProgressNrText, so the
            // scene must contain that hierarchy.
            progressToShow[i] = save[i].transform.FindChild("Save_" + i).transform.FindChild("InfoHolder").FindChild("ProgressNrText").gameObject.GetComponent<TextMesh>();
            // totalStars is a float, so this is not integer division; 45 of 150 stars gives 30.00
            // %.
            progressToShow[i].text = (currentStarsSave[i] / totalStars * 100).ToString ("F2") + " %";
        }
    }



    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        // Name matching uses Contains, so any button whose name includes Save or Delete is handled
        // here.
        if (button.name.Contains("Save"))
        {
            GameManager.Instance.GetAdsManager().HideBanner();

            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            CheckSave(button.name);
            LoadNewInterface(GUIInterfaceNames.SelectLevel.ToString(), this.gameObject, true, LoadingDirection.LeftToRight, LoadingGraphics.LoadingPrefab.ToString());
            DisableButtons();
        }

        if(button.name.Contains("Delete"))
        {
            Debug.Log("delete");
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            DeleteSave(button.name);
        }

        if(button.name == AllButtons.BackButton_SelectCharacter.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            LoadNewInterface(GUIInterfaceNames.TitleScreen.ToString(), this.gameObject, true, LoadingDirection.RightToLeft, LoadingGraphics.LoadingPrefab.ToString());
            DisableButtons();
        }
    }

    void DeleteSave(string buttonName)
    {
        saveToDelete = -1;

        // The slot index comes from the second underscore-separated part of the name, so Delete_2
        // gives 2; it stays in saveToDelete for ConfirmDelete.
        int.TryParse(buttonName.Split('_')[1], out saveToDelete);

        if(saveToDelete == -1)
        {
            Debug.LogError("Redenumeste butonul de Delete");
        }

        print("delete " + saveToDelete);

        loader.LoadPopup(PopupNames.AreYouSure_Popup.ToString(), this.gameObject);
        DisableButtons();
    }

    /// <summary>
    /// Clears the slot chosen in DeleteSave; the star array is rebuilt as zeros, so that slot's
    /// text becomes 0.00 %.
    /// </summary>
    public void ConfirmDelete()
    {
        gameStatus.ClearSave(saveToDelete);
        totalStars = gameStatus.totalStarsAllGame;
        currentStarsSave = new int[totalSaves];
        progressToShow[saveToDelete].text = (currentStarsSave[saveToDelete] / totalStars * 100).ToString("F2") + " %";
    }

    void CheckSave(string buttonName)
    {
        // Uses the same name format as DeleteSave, so Save_1 selects slot 1 as the current save.
        int.TryParse(buttonName.Split('_')[1], out currentSave);

        if (currentSave == -1)
        {
            Debug.LogError("Redenumeste butonul de SelectCharacter");
        }


        gameStatus.SetCurrentSave(currentSave);
    }

    /// <summary>
    /// Saves the game status whenever this screen is destroyed, including after a slot has been
    /// picked.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        gameStatus.SaveGameStatus();
    }

    public override void BackButtonPresssed()
    {
        base.BackButtonPresssed();

        LoadNewInterface(GUIInterfaceNames.TitleScreen.ToString(), this.gameObject, true, LoadingDirection.RightToLeft, LoadingGraphics.LoadingPrefab.ToString());
        DisableButtons();
    }




}
