/*
 * Controls the in-level menus: options, end of level, avoid death, and the two incentive ad
 * screens. Awake finds them by tag or name, and Start caches two click delegates before hiding the
 * menus. aMenuisActive is shared by all the toggles; while it is set, Escape and ToggleOptionsMenu
 * do nothing. Most toggles pause or resume by flipping Time.timeScale between 1 and 0.
 * SwitchInsentiveButtons swaps which cached delegate the incentive buttons run.
 */
using UnityEngine;
using System.Collections;

public class MenuActivation : MonoBehaviour 
{
    public GameObject optionsMenu;
    public GameObject endLevelMenu;
    public GameObject avoidDeathMenu;
    /// <summary>
    /// Everyplay button inside the end level menu. ActivateEndMenu enables its collider only when a
    /// recording was running or paused, and DeactivateEndMenu always disables it.
    /// </summary>
    GameObject everyPlayPanelButton;

    LP_Gems gemManager;
    GameObject reviveButton;
    BallLife ballLife;
    NextLevelButton nextLevelButton;

    // IncentiveAd Menu
    GameObject incentiveAd;
    GameObject incentiveAdDone;
    UIButton incentiveAdNoButton;
    UIButton incentiveAdDoneButton;

    // NextLevelFunctions (saves the onclick functions contained in buttons so we can restore them later)
    EventDelegate nextLevelFunction;
    EventDelegate deathSequenceFunction;

    /// <summary>
    /// Set while the end level, incentive or avoid death menu is shown; Update and
    /// ToggleOptionsMenu leave the options menu alone while it is true.
    /// </summary>
    public bool aMenuisActive;

    void Awake() 
    {
        // Collect Menus
        optionsMenu = GameObject.FindGameObjectWithTag("OptionsMenu");
        endLevelMenu = GameObject.FindGameObjectWithTag("EndLevelMenu");
        avoidDeathMenu = GameObject.FindGameObjectWithTag("AvoidDeathMenu");
        everyPlayPanelButton = endLevelMenu.transform.Find("EveryplayButton").gameObject;
        
        ballLife = GameObject.Find("Ball").GetComponent<BallLife>();
        gemManager = GameObject.FindGameObjectWithTag("GemManager").GetComponent<LP_Gems>();

        // Collect interfaces
        incentiveAd = GameObject.FindGameObjectWithTag("InterfaceAd");
        incentiveAdDone = GameObject.FindGameObjectWithTag("InterfaceAdDone");
        incentiveAdNoButton = GameObject.FindGameObjectWithTag("InterfaceAd").transform.Find("No").GetComponent<UIButton>();
        incentiveAdDoneButton = GameObject.FindGameObjectWithTag("InterfaceAdDone").transform.Find("Yes").GetComponent<UIButton>();
        
        nextLevelButton = GameObject.Find("NextLevel").GetComponent<NextLevelButton>();
        reviveButton = GameObject.Find("Revive_Button");

        // The handler is removed again in OnDestroy, so the event stops calling this component
        // once it is destroyed.
        Everyplay.RecordingStopped += RecordingStopped;
    }

    void Start()
    {
        // Assign NextLevel method collected from button
        nextLevelFunction = incentiveAdNoButton.onClick[1];
        // Each button's onClick list must hold at least three delegates here. Index 1 of the No
        // button and index 2 of the Done button are kept for SwitchInsentiveButtons, and index 2
        // is then removed from both lists.
        deathSequenceFunction = incentiveAdDoneButton.onClick[2];
 
        // onClick are being reassign when the second scene loads, and calls NextLevel on the newly loaded scene.
        incentiveAdDoneButton.onClick.Remove(incentiveAdDoneButton.onClick[2]);
        incentiveAdNoButton.onClick.Remove(incentiveAdNoButton.onClick[2]);

        optionsMenu.SetActive(false); //initially deactivated
        avoidDeathMenu.SetActive(false);
        incentiveAd.SetActive(false);
        incentiveAdDone.SetActive(false);
    }

	// For Every Play Clip Completion
    void RecordingStopped()
    {
        // Runs when an Everyplay recording stops and tags the clip with the scene index and the
        // ball's current star count.
        Everyplay.SetMetadata("levelnumber", Application.loadedLevel);
        Everyplay.SetMetadata("levelstars", ballLife.numberOfStarsCurrent);
    }

