/*
 * Gives feedback on damage: OnHealthCalc takes one health point, brightens a blood sprite and
 * starts a short vertical camera shake, while Update fades the sprite, runs the shake and sets the
 * health bar to a fraction of the current level's maximum health.
 */
using UnityEngine;

public class HealthBehaviour: MonoBehaviour
{
	private bool camViberationFlag = false;
	private bool inverseFlag = false;
	private float timeCounter = 0;
	private float tempVibVal = 0;
	public GameObject bloodSprite;
	public GameObject healthBar;
	public float cameraInterpolation;
	private Vector3 prev=Vector3.zero;
	// Use this for initialization
	void Start ()
	{
		// The camera snaps back to this position on every frame with no shake running.
		prev=Camera.main.transform.localPosition;	
	}
	
	// Update is called once per frame
	void Update ()
	{
		this.bloodSprite.GetComponent<UISprite> ().alpha -= Time.deltaTime;
		this.bloodSprite.GetComponent<UISprite> ().alpha = Mathf.Clamp (this.bloodSprite.GetComponent<UISprite> ().alpha, 0.0f,0.7f);

		if (camViberationFlag) {
			inverseFlag=!inverseFlag;
			if (inverseFlag) {
					Camera.main.transform.localPosition += new Vector3 (0, tempVibVal, 0);
			} else {
					Camera.main.transform.localPosition += new Vector3 (0, -tempVibVal, 0);
			}
			// The elapsed time is the decay factor, so the amplitude shrinks faster as the shake
			// goes on; the shake ends after 0.2 seconds.
			tempVibVal-=(tempVibVal)*timeCounter;
			timeCounter += Time.deltaTime;
			if (timeCounter >= 0.2f) {
				timeCounter = 0;
				camViberationFlag = false;
			}
	
		} else {
				Camera.main.transform.localPosition=prev;
		}

		float totalHealth = 0.0f;
	
		switch (GlobalInfo.MainGameInfo.currentLevel) {
			case GlobalInfo.GameLevel.FirstStage:
				totalHealth = 100.0f;
				break;
			case GlobalInfo.GameLevel.SecondStage:
				totalHealth = 250.0f;
				break;
			case GlobalInfo.GameLevel.ThirdStage:
				totalHealth = 300.0f;
				break;
			case GlobalInfo.GameLevel.ForthStage:
				totalHealth = 300.0f;
				break;
			case GlobalInfo.GameLevel.FifthStage:
				totalHealth = 350.0f;
				break;
			default:
				break;
		}
		// The slider gets the health fraction: for example, 50 health on the second stage gives 50
		// / 250 = 0.2.
		this.healthBar.GetComponent<UISlider> ().value = GlobalInfo.MainGameInfo.health / totalHealth;
	}
	
	
	public void OnHealthCalc(){
		GlobalInfo.MainGameInfo.health--;
		this.bloodSprite.GetComponent<UISprite> ().alpha += 0.3f;
		this.bloodSprite.GetComponent<UISprite> ().alpha = Mathf.Clamp (this.bloodSprite.GetComponent<UISprite> ().alpha, 0.0f,0.7f);

		// A hit during a running shake neither restarts it nor resets its amplitude.
		if (!camViberationFlag) {
			camViberationFlag = true;
			tempVibVal = cameraInterpolation;
		}
	}
}
