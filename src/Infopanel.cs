/*
 * Writes game values into the HUD texts. There is one group for classic mode and one for adventure
 * mode; each is shown by its Enable method and refreshed by its Update overloads. In adventure
 * mode the targetScore text holds either the target score or an obstacle "max/current" pair,
 * depending on which overloads the caller uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class Infopanel : MonoBehaviour
{

	[Header("Classic UI")]
	public GameObject classicPanel;
	public Text topScore;
	public Text currentScore;
	public Text finalScore;
	
	[Header("Adventure UI")]
	public GameObject adventurePanel;

	public Text targetScore;
	public Text currentAdventureScore;
	public Text turnsRemaining;
	public GameObject targetStone;
	public GameObject targetStar;

	
	

	public void EnableClassicMode(){
		classicPanel.SetActive(true);
	}

	/// <summary>
	/// Shows the star icon for the score goal or the stone icon for the obstacle goal, and resets
	/// the displayed score to "0".
	/// </summary>
	public void EnableAdventureMode(int targetScore, int currentScore, int turns, GameGoal goal){
		if(goal == GameGoal.reachTargetScore)
			targetStar.SetActive(true);

		if(goal == GameGoal.removeAllObstacles)
			targetStone.SetActive(true);
		
		this.targetScore.text = targetScore.ToString();
		currentAdventureScore.text = "0";
		turnsRemaining.text = turns.ToString();
		adventurePanel.SetActive(true);
	}


	public void EnableAdventureMode(int targetScore, int score, int maxObstacles, int currentObstacles, int turns, GameGoal goal){
		if(goal == GameGoal.reachTargetScore)
			targetStar.SetActive(true);

		if(goal == GameGoal.removeAllObstacles)
			targetStone.SetActive(true);
		
		// The first argument comes before the slash, e.g. 12 and 9 give "12/9"; Level passes the
		// starting count first and the live count second.
		this.targetScore.text = maxObstacles.ToString() + "/" +currentObstacles.ToString();
		currentAdventureScore.text =  score.ToString();
		turnsRemaining.text =  turns.ToString();
		
		adventurePanel.SetActive(true);
	}



	public void UpdateClassicPanel(int currentScoreValue){
		currentScore.text = currentScoreValue.ToString();
	}

	/// <summary>
	/// This overload also refreshes the top-score text and is used when the panel is first
	/// prepared.
	/// </summary>
	public void UpdateClassicPanel(int currentScoreValue, int topScoreValue){
		currentScore.text = currentScoreValue.ToString();
		topScore.text = topScoreValue.ToString();
	}

	public void UpdateAdventurePanel(int score, int turns){
		currentAdventureScore.text = score.ToString();
		turnsRemaining.text = turns.ToString();
	}

	public void UpdateAdventurePanel(int score, int maxStones, int currentStones, int turns)
	{
		currentAdventureScore.text = score.ToString();
		turnsRemaining.text = turns.ToString();
		// Keeps the same "max/current" layout as the obstacle EnableAdventureMode overload.
		targetScore.text = maxStones.ToString() + "/" + currentStones.ToString();
	}
	

	public void EndAdventureGame(int scoreFinal, int turnsLeft, string messageToShow){
	}

}
