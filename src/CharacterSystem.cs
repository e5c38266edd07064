/*
 * Drives a character-select screen. Next and Previous step a shared current id around a ring from
 * 0 to maxId and show the matching sprite, and UpdateUnlockButtonText then refreshes the buttons.
 * Ownership is stored in PlayerPrefs, one flag per id. Unlock spends coins through DataScript and
 * sets that flag. Play saves the id and loads the GamePlay scene only for an owned character.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
 * 
 * 0:Deidara
 * 1:Sasori
 * 2:Zetsu
 * 3:Hidan
 * 4:Kakuzu
 * 5:Tobi
 * 6:Itachi
 * 7:Kisame
 * 8:Konan
 * 9:Pain
 * 
 **/
public class CharacterSystem : MonoBehaviour
{
	/// <summary>
	/// Highest id that Next, Previous and UnlockAll reach, so sprites needs at least maxId + 1
	/// entries.
	/// </summary>
	public int maxId;
	/// <summary>
	/// Static, so the id outlives scene loads, though Start reloads it from DataScript each time.
	/// </summary>
	public static int currentId = 0;
    public Sprite[] sprites;

    public Image characterImage;
    public Text unlockBtnText;
    public Button unlockButton;

    public GameObject tryButton;

	/// <summary>
	/// Set in Awake, so the most recently awoken instance is the one others reach.
	/// </summary>
	public static CharacterSystem instance;

    public GameObject tryPanel;
    public int numChar;


    void Awake(){
		instance = this;
	}

    // Start is called before the first frame update
    void Start()
    {
		currentId = DataScript.Instance.GetCurrentId ();
        characterImage.sprite = sprites[currentId];
		UpdateUnlockButtonText ();
	}

	public void Next(){
		SoundManager.Instance.MakeClickSound ();
		// n + 1
		currentId++;
		// Wraps forward; with maxId 21, stepping from 21 goes to 0.
		if (currentId > maxId) {
			currentId = 0;
		}
		characterImage.sprite = sprites [currentId];

		UpdateUnlockButtonText ();

		if (TutorialStateMachine.instance.isFirstimePlay) {
			TutorialStateMachine.instance.ChangeCharacter ();
		}
	}
	public void Previous(){
		SoundManager.Instance.MakeClickSound ();

		// n - 1
		currentId--;

		// Wraps backward, so stepping from 0 lands on maxId.
		if (currentId < 0) {
			currentId = maxId;
		}
		characterImage.sprite = sprites [currentId];

		UpdateUnlockButtonText ();

		if (TutorialStateMachine.instance.isFirstimePlay) {
			TutorialStateMachine.instance.ChangeCharacter ();
		}
	}

	/**
	 * Update lai text cho cai unlockButton.
	 **/
	public void UpdateUnlockButtonText(){
		// check trang thai cua currentId
		if (HasUnlock (currentId)) {
			// An owned character shows its name on a disabled unlock button.
			unlockBtnText.text = GetCharName (currentId);
			unlockButton.interactable = false;
            // During the first-time tutorial the try button is left as it is.
            if (!TutorialStateMachine.instance.isFirstimePlay)
            {
                tryButton.SetActive(false);
            }
            } else {
			// A locked character shows its price as text and the button stays clickable.
			unlockBtnText.text = GetPriceOfChar (currentId) + "";
			unlockButton.interactable = true;
            if (!TutorialStateMachine.instance.isFirstimePlay)
            {
                // If no reward video is loaded, the try button keeps whatever state it already
                // had.
                if (AdmobManager.Instance.HasLoadVideo())//Neu co video reward
                {
                    // Only ids 13 and 14 can be tried through a video; other locked ids hide the
                    // button.
                    if (currentId == 13 || currentId == 14)
                    {//Itachi2
                        tryButton.SetActive(true);
                    }
                    else
                    {
                        tryButton.SetActive(false);
                    }
                }
            }
        }
	}

	/**
	 * Hasunlocked.
	 * return true; if unlocked
	 * else return false
	 **/
	public bool HasUnlock(int id){
		// The flag key is the id as a decimal string, such as "7". PlayerPrefs.GetInt returns 0
		// for a missing key, so ids never unlocked count as locked.
		string key = "" + id;
		if (PlayerPrefs.GetInt (key) == 1) {
			return true;
		}
		return false;
	}

