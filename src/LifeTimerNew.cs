using UnityEngine;

/// <summary>
/// Keeps the player's gunpowder, PlayerPrefs "lifeamount". Starting a battle or a wave uses one
/// (SpawnPoint), and while the count is below maxLives one comes back every refillMinutes of real
/// time, also while the game is closed. The time of the next refill is kept in PlayerPrefs
/// "lifeRefillTime" as DateTime ticks in a string, as CManager keeps its upgrade waits, and is "0"
/// while the count is full. A new player (no "lifeamount" and no "lifeRefillTime" yet) starts
/// full. CManager makes it from its lifeTimer prefab as "LifeTimer"; its label shows the time to
/// the next refill.
/// </summary>
public class LifeTimerNew : MonoBehaviour
{
	//CManager shows the count and its "<= 3" test needs more than 3, so full is 5
	public int maxLives = 5;
	public int refillMinutes = 20;

	//name of the UILabel that shows the time to the next refill
	public string timerLabelName = "lifeTimerLabel";
	private UILabel timerLabel;

	private void Awake()
	{
		//a new player starts full
		if(PlayerPrefs.GetInt("lifeamount") == 0 && PlayerPrefs.GetString("lifeRefillTime") == "")
		{
			PlayerPrefs.SetInt("lifeamount", maxLives);
			PlayerPrefs.SetString("lifeRefillTime", "0");
		}

		//give back what came in while the game was closed
		CheckRefill();
	}

	private void Start()
	{
		ReFindText();
	}

	/// <summary>
	/// Finds the timer label again by name, as it is a new object after the menu scene loads. When
	/// it is not there, the timer goes on without a label.
	/// </summary>
	public void ReFindText()
	{
		timerLabel = null;
		GameObject labelObj = GameObject.Find(timerLabelName);
		if(labelObj)
		{
			timerLabel = labelObj.GetComponent<UILabel>();
		}
	}

	/// <summary>
	/// Spends one gunpowder. Going below full starts the refill timer if it is not already running.
	/// With none left nothing changes.
	/// </summary>
	public void UseLife()
	{
		int lives = PlayerPrefs.GetInt("lifeamount");
		if(lives <= 0)
			return;

		lives--;
		PlayerPrefs.SetInt("lifeamount", lives);

		if(lives < maxLives && GetTargetTime() <= 0)
		{
			System.TimeSpan refillSpan = new System.TimeSpan(0, refillMinutes, 0);
			SetTargetTime(System.DateTime.Now.Ticks + refillSpan.Ticks);
		}
	}

	/// <summary>
	/// Fills the gunpowder up to maxLives and stops the refill timer.
	/// </summary>
	public void FillLives()
	{
		PlayerPrefs.SetInt("lifeamount", maxLives);
		SetTargetTime(0);
	}

	private void Update()
	{
		CheckRefill();

		if(timerLabel)
		{
			long targetTime = GetTargetTime();
			if(PlayerPrefs.GetInt("lifeamount") >= maxLives || targetTime <= 0)
			{
				timerLabel.text = "";
			}
			else
			{
				System.TimeSpan span = new System.TimeSpan(targetTime - System.DateTime.Now.Ticks);
				timerLabel.text = (int)span.TotalMinutes + ":" + span.Seconds.ToString("00");
			}
		}
	}

	//adds one gunpowder for every refill time that has passed, up to maxLives
	private void CheckRefill()
	{
		int lives = PlayerPrefs.GetInt("lifeamount");
		long targetTime = GetTargetTime();

		if(lives >= maxLives)
		{
			if(targetTime != 0)
				SetTargetTime(0);
			return;
		}

		System.TimeSpan refillSpan = new System.TimeSpan(0, refillMinutes, 0);
		long now = System.DateTime.Now.Ticks;

		//below full with no timer running (for example set from outside): start one
		if(targetTime <= 0)
		{
			SetTargetTime(now + refillSpan.Ticks);
			return;
		}

		if(now < targetTime)
			return;

		while(now >= targetTime && lives < maxLives)
		{
			lives++;
			targetTime += refillSpan.Ticks;
		}
		PlayerPrefs.SetInt("lifeamount", lives);

		if(lives >= maxLives)
			SetTargetTime(0);
		else
			SetTargetTime(targetTime);
	}

	private long GetTargetTime()
	{
		long targetTime = 0;
		long.TryParse(PlayerPrefs.GetString("lifeRefillTime"), out targetTime);
		return targetTime;
	}

	private void SetTargetTime(long targetTime)
	{
		PlayerPrefs.SetString("lifeRefillTime", targetTime.ToString());
	}
}
