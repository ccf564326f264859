/*
 * Fills seven text meshes with saved level scores when the scene starts. Each score is an integer
 * read from PlayerPrefs under its own key. Update does nothing.
 */
using UnityEngine;

public class ScoreBoardScript : MonoBehaviour 
{
	public TextMesh mineScore;
	public TextMesh valScore;
	public TextMesh crossScore;
	public TextMesh harbScore;
	public TextMesh sharkScore;
	public TextMesh hillScore;
	public TextMesh chargeScore;

	// Use this for initialization
	public virtual void Start () 
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so an unplayed level shows
		// "0".
		var mineHi = (PlayerPrefs.GetInt("minecurrentscore")).ToString();
		// An int's string form is never empty, so every one of these checks passes and each text
		// is always set.
		if(!string.IsNullOrEmpty(mineHi) ){
			mineScore.text = mineHi;
		}
		var valHi = (PlayerPrefs.GetInt("valleycurrentscore")).ToString();
		if(!string.IsNullOrEmpty(valHi) ){
			valScore.text = valHi;
		}
		var crossHi = (PlayerPrefs.GetInt("chinacurrentscore")).ToString();
		if(!string.IsNullOrEmpty(crossHi) ){
			crossScore.text = crossHi;
		}
		var harbHi = (PlayerPrefs.GetInt("harbourcurrentscore")).ToString();
		if(!string.IsNullOrEmpty(harbHi) ){
			harbScore.text = harbHi;
		}
		var sharkHi = (PlayerPrefs.GetInt("sharkcurrentscore")).ToString();
		if(!string.IsNullOrEmpty(sharkHi) ){
			sharkScore.text = sharkHi;
		}
		var hillHi = (PlayerPrefs.GetInt("hillcurrentscore")).ToString();
		if(!string.IsNullOrEmpty(hillHi) ){
			hillScore.text = hillHi;
		}
		var chargeHi = (PlayerPrefs.GetInt("chargecurrentscore")).ToString();
		if(!string.IsNullOrEmpty(chargeHi) ){
			chargeScore.text = chargeHi;
		}
	}
	
	// Update is called once per frame
	public virtual void  Update () 
	{
	
	}
}