	public void SaveCurrentId(){
		DataScript.Instance.SetCurrentId (currentId);
	}

	/**
	 * Get price of char
	 **/
	public int GetPriceOfChar(int id){
		switch (id) {
		case 0: 
			return 3000;
		case 1: 
			return 3000;
		case 2: 
			return 3000;
		case 3: 
			return 3000;
		case 4: 
			return 3000;
		case 5: 
			return 5000;
		case 6: 
			return 5000;
		case 7: 
			return 5000;
		case 8: 
			return 10000;
		case 9: 
			return 15000;
		case 10: 
			return 15000;
		case 11: 
			return 15000;
		case 12: 
			return 3000;
		case 13: 
			return 20000;
		case 14: 
			return 20000;
		case 15: 
			return 3000;
		case 16: 
			return 20000;
		case 17: 
			return 30000;
		case 18: 
			return 12000;
		case 19: 
			return 15000;
		case 20: 
			return 20000;
		case 21: 
			return 15000;
		// Any id without its own case, including negative ones, costs 5000.
		default: 
			return 5000;
		}
	}

	public string GetCharName(int id){
		switch (id) {
		case 0: 
			return "Deidara";
		case 1: 
			return "Sasori";
		case 2: 
			return "Zetsu";
		case 3: 
			return "Hidan";
		case 4: 
			return "Kakuzu";
		case 5: 
			return "Tobi";
		case 6: 
			return "Itachi";
		case 7: 
			return "Kisame";
		case 8: 
			return "Konan";
		case 9: 
			return "Pain";
		case 10: 
			return "Kakuzu2";
		case 11: 
			return "Sasori2";
		case 12: 
			return "Yahiko";
		case 13: 
			return "Itachi2";
		case 14: 
			return "Kisame2";

	    case 15: 
			return "Orochimaru";
		case 16: 
			return "Madara";
		case 17: 
			return "Kaguya";
		case 18: 
			return "Veg-SSJ4";
		case 19: 
			return "Future Trunks";
		case 20: 
			return "Blue SSJ";
		case 21: 
			return "Enel";
		// Ids without a case get the generic name.
		default: 
			return "Hero";
		}
	}


	/**
	 * Call this function to check if character can be played.
	 * Return true if can be played
	 * else return false
	 * 
	 **/
	public bool CanPlay(){
		if (HasUnlock (currentId)) {
			return true;
		}
		return false;
	}

	/**
	 * Play button: starts the fight with the current character if it can be played.
	 **/
	public void Play(){
		// Locked characters do nothing here; the id is persisted before the scene change so
		// gameplay can read it.
		if (CanPlay ()) {
			SaveCurrentId ();
			SceneManager.LoadScene ("GamePlay");
		}
	}

	/**
	 * Unlock character.
	 **/
	public void Unlock(){
		string key = "" + currentId;
		// The price is looked up twice, once to check coins and once to charge them. The flag is
		// saved first, so the button refresh below already sees the character as owned and shows
		// its name.
		if (DataScript.coin >= GetPriceOfChar (currentId)) {
			PlayerPrefs.SetInt (key, 1);
			PlayerPrefs.Save ();
			DataScript.Instance.BuyCharacter (GetPriceOfChar (currentId));
			SoundManager.Instance.MakeUnlockSound ();
			UpdateUnlockButtonText ();

			TutorialStateMachine.instance.UnlockBtnClick ();
            tryButton.SetActive(false);
		} else {
			SoundManager.Instance.MakeClickSound ();
		}
	}

	/**
	 * Unlock tat ca cac char
	 **/
	public void UnlockAll(){

		// The loop is inclusive, so ids 0 through maxId are flagged, and a single Save follows the
		// loop.
		for (int i = 0; i <= maxId; i++) {
			PlayerPrefs.SetInt ("" + i, 1);
		}
		PlayerPrefs.Save ();
	}

    public void TryButtonClick()
    {
        Debug.Log("ID: " + currentId);
        tryPanel.SetActive(true);
    }

    public void YesClick()
    {
        tryPanel.SetActive(false);

        // The reward mode is set to the character-try mode before the video is shown.
        AdmobManager.Instance.currentRewardVideoMode = AdmobManager.Instance.MODE_TRY_CHAR;
        AdmobManager.Instance.ShowRewardVideo();
    }

    public void NoClick()
    {
        tryPanel.SetActive(false);
    }
}