    // Remove the event handlers for Everyplay
    void OnDestroy()
    {
        Everyplay.RecordingStopped -= RecordingStopped;
    }
    /// <summary>
    /// Handles Keyboard Inputs.
    /// </summary>
    void Update() 
    {
        // Checks if menu can be activated
        if (Input.GetKeyDown(KeyCode.Escape) && !aMenuisActive) 
        {
            ToggleOptionsMenu();
        }   
    }

    public void ToggleOptionsMenu()
    {
        if (!aMenuisActive)
        {
            // Subtracting 1 and taking the absolute value turns 1 into 0 and 0 into 1. Any other
            // value v becomes |v - 1|, so 0.5 stays 0.5.
            Time.timeScale = Mathf.Abs(Time.timeScale - 1);
            optionsMenu.SetActive(!optionsMenu.activeInHierarchy);
        }
    }

    // Called from Options.
    public void ActivateEndMenu(int stars)
    {
        // Deactivates Every Play clip recording
        if (Everyplay.IsRecording() || Everyplay.IsPaused()) 
        {
            everyPlayPanelButton.collider.enabled = true;
            Everyplay.StopRecording();
        }

		// Stars are set before the menu is shown; aMenuisActive then keeps Escape from opening the
		// options menu on top of it.
		endLevelMenu.GetComponent<EndLevelMenu>().SetStars (stars);
        endLevelMenu.SetActive(true);
        aMenuisActive = true;
    }

    // Called from Options
    public void DeactivateEndMenu()
    {
        everyPlayPanelButton.collider.enabled = false;
        endLevelMenu.SetActive(false);
        aMenuisActive = false;
    }

    public void ToggleIncentiveMenu()
    {
        // Pause, visibility and aMenuisActive are all flipped together, so a second call undoes
        // the first; open and close calls must alternate.
        Time.timeScale = Mathf.Abs(Time.timeScale - 1);
        incentiveAd.SetActive(!incentiveAd.activeInHierarchy);
        aMenuisActive = !aMenuisActive;
    }

    public void ActivateIncentiveDone()
    {
        // Unlike the toggles, these are fixed values, so the result does not depend on the earlier
        // pause state; DeactivateIncentiveDone undoes it with fixed values too.
        Time.timeScale = 0;
        incentiveAd.SetActive(false);
        incentiveAdDone.SetActive(true);
        aMenuisActive = true;
    }

    public void DeactivateIncentiveDone()
    {
        aMenuisActive = false;
        Time.timeScale = 1;
        incentiveAdDone.SetActive(false);
    }

    public void AvoidDeath()
    {
		// The revive button is clickable only while at least one gem is held, since BuyExtension
		// spends one.
		if (gemManager.gemsValue > 0) reviveButton.collider.enabled = true;
		else reviveButton.collider.enabled = false;

		Time.timeScale = Mathf.Abs(Time.timeScale - 1);
		avoidDeathMenu.SetActive(!avoidDeathMenu.activeInHierarchy);
		aMenuisActive = !aMenuisActive;
    }
    
    public void BuyExtension()
    {
        // Grants the extension and spends one gem. AvoidDeath then flips the menu, pause and
        // aMenuisActive back, which closes the menu when it was open.
        ballLife.LifeExtension();
        gemManager.ModifyGemValue(-1);
        AvoidDeath();
    }

    // Swaps the onClick listeners of the incentive buttons between NextLevel and the death sequence.
    public void SwitchInsentiveButtons(bool backToNormal)
    {
        // Traced on two-entry lists: with false, deathSequenceFunction is appended and the entry
        // at index 1 removed, so the death delegate becomes index 1. With true, that entry is
        // removed and nextLevelFunction appended, so both buttons lead to the next level. Remove
        // drops the first element equal to its argument.
        if (backToNormal)
        {
            incentiveAdNoButton.onClick.Remove(incentiveAdNoButton.onClick[1]);
            incentiveAdDoneButton.onClick.Remove(incentiveAdDoneButton.onClick[1]);
            incentiveAdNoButton.onClick.Add(nextLevelFunction);
            incentiveAdDoneButton.onClick.Add(nextLevelFunction);
        }

        else
        {
            incentiveAdDoneButton.onClick.Add(deathSequenceFunction);
            incentiveAdNoButton.onClick.Add(deathSequenceFunction);
            incentiveAdNoButton.onClick.Remove(incentiveAdNoButton.onClick[1]);
            incentiveAdDoneButton.onClick.Remove(incentiveAdDoneButton.onClick[1]);
        }
    }

    public void SwitchInsentiveButtons()
    {
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the switch back waits
        // until the game resumes.
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        SwitchInsentiveButtons(true);
    }
}
