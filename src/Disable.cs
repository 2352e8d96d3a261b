/*
 * Switches between the two score tabs. Each public method finds the ClickEvents object by tag, has
 * it swap which score view is active, and tints the chosen tab button red while setting the other
 * to white.
 */
using UnityEngine;
using UnityEngine.UI;
public class Disable : MonoBehaviour {
    public GameObject goTopScore;
    public GameObject goFacebook;
    Image imgTopScore;
    Image imgFacebook;
    ClickEvents objEvents;

    public GameObject ContentPanel;
    public GameObject ContentPanel1;



	// Use this for initialization
	void Start () {
        imgFacebook = goFacebook.GetComponent<Image>();
        // The Facebook button starts tinted as selected, with a slightly different shade from the
        // one the tab methods use.
        imgFacebook.color = new Color32(255, 122, 112, 255);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


    public void TopScoreDisable()
    {
        // Looked up on every call by the exact tag "ButtonCickEvents", so the ClickEvents object
        // must carry that tag.
        objEvents = GameObject.FindGameObjectWithTag("ButtonCickEvents").GetComponent<ClickEvents>();
        // This makes ScoreView1 visible and hides ScoreView, and the top-score button is marked as
        // selected.
        objEvents.HideFacebookPanel();
        imgTopScore = goTopScore.GetComponent<Image>();
        imgFacebook = goFacebook.GetComponent<Image>();
        imgTopScore.color = new Color32(255, 112, 112, 255);
        imgFacebook.color = new Color32(255, 255, 255, 255);
    }
   public GameObject Loading;
    public void FacebookPanelDisable()
    {
        objEvents = GameObject.FindGameObjectWithTag("ButtonCickEvents").GetComponent<ClickEvents>();
        // This makes ScoreView visible and hides ScoreView1, and the Facebook button is marked as
        // selected.
        objEvents.HideTopScorePanel();
        
        imgTopScore = goTopScore.GetComponent<Image>();
        imgFacebook = goFacebook.GetComponent<Image>();
        imgFacebook.color = new Color32(255, 112, 112, 255);
        imgTopScore.color = new Color32(255, 255, 255, 255);
    }
}
