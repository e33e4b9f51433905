/*
 * Shows the stored diamond and point totals in the header and refreshes the diamond text after
 * diamonds are spent or won, always re-reading the stored total after the change.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderController : MonoBehaviour
{	
	public	Text numberDiamonds;
	
	public Text numberPoint;
	
	public Animator animDiamonds;
	
	public Animator animPoint;

    /// <summary>
    /// The cost taken by slideOutDiamonds: passed negated to the additive setter, so 15 stored
    /// diamonds become 13.
    /// </summary>
    private int diamondLost = 2;
	
	// Use this for initialization
	void Start () {
        numberDiamonds.text = GameStats.getTotalDiamonds ().ToString ();

        numberPoint.text = GameStats.getTotalScore ().ToString ();
	}

	public void slideOutDiamonds() {	

		Debug.Log ("slide out diamond");
		
		animDiamonds.SetTrigger ("SlideOut");

        GameStats.setTotalDiamonds(-diamondLost);

        numberDiamonds.text = GameStats.getTotalDiamonds ().ToString ();
          
	}

    /// <summary>
    /// numberDiamond is added to the stored total, and the text shows the new sum.
    /// </summary>
    public void win(int numberDiamond)
    {
        GameStats.setTotalDiamonds(numberDiamond);

        numberDiamonds.text = GameStats.getTotalDiamonds().ToString();
    }

    public void slideOutPoint()
    {
        animPoint.SetTrigger("SlideOut");


    }
}
